namespace BRIRITOR.CysaRel.Forms.BaseData
{
    /// <summary>
    /// 编码种类
    /// </summary>
    internal enum CodeSorts 
    {
        /// <summary>
        /// 基础编码
        /// </summary>
        BaseCode = 0,
        /// <summary>
        /// 维护编码
        /// </summary>
        Maintain = 1
    }
}
