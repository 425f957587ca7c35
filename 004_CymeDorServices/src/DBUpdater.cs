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
            #region 创建数据表
            // Each table is created only when missing, before the column upgrades below.
            CreateTable("center_area", @"CREATE TABLE center_area (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,AreaCode varchar(50)
            ,ChineseName varchar(200)
            ,EnglishName varchar(200)
            ,SimpleName varchar(100)
            ,AreaLevel INTEGER
            ,ParentId varchar(50)
            ,InDate DATETIME
            ,InUserCode varchar(50))");
            // center_dict is created without SimpleName; that column comes only from the ALTER
            // step at the end of Exec, for new and existing databases alike.
            CreateTable("center_dict", @"CREATE TABLE center_dict (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,DictType INTEGER
            ,DictCode varchar(50)
            ,DictValue varchar(200)
            ,ChineseName varchar(200)
            ,EnglishName varchar(200)
            ,InDate DATETIME
            ,InUserCode varchar(50))");
            // In every table, SysNo INTEGER PRIMARY KEY AUTOINCREMENT aliases the SQLite rowid,
            // and ids of deleted rows are not reused.
            CreateTable("center_filed_rule", @"CREATE TABLE center_filed_rule (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,TableName varchar(100)
            ,FieldName varchar(100)
            ,Required BOOLEAN
            ,DataLength varchar(50)
            ,DataType INTEGER
            ,RegRule varchar(500)
            ,InUserCode varchar(50)
            ,InDate DATETIME)");
            CreateTable("center_sales_person", @"CREATE TABLE center_sales_person (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,PersonCode varchar(50)
            ,Sex INTEGER
            ,ChineseName varchar(200)
            ,EnglishName varchar(200)
            ,Enable BOOLEAN
            ,InDate DATETIME
            ,InUserCode varchar(50))");
            CreateTable("center_well_name", @"CREATE TABLE center_well_name (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,DataId varchar(50)
            ,WellCode varchar(50)
            ,AreaCode varchar(50)
            ,ChineseName varchar(200)
            ,EnglishName varchar(200)
            ,SimpleName varchar(100)
            ,Welllng varchar(50)
            ,Welllat varchar(50)
            ,Status INTEGER
            ,Auditor varchar(100)
            ,InUserCode varchar(50)
            ,InDate DATETIME)");
            CreateTable("client_dict", @"CREATE TABLE client_dict (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,DictType INTEGER
            ,DictCode varchar(50)
            ,DictValue varchar(500)
            ,ChineseName varchar(200)
            ,EnglishName varchar(200)
            ,InDate DATETIME)");
            // BitSizeType defaults to 0, so a row inserted without it gets 0; columns without a
            // default get NULL.
            CreateTable("client_login_config", @"CREATE TABLE client_login_config (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,UserCode varchar(50)
            ,UserPsd varchar(100)
            ,UserName varchar(100)
            ,ClientDictSysNo INTEGER
            ,UserStatus INTEGER
            ,Language INTEGER
            ,BitSizeType INTEGER default 0
            ,InDate DATETIME)");
            CreateTable("client_fine_drill", @"CREATE TABLE client_fine_drill (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,DataId varchar(50)
            ,FineDrillId varchar(50)
            ,WellCode varchar(50)
            ,AreaCode varchar(50)
            ,OperatorId varchar(50)
            ,FIneDrillType varchar(50)
            ,ShowType varchar(50)
            ,SerialNo varchar(100)
            ,InventoryCode varchar(100)
            ,UnitType varchar(100)
            ,FineDrillSize varchar(50)
            ,SizeType INTEGER
            ,StartDrillTime DATETIME
            ,Descriptions varchar(1000)
            ,InputDate DATETIME
            ,SubmitDate DATETIME
            ,AuditStatus INTEGER
            ,CenterBackMsg varchar(1000)
            ,Status INTEGER
            ,InUserCode varchar(50)
            ,InDate DATETIME
            ,EditUserCode varchar(50)
            ,EditDate DATETIME
            ,Auditor varchar(100))");
            CreateTable("client_single_well", @"CREATE TABLE client_single_well (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,DataId varchar(50)
            ,SingleWellId varchar(50)
            ,DetailCount INTEGER
            ,Remarks varchar(1000)
            ,WellCode varchar(50)
            ,Welllng varchar(50)
            ,Welllat varchar(50)
            ,AreaCode varchar(50)
            ,StartDrillTime DATETIME
            ,FinishTime DATETIME
            ,SingleWellNo varchar(100)
            ,WellCategoryId varchar(50)
            ,WellDirectionId varchar(50)
            ,MubCategoryId varchar(50)
            ,ContractorType varchar(50)
            ,SingleWellCompany varchar(200)
            ,OperatorId varchar(50)
            ,ContractorId varchar(50)
            ,SalesPersonId varchar(50)
            ,InputDate DATETIME
            ,SubmitDate DATETIME
            ,AuditStatus INTEGER
            ,UploadStatus INTEGER
            ,CenterBackMsg varchar(1000)
            ,Status INTEGER
            ,InUserCode varchar(50)
            ,InDate DATETIME
            ,EditUserCode varchar(50)
            ,EditDate DATETIME
            ,Auditor varchar(100))");
            // Each BitDull_ column and each unit column here matches a dictionary type that
            // CommonDataService reads; readings are stored as varchar text, not as numbers.
            CreateTable("client_single_well_detail", @"CREATE TABLE client_single_well_detail (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,DataId varchar(50)
            ,SingleWellDetailId varchar(50)
            ,SingleWellSysNo INTEGER
            ,RunDate DATETIME
            ,Code varchar(100)
            ,Run varchar(100)
            ,RunType varchar(100)
            ,BitCondition varchar(100)
            ,BitSize varchar(100)
            ,BitSizeType INTEGER
            ,MFG varchar(100)
            ,BitType varchar(100)
            ,IADCCode varchar(100)
            ,SN varchar(100)
            ,Nozzles varchar(100)
            ,TFA varchar(100)
            ,MDIn varchar(100)
            ,MDOut varchar(100)
            ,Interval varchar(100)
            ,TVDIn varchar(100)
            ,TVDOut varchar(100)
            ,Hours varchar(100)
            ,ROP varchar(100)
            ,MW varchar(100)
            ,MudType varchar(100)
            ,FM varchar(100)
            ,BitDull_I varchar(100)
            ,BitDull_O varchar(100)
            ,BitDull_D varchar(100)
            ,BitDull_L varchar(100)
            ,BitDull_B varchar(100)
            ,BitDull_G varchar(100)
            ,BitDull_OC varchar(100)
            ,BitDull_RP varchar(100)
            ,BitDull_Percent varchar(100)
            ,FlowRate_Min varchar(100)
            ,FlowRate_Max varchar(100)
            ,SPP_Min varchar(100)
            ,SPP_Max varchar(100)
            ,Torque_Min varchar(100)
            ,Torque_Max varchar(100)
            ,WOB_Min varchar(100)
            ,WOB_Max varchar(100)
            ,DHRPM_Min varchar(100)
            ,DHRPM_Max varchar(100)
            ,SurfaceRPM_Min varchar(100)
            ,SurfaceRPM_Max varchar(100)
            ,IncIn varchar(100)
            ,IncOut varchar(100)
            ,AzmIn varchar(100)
            ,AzmOut varchar(100)
            ,DriveType varchar(100)
            ,DriveMFG varchar(100)
            ,DrilledShoe BOOLEAN
            ,TightHole BOOLEAN
            ,TrialTest BOOLEAN
            ,Comments varchar(1000)
            ,InputDate DATETIME
            ,SubmitDate DATETIME
            ,AuditStatus INTEGER
            ,FlowRateUnit varchar(50)
            ,SppUnit varchar(50)
            ,TorqueUnit varchar(50)
            ,WobUnit varchar(50)
            ,DhRpmUnit varchar(50)
            ,SurfaceRpmUnit varchar(50)
            ,MDUnit varchar(50)
            ,MWUnit varchar(50)
            ,RopUnit varchar(50)
            ,CenterBackMsg varchar(1000)
            ,Status INTEGER
            ,InUserCode varchar(50)
            ,InDate DATETIME
            ,EditUserCode varchar(50)
            ,EditDate DATETIME
            ,DirectionalCompany varchar(200))");
            CreateTable("client_well_name", @"CREATE TABLE client_well_name (SysNo INTEGER PRIMARY KEY AUTOINCREMENT
            ,DataId varchar(50)
            ,WellCode varchar(50)
            ,AreaCode varchar(50)
            ,ChineseName varchar(200)
            ,EnglishName varchar(200)
            ,SimpleName varchar(100)
            ,Welllng varchar(50)
            ,Welllat varchar(50)
            ,wellDesc varchar(1000)
            ,InputDate DATETIME
            ,SubmitDate DATETIME
            ,AuditStatus INTEGER
            ,CenterBackMsg varchar(1000)
            ,Status INTEGER
            ,InUserCode varchar(50)
            ,InDate DATETIME
            ,EditUserCode varchar(50)
            ,EditDate DATETIME
            ,Auditor varchar(100))");
            #endregion


            #region 添加钻井字典表增加简称字段
            string tableName = "center_dict";
            //新增字段
            string testNewColName = "SimpleName";
            // AddColumn repeats this check, so this outer test only avoids building the SQL when
            // the column is already there.
            if (!IsColumnsExist(tableName, testNewColName))
            {
                // SQLite ADD COLUMN without a default leaves SimpleName NULL in existing rows.
                string sql = "ALTER TABLE " + tableName + "  ADD COLUMN " + testNewColName + " varchar(100) ";
                AddColumn(tableName, testNewColName, sql);
            }
            #endregion
        }

        /// <summary>
        /// Creates a table named test, with an autoincrement key and a Name column, only when that
        /// table is absent.
        /// </summary>
        private static void TestCreateTab()
        {
            string tabname = "test";
            string sql = "CREATE TABLE test (\r\n            sysno INTEGER PRIMARY KEY AUTOINCREMENT,\r\n                Name VARCHAR\r\n                ); ";
            CreateTable(tabname, sql);
        }

        /// <summary>
        /// Adds an int column named age, defaulting to 1, to the test table, so the table from
        /// TestCreateTab must already exist.
        /// </summary>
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
            // A null or empty argument makes this return without doing anything and without
            // raising an error.
            if (string.IsNullOrEmpty(tabname) || string.IsNullOrEmpty(sql))
            {
                return;
            }
            if (!TableExist(tabname))
            {
                // ExecuteScalar runs the DDL and its result is ignored; a failing statement is not
                // caught here.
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
            // colName is checked with IsNullOrWhiteSpace, so a whitespace-only name is rejected;
            // the table name and SQL only need to be non-empty.
            if (string.IsNullOrEmpty(tablename) || string.IsNullOrWhiteSpace(colName)|| string.IsNullOrEmpty(sql))
            {
                return;
            }
            // sql must add exactly colName to tablename, because only colName is checked; until
            // that column exists, the statement runs again on each call.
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
             // Single quotes are doubled so the name stays a string literal. type='table' means a
             // view or index of the same name does not count, and a null name becomes an empty
             // string that matches nothing.
             var sql = "SELECT Count(1) FROM sqlite_master WHERE type='table' AND name = '" + (tableName ?? string.Empty).Replace("'", "''") + "'";
            // Count(1) always returns one row, so the scalar is parsed as an int and 0 means the
            // table is missing.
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
            // The == comparison is case-sensitive, so columnName must use the same case as the
            // column definition.
            return GetTableColumns(tableName).Find(c => c.name == columnName) != null;
        }

        /// <summary>
        /// 获取制定表的字段字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private static List<TableColumn> GetTableColumns(string tableName)
        {
            string sql = "PRAGMA table_info(\"" + (tableName ?? string.Empty).Replace("\"", "\"\"") + "\")";
            // TableColumn declares only name, which is all that IsColumnsExist reads.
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
