/*
 * Reads and writes client_dict rows through DataCommand.Instance, one SQL text per method, with
 * the entity or query object as the source of the @ parameters. Updates and deletes are keyed by
 * SysNo. Only the inserts set InDate, so later updates leave it as first written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CymeDor.Common;
using CymeDor.Entity;

namespace CymeDor.DataAccess
{
    /// <summary>
    /// 本地化服务器端，访问ClientDict数据库，实现增删改查
    /// </summary>
    public class ClientDictDA
    {
        /// <summary>
        /// 批量插入：从中心服务器下载数据
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool BatchInsert(List<ClientDict> items)
        {
            // SysNo is not in the column list, so no item supplies it. Unlike Insert, no select
            // last_insert_rowid() follows the statement.
            string sql = @"Insert into client_dict(DictType
            ,DictCode
            ,DictValue
            ,ChineseName
            ,EnglishName
            ,InDate) values(@DictType
            ,@DictCode
            ,@DictValue
            ,@ChineseName
            ,@EnglishName
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            )";
            return DataCommand.Instance.BulkExecuteNonQuery<ClientDict>(sql, items);
        }

        /// <summary>
        /// 批量更新：本地服务器声明
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool BatchUpdate(List<ClientDict> items)
        {

            // DictType and InDate are not in the set list, so a batch update keeps each entry
            // under its current dictionary type. Update, by contrast, does rewrite DictType.
            string sql = @"UPDATE client_dict
            set DictCode=@DictCode,
            DictValue=@DictValue,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName
            where SysNo=@SysNo";

            return DataCommand.Instance.BulkExecuteNonQuery<ClientDict>(sql, items);

        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sysno">流水号</param>
        /// <returns>返回影响行数</returns>
        public static int Delete(int sysno)
        {
            // sysno is formatted straight into the text, so 5 gives "delete from client_dict where
            // SysNo=5".
            string sql = string.Format(@"delete from client_dict where SysNo={0}", sysno);

            return DataCommand.Instance.ExecuteNonQuery(sql);
            
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="info">需要插入的实体</param>
        /// <returns>返回影响行数</returns>
        public static int Insert(ClientDict info)
        {
            string sql = @"Insert into client_dict(DictType
            ,DictCode
            ,DictValue
            ,ChineseName
            ,EnglishName
            ,InDate) values(@DictType
            ,@DictCode
            ,@DictValue
            ,@ChineseName
            ,@EnglishName
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";

            // Returns the int from ExecuteNonQuery; the row id selected at the end of the text is
            // not read here.
            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }

        public static IEnumerable<ClientDict> LoadAllData()
        {
            // There is no where or order by clause, so every row comes back in no set order.
            string sql = @"select SysNo,
            DictType,
            DictCode,
            DictValue,
            ChineseName,
            EnglishName,
            InDate from client_dict";
            return DataCommand.Instance.Query<ClientDict>(sql);

        }
        /// <summary>
        /// 条件查询数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static IEnumerable<ClientDict> QueryData(QF_ClientDict param)
        {
            StringBuilder builder = new StringBuilder(
@"select SysNo,
            DictType,
            DictCode,
            DictValue,
            ChineseName,
            EnglishName,
            InDate from client_dict where 1=1");

            // DictType is the only filter. The 1=1 base lets it start with "and", and @DictType is
            // bound from param.
            builder.QueryContion("and DictType=@DictType", (int?)param.DictType);

            string sql = builder.ToString();

            return DataCommand.Instance.Query<ClientDict, QF_ClientDict>(sql, param);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="info">需要更新的实体</param>
        /// <returns>返回影响行数</returns>
        public static int Update(ClientDict info)
        {
            // Same key as BatchUpdate, but this also rewrites DictType. InDate stays as inserted.
            string sql = @"UPDATE client_dict
            set DictType=@DictType,
            DictCode=@DictCode,
            DictValue=@DictValue,
            ChineseName=@ChineseName,
            EnglishName=@EnglishName
            where SysNo=@SysNo";

            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }
    }
}
