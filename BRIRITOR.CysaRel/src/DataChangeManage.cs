/*
 * Keeps one EntityExecute reference for data-change logging, exposed through the BizEntityHelper
 * property; the class is internal, so only code in this assembly can create it and assign the
 * helper.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.Model;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 数据更新的日志接口
    /// </summary>
    internal class DataChangeManage
    {
        /// <summary>
        /// Stays null until the BizEntityHelper setter runs; nothing else in this class assigns it.
        /// </summary>
        private EntityExecute m_BizEntityHelper;

        /// <summary>
        /// 实体操作对象
        /// </summary>
        public EntityExecute BizEntityHelper
        {
            get
            {
                return this.m_BizEntityHelper;
            }
            // Stores the value with no null check, so assigning null is accepted and simply clears
            // the helper.
            set
            {
                this.m_BizEntityHelper = value;
            }
        }

        #region 公共函数

        /// <summary>
        /// 记录更新信息
        /// </summary>
        /// <param name="model"></param>
        public void UpdateModifyRecord(MUpdateInfo model)
        {
         
        }

        /// <summary>
        /// 写入删除记录
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="delPrimaryId"></param>
        public void WriteDeleteRecord(string tableName, string delPrimaryId)
        {
          
        }

        /// <summary>
        /// 写入修改记录
        /// </summary>
        /// <param name="tableName">数据来自表名</param>
        public void WriteModifyTable(string tableName)
        {
        
        }

        #endregion
    }
}
