/*
 * Reads and writes client_login_config rows through DataCommand.Instance. SysNo is the key for
 * updates and deletes, and UserCode is the key for the size-type change. BitSizeType is read by
 * LoadAllData and QueryData but written only by UpdateBitSizeTypeByUserCode, because Insert,
 * Update and BatchUpdate leave it out. Both full updates reset InDate to the current local time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Entity.QFEntity;

namespace CymeDor.DataAccess
{
    public class ClientLoginConfigDA
    {
        /// <summary>
        /// Unlike the batch methods of the other data classes here, this passes the whole list to
        /// ExecuteNonQuery instead of BulkExecuteNonQuery, and returns an int rather than a bool.
        /// </summary>
        public static int BatchUpdate(List<ClientLoginConfig> infoList)
        {
            string sql = @"UPDATE client_login_config
            set UserCode=@UserCode,
            UserPsd=@UserPsd,
            UserName=@UserName,
            ClientDictSysNo=@ClientDictSysNo,
             UserStatus=@UserStatus,
            Language=@Language,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";
            return DataCommand.Instance.ExecuteNonQuery(sql, infoList);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sysno">流水号</param>
        /// <returns>返回影响行数</returns>
        public static int Delete(int sysno)
        {
            // sysno is formatted into the text, so 9 gives "delete from client_login_config where
            // SysNo=9".
            string sql = string.Format(@"delete from client_login_config where SysNo={0}", sysno);

            return DataCommand.Instance.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="info">需要插入的实体</param>
        /// <returns>返回影响行数</returns>
        public static int Insert(ClientLoginConfig info)
        {
            string sql = @"Insert into client_login_config(UserCode
            ,UserPsd
            ,UserName
            ,ClientDictSysNo
            ,UserStatus
            ,Language
            ,InDate) values(@UserCode
            ,@UserPsd
            ,@UserName
            ,@ClientDictSysNo
            ,@UserStatus
            ,@Language
            ,datetime(CURRENT_TIMESTAMP,'localtime')
            );select last_insert_rowid();";

            // Returns the int from ExecuteNonQuery; the row id selected at the end of the text is
            // not read back.
            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }
        public static IEnumerable<ClientLoginConfig> LoadAllData()
        {
            string sql = @"select SysNo,
            UserCode,
            UserPsd,
            UserName,
            ClientDictSysNo,
            UserStatus,
            Language,BitSizeType,
            InDate from client_login_config";
            return DataCommand.Instance.Query<ClientLoginConfig>(sql);

        }
        /// <summary>
        /// 条件查询数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static IEnumerable<ClientLoginConfig> QueryData(QF_ClientLoginConfig param)
        {
            System.Text.StringBuilder builder = new StringBuilder(
@"select SysNo,
            UserCode,
            UserPsd,
            UserName,
            ClientDictSysNo,
            UserStatus,BitSizeType,
            Language,
            InDate from client_login_config where 1=1");

            // UserStatus and UserCode are the only filters, each added after the 1=1 base, with
            // values bound from param.
            builder.QueryContion(" and UserStatus=@UserStatus", (int?)param.UserStatus);
            builder.QueryContion(" and UserCode=@UserCode", param.UserCode);

            string sql = builder.ToString();

            return DataCommand.Instance.Query<ClientLoginConfig, QF_ClientLoginConfig>(sql, param);
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="info">需要更新的实体</param>
        /// <returns>返回影响行数</returns>
        public static int Update(ClientLoginConfig info)
        {
            string sql = @"UPDATE client_login_config
            set UserCode=@UserCode,
            UserPsd=@UserPsd,
            UserName=@UserName,
            ClientDictSysNo=@ClientDictSysNo,
             UserStatus=@UserStatus,
            Language=@Language,
            InDate=datetime(CURRENT_TIMESTAMP,'localtime')
            where SysNo=@SysNo";
            return DataCommand.Instance.ExecuteNonQuery(sql, info);
        }

        public static int UpdateBitSizeTypeByUserCode(string userCode, EBitSizeType sizeType)
        {
            // The enum's int value is written into the text twice, so a value of 2 gives "set
            // BitSizeType=2 where UserCode=@UserCode and BitSizeType <> 2". Rows already at that
            // value are skipped. Rows whose BitSizeType is null are skipped as well, since null <>
            // 2 is not true.
            string sql = string.Format(@"UPDATE client_login_config
            set BitSizeType={0}
            where UserCode=@UserCode and BitSizeType <> {1}", (int)sizeType, (int)sizeType);
            // Only UserCode is bound as a parameter, taken from an anonymous object.
            return DataCommand.Instance.ExecuteNonQuery(sql, new { UserCode = userCode });
        }
    }
}
