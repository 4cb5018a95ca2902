/*
 * Base for models that lazily attach one ModelManage to the model itself; the boolean constructor
 * can mark it with SetAdd during construction.
 */
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.Log.Model
{
    public abstract class ModelAbstract : IModelOperate
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ModelAbstract()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isSetAdd">默认为true，如果不需要表示已经存在避免遍历表的所有字段</param>
        public ModelAbstract(bool isSetAdd)
        {
            // When true, reading ModelInstance here creates the manager during construction and
            // then calls SetAdd on it; when false, the manager waits for first access.
            if (isSetAdd)
                ModelInstance.SetAdd();
        }

        /// <summary>
        /// Stays null until the first ModelInstance read.
        /// </summary>
        private ModelManage m_ModelInstance = null;

        /// <summary>
        /// 用户本属性，更改等操作即进行即时统计
        /// 主要用于遍历减少 属性的数量，提高调查
        /// 属性的值是否发生改变,主要针对新增数据使用
        /// </summary>
        public ModelManage ModelInstance
        {
            get
            {
                if (m_ModelInstance == null)
                {
                    m_ModelInstance = new ModelManage();
                    // Binds the new manager to this model before it is cached and returned.
                    m_ModelInstance.SetObject(this);
                }
                return m_ModelInstance;
            }
        }

    }
}
