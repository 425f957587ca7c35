/*
 * Checks the SQLite schema that DBUpdater.Exec builds, then runs an insert, query, update and
 * delete cycle through CenterAreaService. Both tests use the database set up by the inherited
 * TestDatabase.
 */
using System.Linq;
using CymeDor.DataAccess;
using CymeDor.Entity;
using CymeDor.Services;
using Xunit;

namespace CymeDor.Tests
{
    public class DatabaseTests : TestDatabase
    {
        [Fact]
        public void ExecCreatesEveryTableAndRunsAgainOnTheSameFile()
        {
            // Runs the schema update, then reads back the table names that SQLite keeps in
            // sqlite_master.
            DBUpdater.Exec();

            var tables = DataCommand.Instance.Query<string>("select name from sqlite_master where type='table'").ToList();
            // Every name listed here must exist; extra tables in the file do not fail the test.
            foreach (var table in new[] { "center_area", "center_dict", "center_filed_rule", "center_sales_person", "center_well_name", "client_dict",
                "client_login_config", "client_fine_drill", "client_single_well", "client_single_well_detail", "client_well_name" })
            {
                Assert.Contains(table, tables);
            }
            var dictColumns = DataCommand.Instance.Query<TableColumn>("PRAGMA table_info(center_dict)").Select(r => r.name);
            Assert.Contains("SimpleName", dictColumns);
        }

        [Fact]
        public void CenterAreaServiceInsertsQueriesUpdatesAndDeletes()
        {
            var service = new CenterAreaService();
            service.Insert(new CenterArea { AreaCode = "A1", ChineseName = "大庆", EnglishName = "Daqing", AreaLevel = EAreaLevel.Oil, ParentId = "B1", InUserCode = "engineer1" });

            // Single also proves that the insert produced exactly one row with this AreaCode.
            var area = service.QueryData(new QF_CenterArea { AreaCode = "A1" }).Single();
            Assert.Equal("大庆", area.ChineseName);
            Assert.Equal(EAreaLevel.Oil, area.AreaLevel);

            area.EnglishName = "Daqing Oilfield";
            // Update must return true, and a fresh query must read the changed English name back.
            Assert.True(service.Update(area));
            Assert.Equal("Daqing Oilfield", service.QueryData(new QF_CenterArea { AreaCode = "A1" }).Single().EnglishName);

            // Delete works by the SysNo of the queried row; afterwards the same filter finds
            // nothing.
            Assert.True(service.Delete(area.SysNo));
            Assert.Empty(service.QueryData(new QF_CenterArea { AreaCode = "A1" }));
        }
    }
}
