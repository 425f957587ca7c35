using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using System.Collections.Generic;
using System.Linq;

namespace CymeDor.Services
{
    /// <summary>
    /// 客户端井名服务
    /// </summary>
    public class ClientWellNameService
    {
        /// <summary>
        /// 获取当前用户的有效井名
        /// </summary>
        /// <returns>井名，按创建时间倒序</returns>
        public IEnumerable<ClientWellName> GetUserWellList()
        {
            // The query filter carries the current user's code itself.
            return ClientWellNameDA.QueryData(new QF_ClientWellName { Status = EStatus.Valid });
        }

        /// <summary>
        /// 删除井名（状态置为删除）
        /// </summary>
        /// <param name="sysNos">自增ID列表</param>
        /// <returns>是否成功：true,false</returns>
        public bool Delete(List<int> sysNos)
        {
            return ClientWellNameDA.Delete(sysNos) > 0;
        }

        /// <summary>
        /// 添加井名，记为当前用户的有效数据并生成数据ID，未设审核状态的记为待提交
        /// </summary>
        /// <param name="info">井名实体类</param>
        /// <returns>返回自增ID</returns>
        public int Insert(ClientWellName info)
        {
            info.DataId = Utility.GenerateGuid();
            info.InUserCode = GlobalUser.CurrentUser.UserCode;
            info.Status = (int)EStatus.Valid;
            info.AuditStatus = info.AuditStatus ?? EAuditStatus.WaitSubmit;
            return ClientWellNameDA.Insert(info);
        }

        /// <summary>
        /// 更新井名
        /// </summary>
        /// <remarks>需要传入自增ID</remarks>
        /// <param name="info">井名实体类</param>
        /// <returns>返回影响行数</returns>
        public int Update(ClientWellName info)
        {
            return ClientWellNameDA.Update(info);
        }

        /// <summary>
        /// 根据自增ID加载井名
        /// </summary>
        /// <param name="sysNo">自增ID</param>
        /// <returns>井名，不存在时返回null</returns>
        public ClientWellName LoadDataBySysNo(int sysNo)
        {
            return ClientWellNameDA.QueryData(new QF_ClientWellName { SysNo = sysNo }).FirstOrDefault();
        }

        /// <summary>
        /// 根据条件查询井名
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <returns>井名</returns>
        public IEnumerable<ClientWellName> QueryData(QF_ClientWellName param)
        {
            return ClientWellNameDA.QueryData(param);
        }
    }
}
