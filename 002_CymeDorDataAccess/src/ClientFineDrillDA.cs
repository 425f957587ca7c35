/*
 * Manages client_fine_drill rows in SQLite: inserts, update variants keyed by SysNo or DataId, a
 * soft delete, a separate Auditor update and a joined query for display. Each method builds one
 * SQL text and hands it to DataCommand.Instance, with the entity, list or query object supplying
 * the @ parameters by property name. InDate is written only on insert, while EditDate is set by
 * every insert and full-row update. Delete marks rows with Status -999 instead of removing them,
 * and the QueryData base text has no Status condition of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CymeDor.Common;
using CymeDor.Entity;
using Dapper;
using System.Collections;

namespace CymeDor.DataAccess
{
    public class ClientFineDrillDA
    {
        /// <summary>
        /// InputDate and SubmitDate come from each item, while InDate and EditDate take the current
        /// local time. Auditor is not written.
        /// </summary>
        public static bool BatchInsert(IEnumerable<ClientFineDrill> items)
        {
            string sql = @"Insert into client_fine_drill(DataId
            ,FineDrillId
            ,WellCode
            ,AreaCode
            ,OperatorId
            ,FIneDrillType
            ,ShowType
            ,SerialNo
            ,InventoryCode
            ,UnitType
            ,FineDrillSize
,SizeType
            ,StartDrillTime
            ,Descriptions
            ,InputDate
            ,SubmitDate
            ,AuditStatus
            ,CenterBackMsg
            ,Status
            ,InUserCode
            ,InDate
            ,EditUserCode
            ,EditDate) values(@DataId
            ,@FineDrillId
            ,@WellCode
            ,@AreaCode
            ,@OperatorId
            ,@FIneDrillType
            ,@ShowType
            ,@SerialNo
            ,@InventoryCode
            ,@UnitType
            ,@FineDrillSize
,@SizeType
            ,@StartDrillTime
            ,@Descriptions
            ,@InputDate
            ,@SubmitDate
            ,@AuditStatus
            ,@CenterBackMsg
            ,@Status
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@EditUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";

            return DataCommand.Instance.BulkExecuteNonQuery<ClientFineDrill>(sql, items);
        }

        public static bool BatchUpdate(IEnumerable<ClientFineDrill> items)
        {
            // Keyed by SysNo, this rewrites every column except DataId and InDate. It is the only
            // full-row update that also writes Auditor.
            string sql = @"UPDATE client_fine_drill
            set
            FineDrillId=@FineDrillId,
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            OperatorId=@OperatorId,
            FIneDrillType=@FIneDrillType,
            ShowType=@ShowType,
            SerialNo=@SerialNo,
            InventoryCode=@InventoryCode,
            UnitType=@UnitType,
            FineDrillSize=@FineDrillSize,
SizeType=@SizeType,
            StartDrillTime=@StartDrillTime,
            Descriptions=@Descriptions,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime'),
            Auditor=@Auditor
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<ClientFineDrill>(sql, items);
        }

        /// <summary>
        /// 需根据DataId修改
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool BatchUpdateByDataId(IEnumerable<ClientFineDrill> items)
        {
            // Keyed by DataId, which is left unchanged. Every row that shares an item's DataId
            // gets the same values, while Auditor and InDate keep what they hold.
            string sql = @"UPDATE client_fine_drill
            set
            FineDrillId=@FineDrillId,
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            OperatorId=@OperatorId,
            FIneDrillType=@FIneDrillType,
            ShowType=@ShowType,
            SerialNo=@SerialNo,
            InventoryCode=@InventoryCode,
            UnitType=@UnitType,
            FineDrillSize=@FineDrillSize,
SizeType=@SizeType,
            StartDrillTime=@StartDrillTime,
            Descriptions=@Descriptions,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where DataId=@DataId";
            return DataCommand.Instance.BulkExecuteNonQuery<ClientFineDrill>(sql, items);
        }

        public static int Delete(List<int> sysnos)
        {
            // Turns the list into comma-separated text, so [3, 7] becomes "3,7". A null list makes
            // String.Join throw ArgumentNullException.
            string sid = String.Join<int>(",", sysnos);

            // A soft delete: the rows stay and get Status -999. For [3, 7] the text is "update
            // client_fine_drill set Status=-999 where SysNo in (3,7)".
            string sql = string.Format(@"update client_fine_drill set Status={0} where SysNo in ({1})", -999, sid);
            return DataCommand.Instance.ExecuteNonQuery(sql);

        }

        public static int Insert(ClientFineDrill info)
        {
            // Unlike BatchInsert, InputDate is taken from the clock instead of the item, so
            // InputDate, InDate and EditDate all get the current local time.
            string sql = @"Insert into client_fine_drill(DataId
            ,FineDrillId
            ,WellCode
            ,AreaCode
            ,OperatorId
            ,FIneDrillType
            ,ShowType
            ,SerialNo
            ,InventoryCode
            ,UnitType
            ,FineDrillSize
,SizeType
            ,StartDrillTime
            ,Descriptions
            ,InputDate
            ,SubmitDate
            ,AuditStatus
            ,CenterBackMsg
            ,Status
            ,InUserCode
            ,InDate
            ,EditUserCode
            ,EditDate) values(@DataId
            ,@FineDrillId
            ,@WellCode
            ,@AreaCode
            ,@OperatorId
            ,@FIneDrillType
            ,@ShowType
            ,@SerialNo
            ,@InventoryCode
            ,@UnitType
            ,@FineDrillSize
,@SizeType
            ,@StartDrillTime
            ,@Descriptions
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@SubmitDate
            ,@AuditStatus
            ,@CenterBackMsg
            ,@Status
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@EditUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";

            // ExecuteScalar reads the value of the trailing select last_insert_rowid(). That value
            // is turned to text and parsed, so the caller gets the new rowid, not a count of
            // affected rows.
            return int.Parse(DataCommand.Instance.ExecuteScalar(sql, info).ToString());

        }

        public static IEnumerable<ClientFineDrill> LoadAllData()
        {
            // Returns every row with no set order, including rows Delete marked with Status -999.
            // Auditor is not selected.
            string sql = @"select SysNo,
            DataId,
            FineDrillId,
            WellCode,
            AreaCode,
            OperatorId,
            FIneDrillType,
            ShowType,
            SerialNo,
            InventoryCode,
            UnitType,
            FineDrillSize,
SizeType,
            StartDrillTime,
            Descriptions,
            InputDate,
            SubmitDate,
            AuditStatus,
            CenterBackMsg,
            Status,
            InUserCode,
            InDate,
            EditUserCode,
            EditDate from client_fine_drill";
            return DataCommand.Instance.Query<ClientFineDrill>(sql);
        }


        /// <summary>
        /// 条件查询数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static IEnumerable<ClientFineDrill> QueryData(QF_ClientFineDrill param)
        {
            // Both joins are left joins, so every fine-drill row is kept. Each matching well-name
            // row (same WellCode and InUserCode) or dictionary row produces its own result row,
            // and the fields of a missing match come back null. FineDrillSizeShow takes the
            // dictionary's ChineseName when SizeType is 0 and EnglishName otherwise. A null
            // SizeType also falls to EnglishName, since null=0 is not true.
            System.Text.StringBuilder builder = new StringBuilder(
@"SELECT
            tb_fd.SysNo,
            tb_fd.DataId,
            tb_fd.FineDrillId,
            tb_fd.WellCode,
            tb_fd.AreaCode,
            tb_fd.OperatorId,
            tb_fd.FIneDrillType,
            tb_fd.ShowType,
            tb_fd.SerialNo,
            tb_fd.InventoryCode,
            tb_fd.UnitType,
   tb_fd.FineDrillSize,
             (case  when tb_fd.SizeType=0 then dict.ChineseName else dict.EnglishName end) as FineDrillSizeShow,
   tb_fd.SizeType,
            tb_fd.StartDrillTime,
            tb_fd.Descriptions,
            tb_fd.InputDate,
            tb_fd.SubmitDate,
            tb_fd.AuditStatus,
            tb_fd.CenterBackMsg,
            tb_fd.Status,
            tb_fd.InUserCode,
            tb_fd.InDate,
            tb_fd.EditUserCode,
            tb_fd.EditDate,
            tb_wn.ChineseName WellChineseName,
            tb_wn.EnglishName WellEnglishName,
            tb_fd.Auditor
            FROM
            client_fine_drill tb_fd
            left JOIN center_well_name tb_wn ON tb_fd.WellCode = tb_wn.WellCode and tb_fd.InUserCode = tb_wn.InUserCode
 left join center_dict dict on tb_fd.FineDrillSize=dict.DictCode and tb_fd.InUserCode=dict.InUserCode and dict.DictType=55
            WHERE
            1 =1");

            // Conditions are appended in this order, each joined by "and" after the 1=1 base. The
            // named ones bind their @ values from param.
            builder.QueryContion("and tb_fd.SysNo = @SysNo", param.SysNo);
            builder.QueryContion("and tb_fd.Status=@Status", (int?)param.Status);
            // The IN filters here and below use a {0} placeholder rather than an @ parameter, so
            // turning each list into IN text is left to QueryContion.
            builder.QueryContion("and tb_fd.FineDrillId in ({0})", param.FineDrillIdList);

            builder.QueryContion("and tb_fd.DataId in ({0})", param.DataIdList);
            builder.QueryContion("and tb_fd.SysNo in ({0})", param.SysNoList);

            // AuditStatus can be filtered by one value, by a list, or by both; when both are
            // given, both conditions must hold.
            builder.QueryContion("and tb_fd.AuditStatus=@AuditStatus", (int?)param.AuditStatus);
            builder.QueryContion("and tb_fd.AuditStatus in ({0})", param.AuditStatusList);

            builder.QueryContion("and tb_fd.InUserCode=@InUserCode", param.InUserCode);
            // The user's own size dictionary (type 55) is matched in the join, so a fine-drill row
            // without a matching entry is still returned, with no size shown.

            builder.Append(" order by tb_fd.InDate desc");

            // The order by is appended after every condition, so the text ends with "order by
            // tb_fd.InDate desc" and the newest rows come first.
            string sql = builder.ToString();

            // param supplies @SysNo, @Status, @AuditStatus and @InUserCode.
            return DataCommand.Instance.Query<ClientFineDrill, QF_ClientFineDrill>(sql, param);
        }


        public static int Update(ClientFineDrill info)
        {
            // Keyed by SysNo. Unlike BatchUpdate, this also rewrites DataId, but it does not write
            // Auditor, which keeps its stored value.
            string sql = @"UPDATE client_fine_drill
            set
DataId=@DataId,
            FineDrillId=@FineDrillId,
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            OperatorId=@OperatorId,
            FIneDrillType=@FIneDrillType,
            ShowType=@ShowType,
            FineDrillSize=@FineDrillSize,
SizeType=@SizeType,
            SerialNo=@SerialNo,
            InventoryCode=@InventoryCode,
            UnitType=@UnitType,
            StartDrillTime=@StartDrillTime,
            Descriptions=@Descriptions,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";

            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }

        /// <summary>
        /// 审核人和审核结果
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool BatchUpdateAuditor(List<ClientFineDrill> items)
        {
            // Only Auditor changes, so EditDate and EditUserCode stay as they were.
            string sql = @"UPDATE client_fine_drill
            set Auditor=@Auditor
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<ClientFineDrill>(sql, items);
        }
    }
}
