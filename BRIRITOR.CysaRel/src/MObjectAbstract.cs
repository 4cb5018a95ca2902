/*
 * Base class for entity models implementing IModelOperate. Each instance creates on demand a
 * ModelManage bound to itself and carries a RecordState that starts at None. The bool constructor
 * lets a new object be marked as an add through that manager.
 */
using BRIRITOR.Common;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.Common.DBUtility.RJEntity;
namespace BRIRITOR.CysaRel
{
    public class MObjectAbstract : BRIRITOR.Common.DBUtility.RJEntity.IModelOperate
    {
        #region 构造函数
        public MObjectAbstract()
        {
            
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isSetAdd"></param>
        public MObjectAbstract(bool isSetAdd)
        {
            // Passing true reads ModelInstance, which creates the manager and then calls SetAdd on
            // it; passing false leaves the manager uncreated until first use.
            if (isSetAdd)
            {
                ModelInstance.SetAdd();
            }
        }
        #endregion

        #region 非Sqlite数据库管理
        /// <summary>
        /// 数据实例
        /// </summary>
        ModelManage m_ModelInstance;

        /// <summary>
        ///执行对象
        /// </summary>
        public ModelManage ModelInstance
        {
            get
            {
                // Created on first access and bound to this object with SetObject, and the same
                // manager is returned on each later access.
                if (m_ModelInstance == null)
                {
                    m_ModelInstance = new ModelManage();
                    m_ModelInstance.SetObject(this);
                }
                return m_ModelInstance;
            }
        }
        #endregion

        #region 记录状态
        /// <summary>
        /// Starts at None; nothing in this class changes it except the public setter.
        /// </summary>
        BRIRITOR.Common.DBUtility.RJEntity.RecordStates m_RecordState = BRIRITOR.Common.DBUtility.RJEntity.RecordStates.None;
        /// <summary>
        /// 当前对象状态
        /// </summary>
        public BRIRITOR.Common.DBUtility.RJEntity.RecordStates RecordState
        {
            get
            {
                return m_RecordState;
            }
            set
            {
                m_RecordState = value;
            }
        }

        #endregion
    }

}
