using CymeDor.DataAccess;
using System.Collections.Generic;
using System.Linq;

namespace CymeDor.Services
{
    /// <summary>
    /// 更新数据库结构数据库结构
    /// </summary>
    public class DBUpdater
    {
        /// <summary>
        /// 执行
        /// </summary>
        public static void Exec()
        {

            #region 添加钻井字典表增加简称字段
            string tableName = "center_dict";
            //新增字段
            string testNewColName = "SimpleName";
            // This check makes startup upgrades repeatable; running Exec again on an upgraded
            // database does nothing.
            if (!IsColumnsExist(tableName, testNewColName))
            {
                // Table and column names are joined into the SQL as they are, so they must be
                // fixed identifiers and not user input.
                string sql = "ALTER TABLE " + tableName + "  ADD COLUMN " + testNewColName + " varchar(100) ";
                AddColumn(tableName, testNewColName, sql);
            }
            #endregion
        }

        private static void TestCreateTab()
        {
            string tabname = "test";
            string sql = "CREATE TABLE test (\r\n            sysno INTEGER PRIMARY KEY AUTOINCREMENT,\r\n                Name VARCHAR\r\n                ); ";
            CreateTable(tabname, sql);
        }

        private static void TestAddCol()
        {
            string tableName = "test";
            string testNewColName = "age";
            string sql = "ALTER TABLE test  ADD COLUMN " + testNewColName + " int default 1";
            AddColumn(tableName, testNewColName, sql);
        }

        /// <summary>
        /// 通用创建表
        /// </summary>
        /// <param name="tabname"></param>
        /// <param name="sql"></param>
        public static void  CreateTable(string tabname, string sql)
        {
            // Empty arguments are ignored silently rather than raising an error.
            if (string.IsNullOrEmpty(tabname) || string.IsNullOrEmpty(sql))
            {
                return;
            }
            // Existence is checked first, so a repeated call with a plain CREATE TABLE does not
            // fail.
            if (!TableExist(tabname))
            {
                DataCommand.Instance.ExecuteScalar(sql);
            }
        }

        /// <summary>
        /// 通用新增列
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="colName"></param>
        /// <param name="sql"></param>
        public static void AddColumn(string tablename,string colName, string sql)
        {
            if (string.IsNullOrEmpty(tablename) || string.IsNullOrWhiteSpace(colName)|| string.IsNullOrEmpty(sql))
            {
                return;
            }
            if (!IsColumnsExist(tablename, colName))
            {
                DataCommand.Instance.ExecuteScalar(sql);
            }
        }


        /// <summary>
        /// 表是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private static bool TableExist(string tableName)
        {
             // Single quotes are doubled so a name that contains them stays inside the SQL string
             // literal.
             var sql = "SELECT Count(1) FROM sqlite_master WHERE type='table' AND name = '" + (tableName ?? string.Empty).Replace("'", "''") + "'";
            // Count always returns one row, so the scalar is never empty here.
            return int.Parse(DataCommand.Instance.ExecuteScalar(sql).ToString()) > 0;
        }

        /// <summary>
        /// 字段是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private static bool IsColumnsExist(string tableName,string columnName)
        {
            // The name comparison is case-sensitive, so differently cased names will not be found.
            return GetTableColumns(tableName).Find(c => c.name == columnName) != null;
        }

        /// <summary>
        /// 获取制定表的字段字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private static List<TableColumn> GetTableColumns(string tableName)
        {
            // The name is wrapped in double quotes and embedded quotes are doubled, so it is read
            // as a quoted identifier.
            string sql = "PRAGMA table_info(\"" + (tableName ?? string.Empty).Replace("\"", "\"\"") + "\")";
            return DataCommand.Instance.Query<TableColumn>(sql).ToList();
        }
    }

    /// <summary>
    /// 通过PRAGMA table_info(tableName)获取字段的属性（如name，type）
    /// </summary>
    public class TableColumn
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string name { get; set; }
    }
}
