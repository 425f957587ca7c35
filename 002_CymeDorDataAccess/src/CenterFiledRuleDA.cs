/*
 * Persists field validation rules in center_filed_rule. Each row ties a TableName and FieldName to
 * a Required flag, DataLength, DataType, RegRule and the owning InUserCode. Every statement goes
 * through DataCommand, and Dapper fills the @ placeholders from entity properties of the same
 * name. Batch methods pass the whole sequence to BulkExecuteNonQuery, which runs the statement
 * once per item inside the transaction it opens and rolls that transaction back on an exception.
 * SQLite stamps InDate on every insert and update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CymeDor.Entity;
using Dapper;
using CymeDor.Common;


namespace CymeDor.DataAccess
{
    public class CenterFiledRuleDA
    {

        /// <summary>
        /// Only each item's SysNo is read.
        /// </summary>
        public static bool BatchDelete(IEnumerable<CenterFiledRule> items)
        {
            string sql = @"delete from center_filed_rule where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterFiledRule>(sql, items);
        }
        public static bool BatchInsert(IEnumerable<CenterFiledRule> items)
        {
            // InDate is the last column and is filled with SQLite's local current time rather than
            // taken from the item.
            string sql = @"Insert into center_filed_rule(TableName
            ,FieldName
            ,Required
            ,DataLength
            ,DataType
            ,RegRule
            ,InUserCode
            ,InDate) values(@TableName
            ,@FieldName
            ,@Required
            ,@DataLength
            ,@DataType
            ,@RegRule
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterFiledRule>(sql, items);
        }
        public static bool BatchUpdate(IEnumerable<CenterFiledRule> items)
        {
            string sql = @"UPDATE center_filed_rule
            set TableName=@TableName,
            FieldName=@FieldName,
            Required=@Required,
            DataLength=@DataLength,
            DataType=@DataType,
            RegRule=@RegRule,
            InUserCode=@InUserCode,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterFiledRule>(sql, items);
        }
        public static bool BatchUpdateByFieldName(IEnumerable<CenterFiledRule> items)
        {
            // Rows match on TableName, FieldName and owner, so a field's rules in other tables stay
            // as they are.
            string sql = @"UPDATE center_filed_rule
            set TableName=@TableName,
            FieldName=@FieldName,
            Required=@Required,
            DataLength=@DataLength,
            DataType=@DataType,
            RegRule=@RegRule,
            InUserCode=@InUserCode,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where TableName=@TableName and FieldName=@FieldName and InUserCode=@InUserCode";
            return DataCommand.Instance.BulkExecuteNonQuery<CenterFiledRule>(sql, items);
        }

        public static int Delete(int sysno)
        {
            // sysno is formatted into the text as a plain number.
            string sql = string.Format("delete from center_filed_rule where SysNo={0}", sysno);
            return DataCommand.Instance.ExecuteNonQuery(sql);
        }

        public static int Insert(CenterFiledRule info)
        {
            string sql = @"Insert into center_filed_rule(TableName
            ,FieldName
            ,Required
            ,DataLength
            ,DataType
            ,RegRule
            ,InUserCode
            ,InDate) values(@TableName
            ,@FieldName
            ,@Required
            ,@DataLength
            ,@DataType
            ,@RegRule
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";
            return DataCommand.Instance.ExecuteNonQuery<CenterFiledRule>(sql, info);
        }

        public static IEnumerable<CenterFiledRule> QueryData(QF_CenterFiledRule param)
        {
            // InUserCode is the only condition that can be added here, so no TableName or
            // FieldName filter narrows the result.
            System.Text.StringBuilder querySql = new System.Text.StringBuilder(@"select SysNo,
            TableName,
            FieldName,
            Required,
            DataLength,
            DataType,
            RegRule,
            InUserCode,
            InDate from center_filed_rule where 1=1");
            querySql.QueryContion("and InUserCode=@InUserCode", param.InUserCode);
            string sql = querySql.ToString();
            // This uses the object overload of Query, so param is bound as a plain object.
            return DataCommand.Instance.Query<CenterFiledRule>(sql, param);
        }

        public static int Update(CenterFiledRule info)
        {
            // Rewrites every column of the row with this SysNo, including TableName and FieldName.
            string sql = @"UPDATE center_filed_rule
            set TableName=@TableName,
            FieldName=@FieldName,
            Required=@Required,
            DataLength=@DataLength,
            DataType=@DataType,
            RegRule=@RegRule,
            InUserCode=@InUserCode,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";
            return DataCommand.Instance.ExecuteNonQuery<CenterFiledRule>(sql, info);
        }
    }




}
