using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using System.Collections.Generic;
using System.Linq;

namespace CymeDor.Services
{
    /// <summary>
    /// 客户端钻头服务
    /// </summary>
    public class ClientFineDrillService
    {
        /// <summary>
        /// 获取当前用户的有效钻头
        /// </summary>
        /// <returns>钻头，按创建时间倒序</returns>
        public IEnumerable<ClientFineDrill> GetUserFineDrills()
        {
            // The query filter carries the current user's code itself.
            return ClientFineDrillDA.QueryData(new QF_ClientFineDrill { Status = EStatus.Valid });
        }

        /// <summary>
        /// 删除钻头（状态置为删除）
        /// </summary>
        /// <param name="sysNos">自增ID列表</param>
        /// <returns>是否成功：true,false</returns>
        public bool Delete(List<int> sysNos)
        {
            return ClientFineDrillDA.Delete(sysNos) > 0;
        }

        /// <summary>
        /// 添加钻头，记为当前用户的有效数据并生成数据ID，未设审核状态的记为待提交
        /// </summary>
        /// <param name="info">钻头实体类</param>
        /// <returns>返回自增ID</returns>
        public int Insert(ClientFineDrill info)
        {
            info.DataId = Utility.GenerateGuid();
            info.InUserCode = GlobalUser.CurrentUser.UserCode;
            info.Status = (int)EStatus.Valid;
            info.AuditStatus = info.AuditStatus ?? EAuditStatus.WaitSubmit;
            return ClientFineDrillDA.Insert(info);
        }

        /// <summary>
        /// 更新钻头
        /// </summary>
        /// <remarks>需要传入自增ID</remarks>
        /// <param name="info">钻头实体类</param>
        /// <returns>是否成功：true,false</returns>
        public bool Update(ClientFineDrill info)
        {
            return ClientFineDrillDA.Update(info) > 0;
        }

        /// <summary>
        /// 根据自增ID加载钻头
        /// </summary>
        /// <param name="sysNo">自增ID</param>
        /// <returns>钻头，不存在时返回null</returns>
        public ClientFineDrill LoadFineDrillInfoBySysNo(int sysNo)
        {
            return ClientFineDrillDA.QueryData(new QF_ClientFineDrill { SysNo = sysNo }).FirstOrDefault();
        }

        /// <summary>
        /// 根据条件查询钻头
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <returns>钻头</returns>
        public IEnumerable<ClientFineDrill> QueryData(QF_ClientFineDrill param)
        {
            return ClientFineDrillDA.QueryData(param);
        }
    }
}
