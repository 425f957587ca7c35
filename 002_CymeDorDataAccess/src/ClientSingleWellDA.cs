/*
 * Reads and writes rows of the SQLite table client_single_well, where each row is a single well
 * with audit, upload and status fields, through the shared DataCommand.Instance helper. Inserts
 * and updates bind ClientSingleWell properties to same-named @parameters, while timestamps such as
 * InDate and EditDate come from the database clock in local time. Reads either select the raw
 * table or join center_well_name for display names, with optional filters taken from a
 * QF_ClientSingleWell object. Removal can be physical or by setting Status to -999, and audit
 * status and auditor can be changed in bulk by SysNo.
 */
using Dapper;
using CymeDor.Common;
using CymeDor.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CymeDor.DataAccess
{
   /// <summary>
   /// Stateless holder of static methods; every call builds its SQL text and runs it at once
   /// through DataCommand.Instance, so no connection or state is kept between calls.
   /// </summary>
   public class ClientSingleWellDA
    {
        /// <summary>
        /// Runs one INSERT per item and returns the bool that BulkExecuteNonQuery reports. InDate
        /// and EditDate are stamped by SQLite at insert time, while InputDate is taken from each
        /// item.
        /// </summary>
        public static bool BatchInsert(IEnumerable<ClientSingleWell> items)
        {
            string sql = @"Insert into client_single_well(DataId
            ,SingleWellId
               ,DetailCount
               ,Remarks
            ,WellCode
            ,Welllng
            , Welllat
            ,AreaCode
            ,StartDrillTime
            ,FinishTime
            ,SingleWellNo
            ,WellCategoryId
            ,WellDirectionId
            ,MubCategoryId
            ,ContractorType
            ,SingleWellCompany
            ,OperatorId
            ,ContractorId
            ,SalesPersonId
            ,InputDate
            ,SubmitDate
            ,AuditStatus
            ,UploadStatus
            ,CenterBackMsg
            ,Status
            ,InUserCode
            ,InDate
            ,EditUserCode
            ,EditDate) values(@DataId
            ,@SingleWellId
               ,@DetailCount
               ,@Remarks
            ,@WellCode
            ,@Welllng
            , @Welllat
            ,@AreaCode
            ,@StartDrillTime
            ,@FinishTime
            ,@SingleWellNo
            ,@WellCategoryId
            ,@WellDirectionId
            ,@MubCategoryId
            ,@ContractorType
            ,@SingleWellCompany
            ,@OperatorId
            ,@ContractorId
            ,@SalesPersonId
            ,@InputDate
            ,@SubmitDate
            ,@AuditStatus
            ,@UploadStatus
            ,@CenterBackMsg
            ,@Status
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@EditUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";
            // The trailing last_insert_rowid select is part of the text, but only the bool result
            // is returned here, so new SysNo values are not handed back to the caller.
            return DataCommand.Instance.BulkExecuteNonQuery(sql, items);
        }
        /// <summary>
        /// Overwrites every listed column of the row whose SysNo matches each item. DataId, InDate
        /// and Auditor are not in the SET list, so they keep their stored values; EditDate is set
        /// to the database's local time.
        /// </summary>
        public static bool BatchUpdate(IEnumerable<ClientSingleWell> items)
        {
            string sql = @"UPDATE client_single_well
            set
            SingleWellId=@SingleWellId,
               DetailCount=@DetailCount,
              Remarks=@Remarks ,
            WellCode=@WellCode,
            Welllng=@Welllng,
            Welllat=@Welllat,
            AreaCode=@AreaCode,
            StartDrillTime=@StartDrillTime,
            FinishTime=@FinishTime,
            SingleWellNo=@SingleWellNo,
            WellCategoryId=@WellCategoryId,
            WellDirectionId=@WellDirectionId,
            MubCategoryId=@MubCategoryId,
            ContractorType=@ContractorType,
            SingleWellCompany=@SingleWellCompany,
            OperatorId=@OperatorId,
            ContractorId=@ContractorId,
            SalesPersonId=@SalesPersonId,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            UploadStatus=@UploadStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery(sql, items);
        }

        /// <summary>
        /// Same column set as BatchUpdate, but rows are matched by SingleWellId, so every row
        /// sharing an item's SingleWellId is overwritten with that item's values; SysNo on the
        /// items is not used.
        /// </summary>
        public static bool BatchUpdateBySingleWellId(IEnumerable<ClientSingleWell> items)
        {
            string sql = @"UPDATE client_single_well
            set
            SingleWellId=@SingleWellId,
               DetailCount=@DetailCount,
              Remarks=@Remarks ,
            WellCode=@WellCode,
            Welllng=@Welllng,
            Welllat=@Welllat,
            AreaCode=@AreaCode,
            StartDrillTime=@StartDrillTime,
            FinishTime=@FinishTime,
            SingleWellNo=@SingleWellNo,
            WellCategoryId=@WellCategoryId,
            WellDirectionId=@WellDirectionId,
            MubCategoryId=@MubCategoryId,
            ContractorType=@ContractorType,
            SingleWellCompany=@SingleWellCompany,
            OperatorId=@OperatorId,
            ContractorId=@ContractorId,
            SalesPersonId=@SalesPersonId,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            UploadStatus=@UploadStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SingleWellId=@SingleWellId";
            return DataCommand.Instance.BulkExecuteNonQuery(sql, items);
        }

        /// <summary>
        /// Removes the row outright and returns the affected count, 0 when no row has that SysNo.
        /// Use Delete instead to keep the row.
        /// </summary>
        public static int PhysicalDelete(int sysno)
        {
            // sysno is an int, so formatting it into the text yields only digits.
            string sql = string.Format(@"delete from client_single_well where SysNo={0}", sysno);

            return DataCommand.Instance.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 状态=-999删除
        /// </summary>
        public static int Delete(int sysno)
        {
            // The row is kept with Status set to -999; queries given a Status filter leave it out,
            // while LoadAllData still returns it.
            string sql = string.Format(@"update client_single_well set Status=-999  where SysNo={0}", sysno);

            return DataCommand.Instance.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 刷新详细数据
        /// </summary>
        public static int DecreaseDetailCount(int sysno)
        {
            // Recounts DetailCount from client_single_well_detail instead of subtracting, so the
            // value matches the table after any number of changes. Only detail rows with this
            // SingleWellSysNo and status equal to EStatus.Valid are counted: with three valid rows
            // and one row of another status, DetailCount becomes 3.
            string sql = string.Format(@"UPDATE client_single_well
   SET EditUserCode = @EditUserCode,
     EditDate = datetime(CURRENT_TIMESTAMP,'localtime'),
       DetailCount = (
select count(1) from client_single_well_detail
where singlewellsysno={0} and status={1})
 WHERE SysNo = {2} ", sysno, (int)EStatus.Valid, sysno);

            // EditUserCode is bound as a parameter from the logged-in user; a null user code is
            // stored as an empty string.
            return DataCommand.Instance.ExecuteNonQuery(sql, new { EditUserCode = GlobalUser.CurrentUser.UserCode ?? "" });
        }

        /// <summary>
        /// Inserts one row and returns its new SysNo. InputDate, InDate and EditDate are all
        /// stamped with the database's local time, so info.InputDate is not used.
        /// </summary>
        public static int Insert(ClientSingleWell info)
        {
            string sql = @"Insert into client_single_well(DataId
            ,SingleWellId
            ,DetailCount
            ,Remarks
            ,WellCode
            ,Welllng
            ,Welllat
            ,AreaCode
            ,StartDrillTime
            ,FinishTime
            ,SingleWellNo
            ,WellCategoryId
            ,WellDirectionId
            ,MubCategoryId
            ,ContractorType
            ,SingleWellCompany
            ,OperatorId
            ,ContractorId
            ,SalesPersonId
            ,InputDate
            ,SubmitDate
            ,AuditStatus
            ,UploadStatus
            ,CenterBackMsg
            ,Status
            ,InUserCode
            ,InDate
            ,EditUserCode
            ,EditDate) values(@DataId
            ,@SingleWellId
            ,@DetailCount
            ,@Remarks
            ,@WellCode
             ,@Welllng
            ,@Welllat
            ,@AreaCode
            ,@StartDrillTime
            ,@FinishTime
            ,@SingleWellNo
            ,@WellCategoryId
            ,@WellDirectionId
            ,@MubCategoryId
            ,@ContractorType
            ,@SingleWellCompany
            ,@OperatorId
            ,@ContractorId
            ,@SalesPersonId
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@SubmitDate
            ,@AuditStatus
            ,@UploadStatus
            ,@CenterBackMsg
            ,@Status
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@EditUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";
            // ExecuteScalar yields the result of the trailing select last_insert_rowid(), which is
            // turned into text and parsed to an int.
            return int.Parse(DataCommand.Instance.ExecuteScalar(sql, info).ToString());
        }

        /// <summary>
        /// Returns every row of the table with no filter, including rows whose Status is -999, and
        /// without the well names that the query methods add.
        /// </summary>
        public static IEnumerable<ClientSingleWell> LoadAllData()
        {
            string sql = @"select SysNo,
            DataId,
            SingleWellId,
            DetailCount,
            Remarks,
            WellCode,
            Welllng,
               Welllat ,
            AreaCode,
            StartDrillTime,
            FinishTime,
            SingleWellNo,
            WellCategoryId,
            WellDirectionId,
            MubCategoryId,
            ContractorType,
            SingleWellCompany,
            OperatorId,
            ContractorId,
            SalesPersonId,
            InputDate,
            SubmitDate,
            AuditStatus,
            UploadStatus,
            CenterBackMsg,
            Status,
            InUserCode,
            InDate,
            EditUserCode,
            EditDate from client_single_well";
            return DataCommand.Instance.Query<ClientSingleWell>(sql);
        }

        public static IEnumerable<ClientSingleWell> QueryData(QF_ClientSingleWell param)
        {
            // The LEFT JOIN keeps wells that have no center_well_name row; for them
            // WellChineseName and WellEnglishName come back null. The name row must match both
            // WellCode and InUserCode, so names come from the same user's entries. The trailing
            // where 1=1 lets every appended clause start with "and".
            StringBuilder sql = new StringBuilder(@"SELECT
            tb_sw.SysNo,
            tb_sw.DataId,
            tb_sw.SingleWellId,
            tb_sw.DetailCount,
            tb_sw.Remarks,
            tb_sw.WellCode,
            tb_sw.Welllng,
               	tb_sw.Welllat,
            tb_sw.AreaCode,
            tb_sw.StartDrillTime,
            tb_sw.FinishTime,
            tb_sw.SingleWellNo,
            tb_sw.WellCategoryId,
            tb_sw.WellDirectionId,
            tb_sw.MubCategoryId,
            tb_sw.ContractorType,
            tb_sw.SingleWellCompany,
            tb_sw.OperatorId,
            tb_sw.ContractorId,
            tb_sw.SalesPersonId,
            tb_sw.InputDate,
            tb_sw.SubmitDate,
            tb_sw.AuditStatus,
            tb_sw.UploadStatus,
            tb_sw.CenterBackMsg,
            tb_sw.Status,
            tb_sw.InUserCode,
            tb_sw.InDate,
            tb_sw.EditUserCode,
            tb_sw.EditDate,
            tb_wn.ChineseName WellChineseName,
            tb_wn.EnglishName  WellEnglishName
            FROM
            client_single_well tb_sw
            LEFT JOIN center_well_name tb_wn ON tb_wn.WellCode = tb_sw.WellCode and tb_sw.InUserCode = tb_wn.InUserCode where 1=1");

            sql.QueryContion("and tb_sw.SysNo = @SysNo", param.SysNo);
            // Nullable enum filters are turned into nullable ints so a null stays null and a set
            // value is bound as its number.
            sql.QueryContion("and tb_sw.Status=@Status", param.Status == null ? null : (int?)param.Status);
            sql.QueryContion("and tb_sw.WellCode=@WellCode", param.WellCode);

            sql.QueryContion("and tb_sw.AuditStatus=@AuditStatus", param.AuditStatus == null ? null : (int?)param.AuditStatus);
            // List filters use a {0} slot that the helper fills with the list's values for an in
            // (...) clause, rather than an @parameter.
            sql.QueryContion("and tb_sw.AuditStatus in ({0})", param.AuditStatusList);
            sql.QueryContion("and tb_sw.UploadStatus=@UploadStatus", param.UploadStatus == null ? null : (int?)param.UploadStatus);
            sql.QueryContion("and tb_sw.SingleWellId in ({0})", param.SingleWellIdList);
            sql.QueryContion("and tb_sw.DataId in ({0})", param.DataIdList);
            sql.QueryContion("and tb_sw.SysNo in ({0})", param.SysNoList);
            sql.QueryContion("and tb_sw.InUserCode=@InUserCode", param.InUserCode);
            // The order is appended after all filters and before the page limit, so the newest
            // rows by InDate come first and are the ones kept when a page size is applied.
            sql.Append(" order by tb_sw.InDate desc");
            sql.LimitPageSize(param.PageSize);
            return DataCommand.Instance.Query<ClientSingleWell, QF_ClientSingleWell>(sql.ToString(), param);
        }

        /// <summary>
        /// 客户端 默认显示的查询 增加审核状态显示为 最低的
        /// </summary>
        public static IEnumerable<ClientSingleWell> QueryDataForDefaultShow(QF_ClientSingleWell param)
        {
            // The CASE checks the well's detail rows for AuditStatus -1, then 0, then 1, and
            // returns the first one found, else the well's stored value. Example: details with
            // statuses 1 and 0 give 0, since 0 is tested before 1; a well with no details keeps
            // its own AuditStatus.
            StringBuilder sql = new StringBuilder(@"SELECT
            tb_sw.SysNo,
            tb_sw.DataId,
            tb_sw.SingleWellId,
            tb_sw.DetailCount,
            tb_sw.Remarks,
            tb_sw.WellCode,
            tb_sw.Welllng,
               	tb_sw.Welllat,
            tb_sw.AreaCode,
            tb_sw.StartDrillTime,
            tb_sw.FinishTime,
            tb_sw.SingleWellNo,
            tb_sw.WellCategoryId,
            tb_sw.WellDirectionId,
            tb_sw.MubCategoryId,
            tb_sw.ContractorType,
            tb_sw.SingleWellCompany,
            tb_sw.OperatorId,
            tb_sw.ContractorId,
            tb_sw.SalesPersonId,
            tb_sw.InputDate,
            tb_sw.SubmitDate,
             case when  exists(select * from client_single_well_detail where SingleWellSysNo=tb_sw.SysNo and AuditStatus=-1) then -1
                  when  exists(select * from client_single_well_detail where SingleWellSysNo=tb_sw.SysNo and AuditStatus=0) then 0
                  when  exists(select * from client_single_well_detail where SingleWellSysNo=tb_sw.SysNo and AuditStatus=1) then 1
                  else tb_sw.AuditStatus end as AuditStatus,
            tb_sw.UploadStatus,
            tb_sw.CenterBackMsg,
            tb_sw.Status,
            tb_sw.InUserCode,
            tb_sw.InDate,
            tb_sw.EditUserCode,
            tb_sw.EditDate,
            tb_wn.ChineseName WellChineseName,
            tb_wn.EnglishName  WellEnglishName,
            tb_sw.Auditor
            FROM
            client_single_well tb_sw
            LEFT JOIN center_well_name tb_wn ON tb_wn.WellCode = tb_sw.WellCode and tb_sw.InUserCode = tb_wn.InUserCode where 1=1");

            sql.QueryContion("and tb_sw.SysNo = @SysNo", param.SysNo);
            sql.QueryContion("and tb_sw.Status=@Status", param.Status == null ? null : (int?)param.Status);
            sql.QueryContion("and tb_sw.WellCode=@WellCode", param.WellCode);

            // The qualified tb_sw.AuditStatus in the where clause is the stored column, not the
            // derived value, so these audit filters match the well's own status even when the
            // displayed one differs.
            sql.QueryContion("and tb_sw.AuditStatus=@AuditStatus", param.AuditStatus == null ? null : (int?)param.AuditStatus);
            sql.QueryContion("and tb_sw.AuditStatus in ({0})", param.AuditStatusList);
            sql.QueryContion("and tb_sw.UploadStatus=@UploadStatus", param.UploadStatus == null ? null : (int?)param.UploadStatus);
            sql.QueryContion("and tb_sw.SingleWellId in ({0})", param.SingleWellIdList);
            sql.QueryContion("and tb_sw.DataId in ({0})", param.DataIdList);
            sql.QueryContion("and tb_sw.SysNo in ({0})", param.SysNoList);
            sql.QueryContion("and tb_sw.InUserCode=@InUserCode", param.InUserCode);
            sql.Append(" order by tb_sw.InDate desc");
            sql.LimitPageSize(param.PageSize);
            return DataCommand.Instance.Query<ClientSingleWell, QF_ClientSingleWell>(sql.ToString(), param);
        }

        /// <summary>
        /// Overwrites the row matched by SysNo, including DataId and Auditor, which the batch
        /// updates leave alone, and returns the affected count. InDate is not touched; EditDate
        /// takes the database's local time.
        /// </summary>
        public static int Update(ClientSingleWell info)
        {
            string sql = @"UPDATE client_single_well
            set
            DataId = @DataId,
            SingleWellId=@SingleWellId,
            DetailCount=@DetailCount,
            Remarks=@Remarks,
            WellCode=@WellCode,
            Welllng=@Welllng,
            Welllat=@Welllat,
            AreaCode=@AreaCode,
            StartDrillTime=@StartDrillTime,
            FinishTime=@FinishTime,
            SingleWellNo=@SingleWellNo,
            WellCategoryId=@WellCategoryId,
            WellDirectionId=@WellDirectionId,
            MubCategoryId=@MubCategoryId,
            ContractorType=@ContractorType,
            SingleWellCompany=@SingleWellCompany,
            OperatorId=@OperatorId,
            ContractorId=@ContractorId,
            SalesPersonId=@SalesPersonId,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            UploadStatus=@UploadStatus,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            Auditor=@Auditor,
            InUserCode=@InUserCode,
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime'),
            Auditor=@Auditor
            where SysNo=@SysNo";
            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }

        /// <summary>
        ///  bulk BatchUpdateAuditors
        /// </summary>
        public static void BatchUpdateAuditors(List<ClientSingleWell> items)
        {
            string sql = @"UPDATE client_single_well
            set
            Auditor=@Auditor
            where SysNo=@SysNo ";
            DataCommand.Instance.BulkExecuteNonQuery(sql, items);
        }

        /// <summary>
        ///更新单井的审核人  单次执行
        /// </summary>
        public static int UpdateAuditors(int detailSingleWellSysNo, string auditor)
        {
            // The explicit "Auditor is null" test is needed because in SQL a comparison of NULL
            // with <> is not true, so rows with no auditor would otherwise never be updated.
            string sql = @"UPDATE client_single_well
            set Auditor=@Auditor
            where SysNo=@SysNo and (Auditor is null or Auditor <> @Auditor )";
            // A null auditor is stored as an empty string, so the condition compares against '' in
            // that case.
            return DataCommand.Instance.ExecuteNonQuery(sql, new { Auditor = auditor ?? "", SysNo = detailSingleWellSysNo });
        }

     
        /// <summary>
        /// 批量更新
        /// </summary>
        public static void BatchUpdateAuditStatus(List<int> sysnos, EAuditStatus auditStatus)
        {
            // The ints are joined into a comma list for the in clause: sysnos [4, 7] give "4,7"
            // and the statement ends with "where sysno in (4,7)".
            string sysnoStr = string.Join(",", sysnos);
            // The enum is written into the text as its int value.
            StringBuilder sb = new StringBuilder(string.Format("UPDATE client_single_well set AuditStatus={0} ", (int)auditStatus));
            // A final result, Success or Fail, also clears Auditor to an empty string; any other
            // status leaves Auditor as it is.
            if (auditStatus == EAuditStatus.Success || auditStatus == EAuditStatus.Fail)
            {
                sb.Append(",Auditor='' ");
            }
            sb.Append(" where sysno in (" + sysnoStr + ")");
            string sql = sb.ToString();
            DataCommand.Instance.ExecuteNonQuery(sql);
        }
    }
}
