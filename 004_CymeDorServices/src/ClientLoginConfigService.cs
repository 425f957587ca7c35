using CymeDor.DataAccess;
using CymeDor.Entity;
using CymeDor.Entity.QFEntity;
using System.Collections.Generic;
using System.Linq;

namespace CymeDor.Services
{
    /// <summary>
    /// 客户端登录配置服务
    /// </summary>
    public class ClientLoginConfigService
    {
        /// <summary>
        /// 根据条件查询登录配置
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <returns>登录配置</returns>
        public IEnumerable<ClientLoginConfig> QueryData(QF_ClientLoginConfig param)
        {
            return ClientLoginConfigDA.QueryData(param);
        }

        /// <summary>
        /// 更新登录配置
        /// </summary>
        /// <remarks>需要传入自增ID</remarks>
        /// <param name="info">登录配置</param>
        /// <returns>是否成功：true,false</returns>
        public bool Update(ClientLoginConfig info)
        {
            return ClientLoginConfigDA.Update(info) > 0;
        }

        /// <summary>
        /// 保存登录用户：用户编码不存在时新增，否则更新该用户编码的配置
        /// </summary>
        /// <remarks>保存的用户成为在线用户，其他在线用户改为离线，启动时按在线状态加载当前用户</remarks>
        /// <param name="info">登录配置</param>
        /// <returns>是否成功：true,false</returns>
        public bool CreateUpdate(ClientLoginConfig info)
        {
            var others = ClientLoginConfigDA.QueryData(new QF_ClientLoginConfig { UserStatus = EUserStatus.OnLine })
                .Where(r => r.UserCode != info.UserCode).ToList();
            others.ForEach(r => r.UserStatus = EUserStatus.OffLine);
            ClientLoginConfigDA.BatchUpdate(others);

            info.UserStatus = EUserStatus.OnLine;
            // The row is found by user code, not by info.SysNo: the settings screen keeps the
            // SysNo of the user it loaded even when the code has been changed to another user.
            var saved = ClientLoginConfigDA.QueryData(new QF_ClientLoginConfig { UserCode = info.UserCode }).FirstOrDefault();
            if (saved == null)
            {
                return ClientLoginConfigDA.Insert(info) > 0;
            }
            info.SysNo = saved.SysNo;
            return ClientLoginConfigDA.Update(info) > 0;
        }
    }
}
