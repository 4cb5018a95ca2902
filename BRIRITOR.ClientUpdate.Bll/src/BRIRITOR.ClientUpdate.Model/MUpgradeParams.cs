/*
 * Maps one row of CMPT_UPGRADE_PARAMS. ParamsId is the assigned primary key, and ParamsValue holds
 * its value as text. Two timestamps go with them. These are non-nullable DateTime values, so they
 * stay DateTime.MinValue until set.
 */
using System;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 升级参数(业务数据库中的一行:脚本版本、代码版本、锁定时间等)
    /// </summary>
    [DBTable("CMPT_UPGRADE_PARAMS")]
    public class MUpgradeParams : IModelOperate
    {
        /// <summary>
        /// 参数名
        /// </summary>
        [DBField("PARAMS_ID", DBFieldUsages.PrimaryKey_Assign)]
        public string ParamsId { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        [DBField("PARAMS_VALUE")]
        public string ParamsValue { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [DBField("MODIFY_TIME")]
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 锁定时间
        /// </summary>
        [DBField("LOCK_TIME")]
        public DateTime LockTime { get; set; }

        /// <summary>
        /// Backing field for ModelInstance; it stays null until the property is first read.
        /// </summary>
        private ModelManage m_ModelInstance;

        /// <summary>
        /// 数据实例
        /// </summary>
        public ModelManage ModelInstance
        {
            get
            {
                // Lazy creation: the first read builds a ModelManage and binds it to this row with
                // SetObject(this), and every later read returns that same instance.
                if (m_ModelInstance == null)
                {
                    m_ModelInstance = new ModelManage();
                    m_ModelInstance.SetObject(this);
                }
                return m_ModelInstance;
            }
        }
    }
}
