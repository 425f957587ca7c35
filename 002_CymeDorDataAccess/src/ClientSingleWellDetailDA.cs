/*
 * Reads and writes rows of the client_single_well_detail table. Each static method hands SQL text
 * to the shared DataCommand.Instance, and the @Name parameters are bound from
 * ClientSingleWellDetail or QF_ClientSingleWellDetail properties. BatchDelete and Delete only mark
 * rows with Status -999, while PhysicalDeleteBySingleWellSysNo removes them outright. The select
 * statements have no Status condition of their own, apart from QueryData's optional Status filter.
 * InputDate, InDate and EditDate are stamped by SQLite's datetime(CURRENT_TIMESTAMP,'localtime')
 * rather than taken from the entity, except where Update copies InputDate, and the class keeps no
 * state, so its methods need no call order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dapper;
using CymeDor.Common;
using CymeDor.Entity;

namespace CymeDor.DataAccess
{
    public class ClientSingleWellDetailDA
    {
        /// <summary>
        /// Removes every detail row of the given well whatever its Status, and returns true when at
        /// least one row was deleted. For example, singleWellSysNo 42 with no rows deletes 0 rows
        /// and returns false.
        /// </summary>
        public static bool PhysicalDeleteBySingleWellSysNo(int singleWellSysNo)
        {
            // An int needs no quoting, so the value is written straight into the statement text.
            var sql = $"delete from client_single_well_detail where SingleWellSysNo={singleWellSysNo}";
            return DataCommand.Instance.ExecuteNonQuery(sql) > 0;
        }
        /// <summary>
        /// Soft-deletes each item by its SysNo: the statement runs with each element's SysNo bound,
        /// and only SysNo is read, so other properties may be unset. The bool is whatever
        /// BulkExecuteNonQuery reports for the batch.
        /// </summary>
        public static bool BatchDelete(IEnumerable<ClientSingleWellDetail> items)
        {
            // Writes the same -999 marker that Delete uses, and leaves every other column of the
            // row as it was.
            const string sql = @"update client_single_well_detail set Status=-999 where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery(sql, items);
        }

        /// <summary>
        /// Inserts every item with one shared statement and returns no row ids. Unlike Insert, it
        /// does not write DirectionalCompany, so that column gets its declared default, or NULL if
        /// there is none. SysNo is not listed either, so the database assigns it.
        /// </summary>
        public static bool BatchInsert(IEnumerable<ClientSingleWellDetail> items)
        {
            // Parameter names follow the entity's property spelling (@Sn, @Tfa, @Rop, @Mw, @Fm,
            // @BitDullI) rather than the column spelling. InputDate, InDate and EditDate take the
            // database's local clock, so any values the items carry for them are not stored.
            const string sql = @"Insert into client_single_well_detail(DataId
            ,SingleWellDetailId
            ,SingleWellSysNo
            ,RunDate
            ,Code
            ,Run
            ,RunType
            ,BitCondition
            ,BitSize
            ,BitSizeType
            ,MFG
            ,BitType
            ,IADCCode
            ,SN
            ,Nozzles
            ,TFA
            ,MDIn
            ,MDOut
            ,Interval
            ,TVDIn
            ,TVDOut
            ,Hours
            ,ROP
            ,MW
            ,MudType
            ,FM
            ,BitDull_I
            ,BitDull_O
            ,BitDull_D
            ,BitDull_L
            ,BitDull_B
            ,BitDull_G
            ,BitDull_OC
            ,BitDull_RP
            ,BitDull_Percent
            ,FlowRate_Min
            ,FlowRate_Max
            ,SPP_Min
            ,SPP_Max
            ,Torque_Min
            ,Torque_Max
            ,WOB_Min
            ,WOB_Max
            ,DHRPM_Min
            ,DHRPM_Max
            ,SurfaceRPM_Min
            ,SurfaceRPM_Max
            ,IncIn
            ,IncOut
            ,AzmIn
            ,AzmOut
            ,DriveType
            ,DriveMFG
            ,DrilledShoe
            ,TightHole
            ,TrialTest
            ,Comments
            ,InputDate
            ,SubmitDate
            ,AuditStatus
            ,FlowRateUnit,
            SppUnit ,
            TorqueUnit ,
            WobUnit ,
            DhRpmUnit ,
            SurfaceRpmUnit
            ,MDUnit,
            MWUnit,
            RopUnit
            ,CenterBackMsg
            ,Status
            ,InUserCode
            ,InDate
            ,EditUserCode
            ,EditDate) values(@DataId
            ,@SingleWellDetailId
            ,@SingleWellSysNo
            ,@RunDate
            ,@Code
            ,@Run
            ,@RunType
            ,@BitCondition
            ,@BitSize
            ,@BitSizeType
            ,@MFG
            ,@BitType
            ,@IADCCode
            ,@Sn
            ,@Nozzles
            ,@Tfa
            ,@MDIn
            ,@MDOut
            ,@Interval
            ,@TVDIn
            ,@TVDOut
            ,@Hours
            ,@Rop
            ,@Mw
            ,@MudType
            ,@Fm
            ,@BitDullI
            ,@BitDullO
            ,@BitDullD
            ,@BitDullL
            ,@BitDullB
            ,@BitDullG
            ,@BitDullOC
            ,@BitDullRP
            ,@BitDullPercent
            ,@FlowRateMin
            ,@FlowRateMax
            ,@SPPMin
            ,@SPPMax
            ,@TorqueMin
            ,@TorqueMax
            ,@WOBMin
            ,@WOBMax
            ,@DHRPMMin
            ,@DHRPMMax
            ,@SurfaceRPMMin
            ,@SurfaceRPMMax
            ,@IncIn
            ,@IncOut
            ,@AzmIn
            ,@AzmOut
            ,@DriveType
            ,@DriveMFG
            ,@DrilledShoe
            ,@TightHole
            ,@TrialTest
            ,@Comments
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@SubmitDate
            ,@AuditStatus
            ,@FlowRateUnit
            ,@SppUnit
            ,@TorqueUnit
            ,@WobUnit
            ,@DhRpmUnit
            ,@SurfaceRpmUnit
            ,@MDUnit
            ,@MWUnit
            ,@RopUnit
            ,@CenterBackMsg
            ,@Status
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@EditUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            )";
            return DataCommand.Instance.BulkExecuteNonQuery(sql, items);
        }

        /// <summary>
        /// Inserts one row, DirectionalCompany included, and returns the rowid SQLite assigned to
        /// it.
        /// </summary>
        public static int Insert(ClientSingleWellDetail item)
        {
            // Uses the same column list and binding as BatchInsert plus DirectionalCompany. The
            // trailing select LAST_INSERT_ROWID() must stay in this command text so that it reads
            // the id produced by this insert on the same connection.
            const string sql = @"Insert into client_single_well_detail(DataId
            ,SingleWellDetailId
            ,SingleWellSysNo
            ,RunDate
            ,Code
            ,Run
            ,RunType
            ,BitCondition
            ,BitSize
            ,BitSizeType
            ,MFG
            ,BitType
            ,IADCCode
            ,SN
            ,Nozzles
            ,TFA
            ,MDIn
            ,MDOut
            ,Interval
            ,TVDIn
            ,TVDOut
            ,Hours
            ,ROP
            ,MW
            ,MudType
            ,FM
            ,BitDull_I
            ,BitDull_O
            ,BitDull_D
            ,BitDull_L
            ,BitDull_B
            ,BitDull_G
            ,BitDull_OC
            ,BitDull_RP
            ,BitDull_Percent
            ,FlowRate_Min
            ,FlowRate_Max
            ,SPP_Min
            ,SPP_Max
            ,Torque_Min
            ,Torque_Max
            ,WOB_Min
            ,WOB_Max
            ,DHRPM_Min
            ,DHRPM_Max
            ,SurfaceRPM_Min
            ,SurfaceRPM_Max
            ,IncIn
            ,IncOut
            ,AzmIn
            ,AzmOut
            ,DriveType
            ,DriveMFG
            ,DrilledShoe
            ,TightHole
            ,TrialTest
            ,Comments
            ,InputDate
            ,SubmitDate
            ,AuditStatus
            ,FlowRateUnit,
            SppUnit ,
            TorqueUnit ,
            WobUnit ,
            DhRpmUnit ,
            SurfaceRpmUnit
            ,MDUnit,
            MWUnit,
            RopUnit
            ,CenterBackMsg
            ,Status
            ,InUserCode
            ,InDate
            ,DirectionalCompany
            ,EditUserCode
            ,EditDate) values(@DataId
            ,@SingleWellDetailId
            ,@SingleWellSysNo
            ,@RunDate
            ,@Code
            ,@Run
            ,@RunType
            ,@BitCondition
            ,@BitSize
            ,@BitSizeType
            ,@MFG
            ,@BitType
            ,@IADCCode
            ,@Sn
            ,@Nozzles
            ,@Tfa
            ,@MDIn
            ,@MDOut
            ,@Interval
            ,@TVDIn
            ,@TVDOut
            ,@Hours
            ,@Rop
            ,@Mw
            ,@MudType
            ,@Fm
            ,@BitDullI
            ,@BitDullO
            ,@BitDullD
            ,@BitDullL
            ,@BitDullB
            ,@BitDullG
            ,@BitDullOC
            ,@BitDullRP
            ,@BitDullPercent
            ,@FlowRateMin
            ,@FlowRateMax
            ,@SPPMin
            ,@SPPMax
            ,@TorqueMin
            ,@TorqueMax
            ,@WOBMin
            ,@WOBMax
            ,@DHRPMMin
            ,@DHRPMMax
            ,@SurfaceRPMMin
            ,@SurfaceRPMMax
            ,@IncIn
            ,@IncOut
            ,@AzmIn
            ,@AzmOut
            ,@DriveType
            ,@DriveMFG
            ,@DrilledShoe
            ,@TightHole
            ,@TrialTest
            ,@Comments
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@SubmitDate
            ,@AuditStatus
            ,@FlowRateUnit
            ,@SppUnit
            ,@TorqueUnit
            ,@WobUnit
            ,@DhRpmUnit
            ,@SurfaceRpmUnit
            ,@MDUnit
            ,@MWUnit
            ,@RopUnit
            ,@CenterBackMsg
            ,@Status
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            ,@DirectionalCompany
            ,@EditUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );Select LAST_INSERT_ROWID();";

            // The scalar is turned into text and parsed back. For example, a rowid of 1024 becomes
            // "1024" and then 1024, while an id above int.MaxValue would make int.Parse throw an
            // OverflowException.
            return int.Parse(DataCommand.Instance.ExecuteScalar(sql, item).ToString());
        }

        /// <summary>
        /// Rewrites every listed column of each row matched by SysNo, including DataId and
        /// DirectionalCompany, and refreshes EditDate from the database clock. InputDate,
        /// InUserCode and InDate are left as stored, and an item whose SysNo matches no row changes
        /// nothing.
        /// </summary>
        public static bool BatchUpdate(IEnumerable<ClientSingleWellDetail> items)
        {
            const string sql = @"UPDATE client_single_well_detail
            set 
 DataId = @DataId,
SingleWellDetailId=@SingleWellDetailId
            ,SingleWellSysNo=@SingleWellSysNo
            ,RunDate=@RunDate
            ,Code=@Code
            ,Run=@Run
            ,RunType=@RunType
            ,BitCondition=@BitCondition
            ,BitSize=@BitSize
            ,BitSizeType=@BitSizeType
            ,MFG=@MFG
            ,BitType=@BitType
            ,IADCCode=@IADCCode
            ,SN=@Sn
            ,Nozzles=@Nozzles
            ,TFA=@Tfa
            ,MDIn=@MDIn
            ,MDOut=@MDOut
            ,Interval=@Interval
            ,TVDIn=@TVDIn
            ,TVDOut=@TVDOut
            ,Hours=@Hours
            ,ROP=@Rop
            ,MW=@Mw
            ,MudType=@MudType
            ,FM=@Fm
            ,BitDull_I=@BitDullI
            ,BitDull_O=@BitDullO
            ,BitDull_D=@BitDullD
            ,BitDull_L=@BitDullL
            ,BitDull_B=@BitDullB
            ,BitDull_G=@BitDullG
            ,BitDull_OC=@BitDullOC
            ,BitDull_RP=@BitDullRP
            ,BitDull_Percent=@BitDullPercent
            ,FlowRate_Min=@FlowRateMin
            ,FlowRate_Max=@FlowRateMax
            ,SPP_Min=@SPPMin
            ,SPP_Max=@SPPMax
            ,Torque_Min=@TorqueMin
            ,Torque_Max=@TorqueMax
            ,WOB_Min=@WOBMin
            ,WOB_Max=@WOBMax
            ,DHRPM_Min=@DHRPMMin
            ,DHRPM_Max=@DHRPMMax
            ,SurfaceRPM_Min=@SurfaceRPMMin
            ,SurfaceRPM_Max=@SurfaceRPMMax
            ,IncIn=@IncIn
            ,IncOut=@IncOut
            ,AzmIn=@AzmIn
            ,AzmOut=@AzmOut
            ,DriveType=@DriveType
            ,DriveMFG=@DriveMFG
            ,DrilledShoe=@DrilledShoe
            ,TightHole=@TightHole
            ,TrialTest=@TrialTest
            ,Comments=@Comments
            ,SubmitDate=@SubmitDate
            ,AuditStatus=@AuditStatus
            ,FlowRateUnit=@FlowRateUnit
            ,SppUnit=@SppUnit
            ,TorqueUnit=@TorqueUnit
            ,WobUnit=@WobUnit
            ,DhRpmUnit=@DhRpmUnit
            ,SurfaceRpmUnit=@SurfaceRpmUnit
            ,MDUnit=@MDUnit
            ,MWUnit=@MWUnit
            ,RopUnit=@RopUnit
            ,CenterBackMsg=@CenterBackMsg
            ,Status=@Status
            ,EditUserCode=@EditUserCode
            ,DirectionalCompany=@DirectionalCompany
            ,EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";
            return DataCommand.Instance.BulkExecuteNonQuery(sql, items);
        }

        /// <summary>
        /// Matches rows by DataId instead of SysNo, so DataId serves as the key and is not
        /// rewritten. Unlike BatchUpdate, it leaves DirectionalCompany untouched, and if several
        /// rows share one DataId, all of them receive the same values.
        /// </summary>
        public static bool BatchUpdateByDataId(IEnumerable<ClientSingleWellDetail> items)
        {
            const string sql = @"UPDATE client_single_well_detail
            set SingleWellDetailId=@SingleWellDetailId
            ,SingleWellSysNo=@SingleWellSysNo
            ,RunDate=@RunDate
            ,Code=@Code
            ,Run=@Run
            ,RunType=@RunType
            ,BitCondition=@BitCondition
            ,BitSize=@BitSize
            ,BitSizeType=@BitSizeType
            ,MFG=@MFG
            ,BitType=@BitType
            ,IADCCode=@IADCCode
            ,SN=@Sn
            ,Nozzles=@Nozzles
            ,TFA=@Tfa
            ,MDIn=@MDIn
            ,MDOut=@MDOut
            ,Interval=@Interval
            ,TVDIn=@TVDIn
            ,TVDOut=@TVDOut
            ,Hours=@Hours
            ,ROP=@Rop
            ,MW=@Mw
            ,MudType=@MudType
            ,FM=@Fm
            ,BitDull_I=@BitDullI
            ,BitDull_O=@BitDullO
            ,BitDull_D=@BitDullD
            ,BitDull_L=@BitDullL
            ,BitDull_B=@BitDullB
            ,BitDull_G=@BitDullG
            ,BitDull_OC=@BitDullOC
            ,BitDull_RP=@BitDullRP
            ,BitDull_Percent=@BitDullPercent
            ,FlowRate_Min=@FlowRateMin
            ,FlowRate_Max=@FlowRateMax
            ,SPP_Min=@SPPMin
            ,SPP_Max=@SPPMax
            ,Torque_Min=@TorqueMin
            ,Torque_Max=@TorqueMax
            ,WOB_Min=@WOBMin
            ,WOB_Max=@WOBMax
            ,DHRPM_Min=@DHRPMMin
            ,DHRPM_Max=@DHRPMMax
            ,SurfaceRPM_Min=@SurfaceRPMMin
            ,SurfaceRPM_Max=@SurfaceRPMMax
            ,IncIn=@IncIn
            ,IncOut=@IncOut
            ,AzmIn=@AzmIn
            ,AzmOut=@AzmOut
            ,DriveType=@DriveType
            ,DriveMFG=@DriveMFG
            ,DrilledShoe=@DrilledShoe
            ,TightHole=@TightHole
            ,TrialTest=@TrialTest
            ,Comments=@Comments
            ,SubmitDate=@SubmitDate
            ,AuditStatus=@AuditStatus
            ,FlowRateUnit=@FlowRateUnit
            ,SppUnit=@SppUnit
            ,TorqueUnit=@TorqueUnit
            ,WobUnit=@WobUnit
            ,DhRpmUnit=@DhRpmUnit
            ,SurfaceRpmUnit=@SurfaceRpmUnit
            ,MDUnit=@MDUnit
            ,MWUnit=@MWUnit
            ,RopUnit=@RopUnit
            ,CenterBackMsg=@CenterBackMsg
            ,Status=@Status
            ,EditUserCode=@EditUserCode
            ,EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where DataId=@DataId";
            return DataCommand.Instance.BulkExecuteNonQuery(sql, items);
        }

        /// <summary>
        /// Marks the row with this SysNo with Status -999 and returns the affected-row count, so 0
        /// means no row had that SysNo.
        /// </summary>
        public static int Delete(int sysno)
        {
            // {-999} is a constant inside the interpolation, so the text becomes status=-999, the
            // marker BatchDelete also writes.
            var sql = $"update  client_single_well_detail set status={-999}  where SysNo={sysno}";

            return DataCommand.Instance.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Fetches only DataId and SysNo of every row, marked ones included. All other properties
        /// of the returned objects keep their default values, so passing them to BatchUpdate or
        /// Update would overwrite the stored columns with those defaults.
        /// </summary>
        public static IEnumerable<ClientSingleWellDetail> GetSampleData()
        {
            const string sql = @"select detail.DataId,detail.Sysno from client_single_well_detail detail";

            var data = DataCommand.Instance.Query<ClientSingleWellDetail>(sql);
            return data;
        }

        /// <summary>
        /// Every row is returned, including those marked with Status -999. The underscored columns
        /// are aliased to the property names, as in QueryData, and DirectionalCompany is not
        /// selected.
        /// </summary>
        public static IEnumerable<ClientSingleWellDetail> LoadAllData()
        {
            const string sql = @"select SysNo,
            DataId,
            SingleWellDetailId,
            SingleWellSysNo,
            RunDate,
            Code,
            Run,
            RunType,
            BitCondition,
            BitSize,
            BitSizeType,
            MFG,
            BitType,
            IADCCode,
            SN,
            Nozzles,
            TFA,
            MDIn,
            MDOut,
            Interval,
            TVDIn,
            TVDOut,
            Hours,
            ROP,
            MW,
            MudType,
            FM,
            BitDull_I as BitDullI,
            BitDull_O as BitDullO,
            BitDull_D as BitDullD,
            BitDull_L as BitDullL,
            BitDull_B as BitDullB,
            BitDull_G as BitDullG,
            BitDull_OC as BitDullOC,
            BitDull_RP as BitDullRP,
            BitDull_Percent as BitDullPercent,
            FlowRate_Min as FlowRateMin,
            FlowRate_Max as FlowRateMax,
            SPP_Min as SPPMin,
            SPP_Max as SPPMax,
            Torque_Min as TorqueMin,
            Torque_Max as TorqueMax,
            WOB_Min as WOBMin,
            WOB_Max as WOBMax,
            DHRPM_Min as DHRPMMin,
            DHRPM_Max as DHRPMMax,
            SurfaceRPM_Min as SurfaceRPMMin,
            SurfaceRPM_Max as SurfaceRPMMax,
            IncIn,
            IncOut,
            AzmIn,
            AzmOut,
            DriveType,
            DriveMFG,
            DrilledShoe,
            TightHole,
            TrialTest,
            Comments,
            InputDate,
            SubmitDate,
            AuditStatus,
            FlowRateUnit,
            SppUnit ,
            TorqueUnit ,
            WobUnit ,
            DhRpmUnit ,
            SurfaceRpmUnit ,
            MDUnit,
            MWUnit,
            RopUnit,
            CenterBackMsg,
            Status,
            InUserCode,
            InDate,
            EditUserCode,
            EditDate from client_single_well_detail";

            var data = DataCommand.Instance.Query<ClientSingleWellDetail>(sql);
            return data;
        }

        public static IEnumerable<ClientSingleWellDetail> QueryData(QF_ClientSingleWellDetail param)
        {
            var sb = new StringBuilder(@"select SysNo,
            DataId,
            SingleWellDetailId,
            SingleWellSysNo,
            RunDate,
            Code,
            Run,
            RunType,
            BitCondition,
            BitSize,
            BitSizeType,
            MFG,
            BitType,
            IADCCode,
            SN,
            Nozzles,
            TFA,
            MDIn,
            MDOut,
            Interval,
            TVDIn,
            TVDOut,
            Hours,
            ROP,
            MW,
            MudType,
            FM,
            BitDull_I as BitDullI,
            BitDull_O as BitDullO,
            BitDull_D as BitDullD,
            BitDull_L as BitDullL,
            BitDull_B as BitDullB,
            BitDull_G as BitDullG,
            BitDull_OC as BitDullOC,
            BitDull_RP as BitDullRP,
            BitDull_Percent as BitDullPercent,
            FlowRate_Min as FlowRateMin,
            FlowRate_Max as FlowRateMax,
            SPP_Min as SPPMin,
            SPP_Max as SPPMax,
            Torque_Min as TorqueMin,
            Torque_Max as TorqueMax,
            WOB_Min as WOBMin,
            WOB_Max as WOBMax,
            DHRPM_Min as DHRPMMin,
            DHRPM_Max as DHRPMMax,
            SurfaceRPM_Min as SurfaceRPMMin,
            SurfaceRPM_Max as SurfaceRPMMax,
            IncIn,
            IncOut,
            AzmIn,
            AzmOut,
            DriveType,
            DriveMFG,
            DrilledShoe,
            TightHole,
            TrialTest,
            Comments,
            InputDate,
            SubmitDate,
            AuditStatus,
            FlowRateUnit,
            SppUnit ,
            TorqueUnit ,
            WobUnit ,
            DhRpmUnit ,
            SurfaceRpmUnit ,
            MDUnit,
            MWUnit,
            RopUnit,
            CenterBackMsg,
            Status,
            InUserCode,
            InDate,
            EditUserCode,
            DirectionalCompany,
            EditDate from client_single_well_detail where 1=1");

            // QueryContion receives each clause together with the value it depends on. The clauses
            // with {0} take a list for an "in (...)" test, and the others name a single @
            // parameter bound later from param.
            sb.QueryContion("and InUserCode=@InUserCode", param.InUserCode);
            sb.QueryContion("and SysNo=@SysNo", param.SysNo);
            sb.QueryContion("and SingleWellSysNo=@SingleWellSysNo", param.SingleWellSysNo);
            // Status, and AuditStatus below, are cast to int? before being handed over, so a
            // nullable int is what QueryContion receives.
            sb.QueryContion("and Status=@Status", (int?)param.Status);
            sb.QueryContion("and SingleWellDetailId in ({0})", param.SingleWellDetailIdList);
            sb.QueryContion("and DataId in ({0})", param.DataIdList);
            sb.QueryContion("and AuditStatus=@AuditStatus", (int?)param.AuditStatus);
            // AuditStatus can be filtered both by a single value and by a list. These are separate
            // clauses joined by "and", so a row must satisfy each one that is added.
            sb.QueryContion("and AuditStatus in ({0})", param.AuditStatusList);

            // A null or empty SingleWellSysNos adds no condition, because ?.Any()==true is false
            // in both cases.
            if(param.SingleWellSysNos?.Any()==true)
            {
                sb.QueryContion("and SingleWellSysNo in ({0})", param.SingleWellSysNos);
            }

            // The page-size limit is added after every where condition, because SQL needs the
            // limit clause to follow the filters.
            sb.LimitPageSize(param.PageSize);
            var sql = sb.ToString();
            var data = DataCommand.Instance.Query<ClientSingleWellDetail>(sql, param);
            return data;
        }

        /// <summary>
        /// Updates one row by SysNo and returns the affected-row count. Unlike BatchUpdate, it
        /// writes InputDate and InUserCode from info, resets InDate to the current local time, and
        /// changes neither DataId nor DirectionalCompany.
        /// </summary>
        public static int Update(ClientSingleWellDetail info)
        {
            var sql = @"UPDATE client_single_well_detail
            set
            SingleWellDetailId=@SingleWellDetailId,
            SingleWellSysNo=@SingleWellSysNo,
            RunDate=@RunDate,
            Code=@Code,
            Run=@Run,
            RunType=@RunType,
            BitCondition=@BitCondition,
            BitSize=@BitSize,
            BitSizeType=@BitSizeType,
            MFG=@MFG,
            BitType=@BitType,
            IADCCode=@IADCCode,
            SN=@Sn,
            Nozzles=@Nozzles,
            TFA=@Tfa,
            MDIn=@MDIn,
            MDOut=@MDOut,
            Interval=@Interval,
            TVDIn=@TVDIn,
            TVDOut=@TVDOut,
            Hours=@Hours,
            ROP=@Rop,
            MW=@Mw,
            MudType=@MudType,
            FM=@Fm,
            BitDull_I=@BitDullI,
            BitDull_O=@BitDullO,
            BitDull_D=@BitDullD,
            BitDull_L=@BitDullL,
            BitDull_B=@BitDullB,
            BitDull_G=@BitDullG,
            BitDull_OC=@BitDullOC,
            BitDull_RP=@BitDullRP,
            BitDull_Percent=@BitDullPercent,
            FlowRate_Min=@FlowRateMin,
            FlowRate_Max=@FlowRateMax,
            SPP_Min=@SPPMin,
            SPP_Max=@SPPMax,
            Torque_Min=@TorqueMin,
            Torque_Max=@TorqueMax,
            WOB_Min=@WOBMin,
            WOB_Max=@WOBMax,
            DHRPM_Min=@DHRPMMin,
            DHRPM_Max=@DHRPMMax,
            SurfaceRPM_Min=@SurfaceRPMMin,
            SurfaceRPM_Max=@SurfaceRPMMax,
            IncIn=@IncIn,
            IncOut=@IncOut,
            AzmIn=@AzmIn,
            AzmOut=@AzmOut,
            DriveType=@DriveType,
            DriveMFG=@DriveMFG,
            DrilledShoe=@DrilledShoe,
            TightHole=@TightHole,
            TrialTest=@TrialTest,
            Comments=@Comments,
            InputDate=@InputDate,
            SubmitDate=@SubmitDate,
            AuditStatus=@AuditStatus,
            FlowRateUnit=@FlowRateUnit,
            SppUnit =@SppUnit,
            TorqueUnit =@TorqueUnit,
            WobUnit =@WobUnit,
            DhRpmUnit =@DhRpmUnit,
            SurfaceRpmUnit =@SurfaceRpmUnit,
            MDUnit=@MDUnit,
            MWUnit=@MWUnit,
            RopUnit=@RopUnit,
            CenterBackMsg=@CenterBackMsg,
            Status=@Status,
            InUserCode=@InUserCode,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime'),
            EditUserCode=@EditUserCode,
            EditDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";


            var ct = DataCommand.Instance.ExecuteNonQuery(sql, info);
            return ct;
        }

        /// <summary>
        /// Returns one object per detail row of the given wells, with only SingleWellSysNo and
        /// AuditStatus filled and marked rows included. An empty list returns null rather than an
        /// empty list, and a null list makes Any() throw ArgumentNullException.
        /// </summary>
        public static List<ClientSingleWellDetail> GetDetailAuditStatus(List<int> singleWellSysnos)
        {
            if (!singleWellSysnos.Any())
            {
                return null;
            }
            // The ints are joined into the in list directly; for example, [3, 7] gives "where
            // singlewellsysno in (3,7)". The empty case has already returned before this point.
            var SingleWellSysnoString = string.Join(",", singleWellSysnos);
            var sql = @"select singlewellsysno,auditstatus from client_single_well_detail
            where singlewellsysno in (" + SingleWellSysnoString + ")";

            var ct = DataCommand.Instance.Query<ClientSingleWellDetail>(sql);
            // ToList materialises the rows into the List that the method's signature promises.
            return ct.ToList();
        }
    }
}
