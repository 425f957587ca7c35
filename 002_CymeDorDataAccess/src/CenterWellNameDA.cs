/*
 * Reads and writes rows of the SQLite table center_well_name. Each static method builds one SQL
 * text and passes it to the shared DataCommand.Instance, with the entity, the entity list or the
 * query object as the source of the @ parameters, whose names match the property names. Updates
 * and deletes match on SysNo, except BatchUpdateByWellCode, which matches on WellCode plus
 * InUserCode. Every insert and full-row update sets InDate to the current local time, so InDate
 * holds the time of the latest write, not the first one.
 */
using System.Collections.Generic;
using CymeDor.Common;
using CymeDor.Entity;
using System.Linq;
using Dapper;
using System;
using System.Text;

namespace CymeDor.DataAccess
{
    public class CenterWellNameDA
    {
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="items">需要删除的实体</param>
        /// <returns></returns>
        public static bool BatchDelete(IEnumerable<CenterWellName> items)
        {
            // Only SysNo is read from each item; its other properties play no part in the delete.
            string sql = @"delete from center_well_name where SysNo=@SysNo";

            return DataCommand.Instance.BulkExecuteNonQuery<CenterWellName>(sql, items);
        }

        /// <summary>
        /// 本地化服务器：从中心下载单井数据
        /// </summary>
        /// <returns></returns>
        public static bool BatchInsert(IEnumerable<CenterWellName> items)
        {
            // SysNo is not in the column list, so no item supplies it, and InDate comes from the
            // clock rather than the item. Unlike Insert, this copies Auditor from each item.
            string sql = @"Insert into center_well_name(DataId
            ,WellCode
            ,AreaCode
            ,ChineseName
            ,EnglishName
            ,SimpleName
            ,Welllng
            ,Welllat
            ,Status
            ,InUserCode
            ,Auditor
            ,InDate) values(@DataId
            ,@WellCode
            ,@AreaCode
            ,@ChineseName
            ,@EnglishName
            ,@SimpleName
            ,@Welllng
            ,@Welllat
            ,@Status
            ,@InUserCode
            ,@Auditor
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";

            return DataCommand.Instance.BulkExecuteNonQuery<CenterWellName>(sql, items);

        }
        /// <summary>
        /// 客户端点击上交的数据，BatchUpdate修改更新
        /// </summary>
        /// <param name="info">需要更新的实体</param>
        /// <returns>返回影响行数</returns>
        public static bool BatchUpdate(IEnumerable<CenterWellName> info)
        {
            // Matches on SysNo and rewrites every listed column from the item, WellCode and
            // InUserCode included. Auditor is not in the set list, so it keeps its stored value.
            string sql = @"UPDATE center_well_name
            set DataId=@DataId,
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            Welllng=@Welllng,
            Welllat=@Welllat,
Status=@Status,
            InUserCode=@InUserCode,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";

            return DataCommand.Instance.BulkExecuteNonQuery<CenterWellName>(sql, info);

        }


        /// <summary>
        /// 根据井号+用户修改更新
        /// </summary>
        /// <param name="info">需要更新的实体</param>
        /// <returns>返回影响行数</returns>
        public static bool BatchUpdateByWellCode(IEnumerable<CenterWellName> info)
        {
            // WellCode and InUserCode appear in both set and where with the same parameters, so
            // they are written back unchanged. An item updates every row that shares its pair, or
            // none if no row has it.
            string sql = @"UPDATE center_well_name
            set DataId=@DataId,
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            Welllng=@Welllng,
            Welllat=@Welllat,
Status=@Status,
            InUserCode=@InUserCode,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where WellCode=@WellCode and InUserCode=@InUserCode";

            return DataCommand.Instance.BulkExecuteNonQuery<CenterWellName>(sql, info);

        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sysno">流水号</param>
        /// <returns>返回影响行数</returns>
        public static int Delete(int sysno)
        {
            // sysno is an int formatted into the text, so 42 gives "delete from center_well_name
            // where SysNo=42".
            string sql = string.Format(@"delete from center_well_name where SysNo={0}", sysno);

            return DataCommand.Instance.ExecuteNonQuery(sql);

        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="info">需要插入的实体</param>
        /// <returns>返回影响行数</returns>
        public static int Insert(CenterWellName info)
        {
            // Same columns as BatchInsert except Auditor, which this method does not write.
            string sql = @"Insert into center_well_name(DataId
            ,WellCode
            ,AreaCode
            ,ChineseName
            ,EnglishName
            ,SimpleName
            ,Welllng
            ,Welllat
,Status
            ,InUserCode
            ,InDate) values(@DataId
            ,@WellCode
            ,@AreaCode
            ,@ChineseName
            ,@EnglishName
            ,@SimpleName
            ,@Welllng
            ,@Welllat
,@Status
            ,@InUserCode
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";

            // The int comes from ExecuteNonQuery, so the id selected by last_insert_rowid() is not
            // read back. ClientFineDrillDA.Insert uses ExecuteScalar for that.
            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }
        /// <summary>
        /// 条件查询数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static IEnumerable<CenterWellName> QueryData(QF_CenterWellName param)
        {
            // The where 1=1 base lets every appended condition start with "and", whether or not
            // another condition comes before it.
            StringBuilder builder = new StringBuilder(
@"select SysNo,
            DataId,
            WellCode,
            AreaCode,
            ChineseName,
            EnglishName,
            SimpleName,
            Welllng,
            Welllat,
            Status,
            Auditor,
            InUserCode,
            InDate from center_well_name where 1=1");

            // NotInWellCodeList is given a {0} placeholder, while the three filters after it name
            // @ parameters bound from param.
            builder.QueryContion("and WellCode not in ({0})", param.NotInWellCodeList);
            builder.QueryContion("and WellCode=@WellCode", param.WellCode);
            builder.QueryContion("and Status=@Status", (int?)param.Status);
            builder.QueryContion("and InUserCode=@InUserCode", param.InUserCode);

            // This clause comes after all the "and" conditions, and SQL binds and tighter than or.
            // The filter therefore becomes (1=1 and the conditions above) or (WellCode=@OrWellCode
            // and InUserCode=current user). The current user's rows for OrWellCode are returned
            // even when they fail the earlier filters.
            if (!string.IsNullOrWhiteSpace(param.OrWellCode))
            {
                // The user code is written into the text as a literal. A null code becomes an
                // empty string, and each single quote is doubled, so ab'c is written as 'ab''c'.
                builder.AppendLine(string.Format("  or (WellCode=@OrWellCode and InUserCode='{0}')", (GlobalUser.CurrentUser.UserCode ?? string.Empty).Replace("'", "''")));
            }

            string sql = builder.ToString();

            // param supplies @WellCode, @Status, @InUserCode and @OrWellCode.
            return DataCommand.Instance.Query<CenterWellName>(sql, param);
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="info">需要更新的实体</param>
        /// <returns>返回影响行数</returns>
        public static int Update(CenterWellName info)
        {
            string sql = @"UPDATE center_well_name
            set DataId=@DataId,
            WellCode=@WellCode,
            AreaCode=@AreaCode,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName,
            SimpleName=@SimpleName,
            Welllng=@Welllng,
            Welllat=@Welllat,
Status=@Status,
            InUserCode=@InUserCode,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";

            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }

        public static bool UpdateWelllatAndLng(CenterWellName info)
        {
            // Coordinates are filled only while both are still null, so stored coordinates are
            // never overwritten. A row with just one of them set is left unchanged as well.
            string sql = @"UPDATE center_well_name
            set Welllng=@Welllng,
            Welllat=@Welllat
            where SysNo=@SysNo and Welllng is null and Welllat is null";

            // True when at least one row changed. False covers both an unknown SysNo and a row
            // that already had coordinates.
            return DataCommand.Instance.ExecuteNonQuery(sql, info) > 0 ? true : false;
        }
    }
}
