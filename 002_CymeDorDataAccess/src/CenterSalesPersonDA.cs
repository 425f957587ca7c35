/*
 * Stores sales people in center_sales_person, keyed by SysNo and identified by PersonCode within
 * each owner InUserCode. Writes go through DataCommand, either as single statements or as
 * transactional batches. Dapper binds the @ names to CenterSalesPerson properties. QueryData is
 * the one method that reads state beyond its argument. When OrPersonCode is set, it takes the
 * current user's code from GlobalUser and adds an 'or' branch to the filter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CymeDor.Entity;
using Dapper;
using CymeDor.Common;


namespace CymeDor.DataAccess
{
    public class CenterSalesPersonDA
    {

        public static bool BatchDelete(IEnumerable<CenterSalesPerson> items)
        {
            // Only each item's SysNo is read.
            string sql = @"delete from center_sales_person where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterSalesPerson>(sql, items);
        }
        public static bool BatchInsert(IEnumerable<CenterSalesPerson> items)
        {
            // InDate is set by SQLite from the local current time; the item's own InDate is not
            // used.
            string sql = @"Insert into center_sales_person(PersonCode
            ,Sex
            ,ChineseName
            ,EnglishName
            ,Enable
            ,InDate
,InUserCode
) values(@PersonCode
            ,@Sex
            ,@ChineseName
            ,@EnglishName
            ,@Enable
            ,datetime(CURRENT_TIMESTAMP,'localtime')
,@InUserCode
            );select last_insert_rowid();";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterSalesPerson>(sql, items);
        }
        public static bool BatchUpdate(IEnumerable<CenterSalesPerson> info)
        {
            string sql = @"UPDATE center_sales_person
            set PersonCode=@PersonCode,
            Sex=@Sex,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            Enable=@Enable,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime'),
InUserCode=@InUserCode
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterSalesPerson>(sql, info);
        }
        /// <summary>
        /// Matches on PersonCode and InUserCode, so an item updates only the row its owner holds
        /// under that code. If nothing matches, that item just affects zero rows and the batch
        /// still returns true.
        /// </summary>
        public static bool BatchUpdateByPersonCode(IEnumerable<CenterSalesPerson> info)
        {
            string sql = @"UPDATE center_sales_person
            set PersonCode=@PersonCode,
            Sex=@Sex,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            Enable=@Enable,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime'),
            InUserCode=@InUserCode
            where PersonCode=@PersonCode and InUserCode=@InUserCode";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterSalesPerson>(sql, info);
        }

        public static int Delete(int sysno)
        {
            // sysno is formatted into the text as a plain number.
            string sql = string.Format("delete from center_sales_person where SysNo={0}", sysno);
            return DataCommand.Instance.ExecuteNonQuery(sql);
        }

        public static int Insert(CenterSalesPerson info)
        {
            string sql = @"Insert into center_sales_person(PersonCode
            ,Sex
            ,ChineseName
            ,EnglishName
            ,Enable
            ,InDate
,InUserCode
) values(@PersonCode
            ,@Sex
            ,@ChineseName
            ,@EnglishName
            ,@Enable
            ,datetime(CURRENT_TIMESTAMP,'localtime')
,@InUserCode
            );select last_insert_rowid();";
            return DataCommand.Instance.ExecuteNonQuery<CenterSalesPerson>(sql, info);
        }

        public static IEnumerable<CenterSalesPerson> QueryData(QF_CenterSalesPerson param)
        {
            System.Text.StringBuilder querySql = new System.Text.StringBuilder(@"select SysNo,
            PersonCode,
            Sex,
            ChineseName,
            EnglishName,
            Enable,
            InDate,
InUserCode
from center_sales_person where 1=1");
            // Each filter goes to QueryContion together with its value. The fixed 1=1 lets every
            // filter begin with 'and'.
            querySql.QueryContion("and Enable=@Enable", param.Enable);
            querySql.QueryContion("and PersonCode=@PersonCode", param.PersonCode);
            querySql.QueryContion("and InUserCode=@InUserCode", param.InUserCode);
            // Built from param, DynamicParameters already carries OrPersonCode and the other
            // properties, so only OrUserCode has to be added by hand.
            DynamicParameters parameters = new DynamicParameters(param);
            if (!string.IsNullOrWhiteSpace(param.OrPersonCode))
            {
                // SQL binds 'and' tighter than 'or', so this branch is tested on its own. A row
                // with PersonCode equal to OrPersonCode and owned by the current user comes back
                // even if it fails the Enable, PersonCode or InUserCode conditions above.
                querySql.AppendLine("  or (PersonCode=@OrPersonCode and InUserCode=@OrUserCode)");
                // The or-branch is limited to the logged-in user from GlobalUser, not to
                // param.InUserCode.
                parameters.Add("OrUserCode", GlobalUser.CurrentUser.UserCode);
            }
            string sql = querySql.ToString();
            return DataCommand.Instance.Query<CenterSalesPerson, DynamicParameters>(sql, parameters);
        }

        public static int Update(CenterSalesPerson info)
        {
            // Rewrites every column of the row with this SysNo and stamps a fresh InDate.
            string sql = @"UPDATE center_sales_person
            set PersonCode=@PersonCode,
            Sex=@Sex,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            Enable=@Enable,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime'),
InUserCode=@InUserCode
            where SysNo=@SysNo";
            return DataCommand.Instance.ExecuteNonQuery<CenterSalesPerson>(sql, info);
        }
    }




}
