/*
 * Reads and writes rows of the client_well_name table through the shared DataCommand.Instance,
 * using SQLite-style SQL with last_insert_rowid and datetime(CURRENT_TIMESTAMP,'localtime'). On
 * insert the database stamps InputDate, InDate and EditDate with local time, and every update
 * restamps EditDate. Updates match rows either by SysNo or by DataId, and each update statement
 * writes a different column set, so the method chosen decides whether DataId or Auditor change.
 * Deleting only flips Status, and the two readers return rows newest InDate first.
 */
using Dapper;
using CymeDor.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CymeDor.Common;

namespace CymeDor.DataAccess
{
    public class ClientWellNameDA
    {
        public static bool BatchInsert(IEnumerable<ClientWellName> items)
        {
            // The item's InputDate, InDate and EditDate are never read here, because those three
            // columns get the database's local time. SysNo is absent, so each row gets a new one
            // from the database.
            var sql = @"Insert into client_well_name(DataId
            ,WellCode
            ,AreaCode
            ,ChineseName
            ,EnglishName
            ,SimpleName
            ,Welllng
            ,Welllat
            ,wellDesc
            ,InputDate
            ,SubmitDate
            ,AuditStatus
            ,CenterBackMsg
            ,Status
            ,InUserCode
            ,InDate
            ,EditUserCode
            ,EditDate) values(@DataId
            ,@WellCode
            ,@AreaCode
            ,@ChineseName
            ,@EnglishName
            ,@SimpleName
            ,@Welllng
            ,@Welllat
            ,@WellDesc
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
            return DataCommand.Instance.BulkExecuteNonQuery<ClientWellName>(sql, items);
        }

        /// <summary>
        /// Matches on SysNo and writes Auditor, but never touches DataId or InDate. Unlike the
        /// insert, InputDate is taken from the item as given.
        /// </summary>
        public static bool BatchUpdate(IEnumerable<ClientWellName> items)
        {
            var sql = @"UPDATE client_well_name
            set
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            Welllng=@Welllng,
            Welllat=@Welllat,
            wellDesc=@WellDesc,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            Auditor=@Auditor,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery<ClientWellName>(sql, items);
        }

        /// <summary>
        /// Uses DataId as the key, so WellCode and the other columns change on every row sharing
        /// that DataId. This statement neither writes Auditor nor changes DataId or InDate.
        /// </summary>
        public static bool BatchUpdateByDataId(IEnumerable<ClientWellName> items)
        {
            var sql = @"UPDATE client_well_name
            set
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            Welllng=@Welllng,
            Welllat=@Welllat,
            wellDesc=@WellDesc,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where DataId=@DataId";
            return DataCommand.Instance.BulkExecuteNonQuery<ClientWellName>(sql, items);
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="sysnos"></param>
        /// <returns></returns>
        public static int Delete(List<int> sysnos)
        {
            //使用逗号连接sysno
            string ids_query = string.Join(",", sysnos);
            // A soft delete: rows stay in the table with Status set to EStatus.Deleted, which
            // LoadAllData then excludes because it only reads EStatus.Valid rows. The ids are
            // formatted into the SQL text rather than bound as parameters.
            var sql = string.Format(@"update client_well_name  set Status={0} where SysNo in ({1})", (int)EStatus.Deleted, ids_query);
            return DataCommand.Instance.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static int Insert(ClientWellName info)
        {
            var sql = @"Insert into client_well_name(DataId
            ,WellCode
            ,AreaCode
            ,ChineseName
            ,EnglishName
            ,SimpleName
            ,Welllng
            ,Welllat
            ,wellDesc
            ,InputDate
            ,SubmitDate
            ,AuditStatus
            ,CenterBackMsg
            ,Status
            ,InUserCode
            ,InDate
            ,EditUserCode
            ,EditDate) values(@DataId
            ,@WellCode
            ,@AreaCode
            ,@ChineseName
            ,@EnglishName
            ,@SimpleName
            ,@Welllng
            ,@Welllat
            ,@WellDesc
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
            // The trailing select runs in the same command, and its scalar is the new SysNo.
            return int.Parse(DataCommand.Instance.ExecuteScalar(sql, info).ToString());
        }

        /// <summary>
        /// 加载所有可用的数据
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<ClientWellName> LoadAllData()
        {
            // Auditor is not selected, so it keeps its default on the returned entities. Only
            // EStatus.Valid rows are read, with no paging.
            var sql = string.Format(@"select SysNo,
            DataId,
            WellCode,
            AreaCode,
            ChineseName,
            EnglishName,
            SimpleName,
            Welllng,
            Welllat,
            wellDesc,
            InputDate,
            SubmitDate,
            AuditStatus,
            CenterBackMsg,
            Status,
            InUserCode,
            InDate,
            EditUserCode,
            EditDate from client_well_name where Status={0} order by InDate desc", (int)EStatus.Valid);
            return DataCommand.Instance.Query<ClientWellName>(sql);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static IEnumerable<ClientWellName> QueryData(QF_ClientWellName param)
        {
            // The "where 1=1" lets every condition below be appended with a leading "and",
            // whichever of them end up present.
            StringBuilder sb = new StringBuilder(@"select SysNo,
            DataId,
            WellCode,
            AreaCode,
            ChineseName,
            EnglishName,
            SimpleName,
            Welllng,
            Welllat,
            wellDesc,
            InputDate,
            SubmitDate,
            AuditStatus,
            CenterBackMsg,
            Status,
            InUserCode,
            InDate,
            EditUserCode,Auditor,
            EditDate from client_well_name where 1=1");
            // The @-named conditions are bound from the matching properties of param when the
            // query runs at the end. The list conditions carry a {0} placeholder for the values
            // instead.
            sb.QueryContion("and InUserCode=@InUserCode", param.InUserCode);
            sb.QueryContion("and SysNo=@SysNo", param.SysNo);
            sb.QueryContion("and WellCode in ({0})", param.WellCodeList);
            sb.QueryContion("and DataId in ({0})", param.DataIdList);
            sb.QueryContion("and SysNo in ({0})", param.SysNoList);
            // Status and AuditStatus are cast to nullable int, so an unset value is passed as null
            // rather than as an enum member.
            sb.QueryContion("and Status=@Status", param.Status.HasValue ? (int?)param.Status : null);
            sb.QueryContion("and AuditStatus=@AuditStatus", param.AuditStatus.HasValue ? (int?)param.AuditStatus : null);
            sb.QueryContion("and AuditStatus in ({0})", param.AuditStatusList);

            // The ordering is appended before the page-size clause so that any row limit applies
            // to the already sorted rows.
            sb.Append(" order by InDate desc");
            sb.LimitPageSize(param.PageSize);

            var sql = sb.ToString();
            return DataCommand.Instance.Query<ClientWellName, QF_ClientWellName>(sql, param);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static int Update(ClientWellName info)
        {
            // Unlike BatchUpdate, this also rewrites DataId and leaves Auditor unchanged. Rows are
            // matched on SysNo, so info.SysNo must be the value returned by Insert.
            var sql = @"UPDATE client_well_name
            set
            DataId=@DataId,
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            Welllng=@Welllng,
            Welllat=@Welllat,
            wellDesc=@WellDesc,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";
            // The number returned is whatever ExecuteNonQuery yields for this single-row update.
            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }


        /// <summary>
        /// 审核人
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool BatchUpdateAuditor(List<ClientWellName> items)
        {
            // Changes only Auditor and EditDate, so an entity carrying just SysNo and Auditor is
            // enough.
            var sql = @"UPDATE client_well_name
            set Auditor=@Auditor,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo ";
            // Each item in the list is applied with its own SysNo and Auditor values.
            return DataCommand.Instance.BulkExecuteNonQuery<ClientWellName>(sql, items);
        }
    }
}
