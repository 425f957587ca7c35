/*
 * Reads and writes rows of the center_area SQLite table through the shared DataCommand singleton,
 * one method per SQL statement. Each method builds its SQL text and passes it to DataCommand with
 * the entity or filter object. Dapper then binds every @Name placeholder to the property of the
 * same name. SysNo is the row key for single and batch updates and deletes. InDate is never taken
 * from the caller; SQLite stamps it at insert or update time. Batch methods run all items in one
 * transaction and either return true or throw.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CymeDor.Entity;
using Dapper;
using CymeDor.Common;


namespace CymeDor.DataAccess
{
    public class CenterAreaDA
    {

        /// <summary>
        /// Dapper runs the delete once per item and matches only on that item's SysNo, so the
        /// item's other properties play no part.
        /// </summary>
        public static bool BatchDelete(IEnumerable<CenterArea> items)
        {
            string sql = @"delete from center_area where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterArea>(sql, items);
        }
        public static bool BatchInsert(IEnumerable<CenterArea> items)
        {
            // InDate comes from datetime(CURRENT_TIMESTAMP,'localtime'), which is SQLite's current
            // time as local text in the form YYYY-MM-DD HH:MM:SS, not a value from the item.
            string sql = @"Insert into center_area(AreaCode
            ,ChineseName
            ,EnglishName
            ,SimpleName
            ,AreaLevel
            ,ParentId
            ,InDate
,InUserCode
) values(@AreaCode
            ,@ChineseName
            ,@EnglishName
            ,@SimpleName
            ,@AreaLevel
            ,@ParentId
            ,datetime(CURRENT_TIMESTAMP,'localtime')
,@InUserCode
            );select last_insert_rowid();";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterArea>(sql, items);
        }
        public static bool BatchUpdate(IEnumerable<CenterArea> info)
        {
            string sql = @"UPDATE center_area
            set AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            AreaLevel=@AreaLevel,
            ParentId=@ParentId,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime'),
InUserCode=@InUserCode
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterArea>(sql, info);
        }
        /// <summary>
        /// Matches on AreaCode plus InUserCode instead of SysNo, so items need no SysNo and the
        /// same code held by another user stays untouched. AreaCode and InUserCode are written back
        /// with the values they were matched on.
        /// </summary>
        public static bool BatchUpdateByAreaCode(IEnumerable<CenterArea> info)
        {
            string sql = @"UPDATE center_area
            set AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            AreaLevel=@AreaLevel,
            ParentId=@ParentId,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime'),
InUserCode=@InUserCode
            where AreaCode=@AreaCode and InUserCode=@InUserCode";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterArea>(sql, info);
        }

        public static int Delete(int sysno)
        {
            // sysno is an int, so formatting it straight into the text yields a plain number, for
            // example SysNo=42.
            string sql = string.Format("delete from center_area where SysNo={0}", sysno);
            return DataCommand.Instance.ExecuteNonQuery(sql);
        }

        public static int Insert(CenterArea info)
        {
            string sql = @"Insert into center_area(AreaCode
            ,ChineseName
            ,EnglishName
            ,SimpleName
            ,AreaLevel
            ,ParentId
            ,InDate
,InUserCode
) values(@AreaCode
            ,@ChineseName
            ,@EnglishName
            ,@SimpleName
            ,@AreaLevel
            ,@ParentId
            ,datetime(CURRENT_TIMESTAMP,'localtime')
,@InUserCode
            );select last_insert_rowid();";
            return DataCommand.Instance.ExecuteNonQuery<CenterArea>(sql, info);
        }

        public static IEnumerable<CenterArea> QueryData(QF_CenterArea param)
        {
            // The fixed 'where 1=1' lets each condition passed to QueryContion start with 'and',
            // whichever conditions come before it.
            System.Text.StringBuilder querySql = new System.Text.StringBuilder(@"select SysNo,
            AreaCode,
            ChineseName,
            EnglishName,
            SimpleName,
            AreaLevel,
            ParentId,
            InDate,
InUserCode
from center_area where 1=1");
            // AreaLevel is handed over as a nullable int. The same param object later supplies the
            // @ values when the query runs.
            querySql.QueryContion("and AreaLevel=@AreaLevel", (int?)param.AreaLevel);
            querySql.QueryContion("and ParentId=@ParentId", param.ParentId);
            querySql.QueryContion("and AreaCode=@AreaCode", param.AreaCode);
            querySql.QueryContion("and InUserCode=@InUserCode", param.InUserCode);
            string sql = querySql.ToString();
            return DataCommand.Instance.Query<CenterArea, QF_CenterArea>(sql, param);
        }

        public static int Update(CenterArea info)
        {
            string sql = @"UPDATE center_area
            set AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            AreaLevel=@AreaLevel,
            ParentId=@ParentId,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime'),
InUserCode=@InUserCode
            where SysNo=@SysNo";
            // Updates a single row by SysNo. A SysNo that matches no row changes nothing and
            // Dapper reports zero.
            return DataCommand.Instance.ExecuteNonQuery<CenterArea>(sql, info);
        }
    }




}
