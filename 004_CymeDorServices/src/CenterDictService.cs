using CymeDor.DataAccess;
using CymeDor.Entity;
using System.Collections.Generic;

namespace CymeDor.Services
{
    /// <summary>
    /// 字典表服务
    /// </summary>
    public class CenterDictService
    {
        /// <summary>
        /// 删除字典表数据
        /// </summary>
        /// <param name="id">自增ID</param>
        /// <returns></returns>
        public bool Delete(int id)
        {

            // True only when at least one row was affected, so a missing id returns false. Cached
            // dictionary lists are not refreshed here.
            return CenterDictDA.Delete(id) > 0;
        }

        /// <summary>
        /// 添加字典表
        /// </summary>
        /// <param name="info">字典表实体类</param>
        /// <returns>返回自增ID</returns>
        public int Insert(CenterDict info)
        {

            return CenterDictDA.Insert(info);
        }

        /// <summary>
        /// 根据条件查询字典表列表
        /// </summary>
        /// <param name="qfCenterDict">查询条件</param>
        /// <returns>字典表</returns>
        public IEnumerable<CenterDict> QueryData(QF_CenterDict qfCenterDict)
        {
            return CenterDictDA.QueryData(qfCenterDict);
        }


        /// <summary>
        /// 更新字典表数据
        /// </summary>
        /// <remarks>需要传入自增ID</remarks>
        /// <param name="info">字典表实体类</param>
        /// <returns>是否成功：true,false</returns>
        public bool Update(CenterDict info)
        {

            // Rows are matched by the auto-increment id; an unknown id returns false. Cached
            // copies of the type stay as they were until reloaded.
            return CenterDictDA.Update(info) > 0;
        }



    }
}
