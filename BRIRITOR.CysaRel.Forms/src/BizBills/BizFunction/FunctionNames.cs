namespace BRIRITOR.CysaRel.Forms.BizBills.BizFunction
{
    /// <summary>
    /// 基本操作名称
    /// </summary>
    public enum FunctionNames
    {
        /// <summary>
        /// 保存
        /// </summary>
        Save = 0
    }
}
