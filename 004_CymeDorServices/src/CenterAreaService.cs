using CymeDor.DataAccess;
using CymeDor.Entity;
using System.Collections.Generic;

namespace CymeDor.Services
{
    /// <summary>
    /// 区域服务
    /// </summary>
    public class CenterAreaService
    {
        /// <summary>
        /// 删除区域数据
        /// </summary>
        /// <param name="id">自增ID</param>
        /// <returns></returns>
        public bool Delete(int id)
        {

            // True only when at least one row was affected, so a missing id returns false and does
            // not throw.
            return CenterAreaDA.Delete(id) > 0;
        }

        /// <summary>
        /// 添加区域
        /// </summary>
        /// <param name="info">区域实体类</param>
        /// <returns>返回自增ID</returns>
        public int Insert(CenterArea info)
        {

            return CenterAreaDA.Insert(info);
        }

        /// <summary>
        /// 根据条件查询区域列表
        /// </summary>
        /// <param name="qfCenterArea">查询条件</param>
        /// <returns>区域</returns>
        public IEnumerable<CenterArea> QueryData(QF_CenterArea qfCenterArea)
        {
            return CenterAreaDA.QueryData(qfCenterArea);
        }


        /// <summary>
        /// 更新区域数据
        /// </summary>
        /// <remarks>需要传入自增ID</remarks>
        /// <param name="info">区域实体类</param>
        /// <returns>是否成功：true,false</returns>
        public bool Update(CenterArea info)
        {

            // Rows are matched by the auto-increment id in info; an unset or unknown id updates
            // nothing and returns false.
            return CenterAreaDA.Update(info) > 0;
        }



    }
}
