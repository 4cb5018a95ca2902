/*
 * Base class for entity models. Each instance lazily creates one ModelManage bound to itself, and
 * the bool constructor can mark the new object with SetAdd.
 */
namespace BRIRITOR.DataBaseTool.Model
{
    using BRIRITOR.Common.DBUtility.RJEntity;
    using BRIRITOR.DataBaseTool;
    using System.Runtime.CompilerServices;

    internal abstract class MObjectAbstract : IModelOperate
    {
        private ModelManage m_ModelInstance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MObjectAbstract()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MObjectAbstract(bool isSetAdd)
        {
            if (isSetAdd)
            {
                this.ModelInstance.SetAdd();
            }
        }

        public ModelManage ModelInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The manager is created on first access and bound with SetObject before it is
                // returned, so every later access gets the same manager.
                if (this.m_ModelInstance == null)
                {
                    this.m_ModelInstance = new ModelManage();
                    this.m_ModelInstance.SetObject(this);
                }
                return this.m_ModelInstance;
            }
        }
    }
}
