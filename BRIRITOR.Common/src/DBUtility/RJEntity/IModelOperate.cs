namespace BRIRITOR.Common.DBUtility.RJEntity
{
    /// <summary>
    /// 可由实体访问器读写的模型。
    /// </summary>
    public interface IModelOperate
    {
        /// <summary>
        /// 模型的状态管理器。
        /// </summary>
        ModelManage ModelInstance { get; }
    }
}
