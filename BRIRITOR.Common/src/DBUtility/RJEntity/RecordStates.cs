namespace BRIRITOR.Common.DBUtility.RJEntity
{
    /// <summary>
    /// 模型记录的状态。
    /// </summary>
    public enum RecordStates
    {
        /// <summary>
        /// 未改变。
        /// </summary>
        None = 0,
        /// <summary>
        /// 新增。
        /// </summary>
        Add = 1,
        /// <summary>
        /// 修改。
        /// </summary>
        Modify = 2,
        /// <summary>
        /// 删除。
        /// </summary>
        Delete = 3,
        /// <summary>
        /// 软删除。
        /// </summary>
        softdel = 5,
        /// <summary>
        /// 同 Add。
        /// </summary>
        New = Add,
        /// <summary>
        /// 同 Add。
        /// </summary>
        Insert = Add
    }
}
