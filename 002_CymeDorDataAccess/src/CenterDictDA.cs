/*
 * Maps the center_dict table to CenterDict objects through DataCommand and Dapper's name-based
 * parameter binding. Rows are identified by SysNo and grouped by DictType and DictCode. Inserts,
 * updates and deletes come in single-row and batch forms, and the batch forms run in one
 * transaction through BulkExecuteNonQuery. The statements differ in which columns they write: some
 * set InDate and SimpleName and others leave them alone, as noted at each one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CymeDor.Entity;
using Dapper;
using CymeDor.Common;


namespace CymeDor.DataAccess
{
    public class CenterDictDA
    {

        public static bool BatchDelete(IEnumerable<CenterDict> items)
        {
            string sql = @"delete from center_dict where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterDict>(sql, items);
        }
        public static bool BatchInsert(IEnumerable<CenterDict> items)
        {
            // SimpleName is written here, while the single-row Insert below does not write it.
            string sql = @"Insert into center_dict(DictType
            ,DictCode
            ,DictValue
            ,ChineseName
            ,EnglishName
            ,InDate
            ,InUserCode
            ,SimpleName
) values(@DictType
            ,@DictCode
            ,@DictValue
            ,@ChineseName
            ,@EnglishName
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@InUserCode
            ,@SimpleName
            )";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterDict>(sql, items);
        }
        public static bool BatchUpdate(IEnumerable<CenterDict> items)
        {
            // The stored InDate and SimpleName are kept, since neither appears in the set list.
            string sql = @"UPDATE center_dict
            set DictType=@DictType,
            DictCode=@DictCode,
            DictValue=@DictValue,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
InUserCode=@InUserCode
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterDict>(sql, items);
        }
        public static bool BatchUpdateByDictCode(IEnumerable<CenterDict> items)
        {
            // Matches on DictCode, DictType and InUserCode together. One code can therefore exist
            // under several types and owners, and only the matching owner's entry of that type
            // changes. SimpleName is written here, but InDate is kept.
            string sql = @"UPDATE center_dict
            set DictType=@DictType,
            DictCode=@DictCode,
            DictValue=@DictValue,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            InUserCode=@InUserCode,
            SimpleName=@SimpleName
            where DictCode=@DictCode and DictType=@DictType and InUserCode=@InUserCode";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterDict>(sql, items);
        }

        public static int Delete(int sysno)
        {
            // sysno is formatted into the text as a plain number.
            string sql = string.Format("delete from center_dict where SysNo={0}", sysno);
            return DataCommand.Instance.ExecuteNonQuery(sql);
        }

        public static int Insert(CenterDict info)
        {
            // Unlike BatchInsert, this statement writes no SimpleName.
            string sql = @"Insert into center_dict(DictType
            ,DictCode
            ,DictValue
            ,ChineseName
            ,EnglishName
            ,InDate
,InUserCode
) values(@DictType
            ,@DictCode
            ,@DictValue
            ,@ChineseName
            ,@EnglishName
            ,datetime(CURRENT_TIMESTAMP,'localtime')
,@InUserCode
            );select last_insert_rowid();";
            return DataCommand.Instance.ExecuteNonQuery<CenterDict>(sql, info);
        }

        public static IEnumerable<CenterDict> QueryData(QF_CenterDict param)
        {
            System.Text.StringBuilder querySql = new System.Text.StringBuilder(@"select SysNo,
            DictType,
            DictCode,
            DictValue,
            ChineseName,
            EnglishName,
            InDate,
            InUserCode,
            SimpleName
from center_dict where 1=1");
            // DictType is handed over as a nullable int. After the fixed 1=1, every condition
            // joins with 'and'.
            querySql.QueryContion("and DictType=@DictType", (int?)param.DictType);
            querySql.QueryContion("and DictValue=@DictValue", param.DictValue);
            querySql.QueryContion("and DictCode=@DictCode", param.DictCode);
            querySql.QueryContion("and InUserCode=@InUserCode", param.InUserCode);
            string sql = querySql.ToString();
            return DataCommand.Instance.Query<CenterDict, QF_CenterDict>(sql, param);
        }

        public static int Update(CenterDict info)
        {
            // Stamps a new InDate but, unlike BatchUpdateByDictCode, does not write SimpleName.
            string sql = @"UPDATE center_dict
            set DictType=@DictType,
            DictCode=@DictCode,
            DictValue=@DictValue,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime'),
InUserCode=@InUserCode
            where SysNo=@SysNo";
            return DataCommand.Instance.ExecuteNonQuery<CenterDict>(sql, info);
        }
    }




}
