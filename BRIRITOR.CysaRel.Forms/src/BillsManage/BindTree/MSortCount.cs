namespace BRIRITOR.CysaRel.Forms.BillsManage.BindTree
{
    /// <summary>
    /// 用于保存的计数
    /// </summary>
    public sealed class MSortCount
    {
        /// <summary>
        /// 状态的值
        /// </summary>
        /// <remarks>肯定不为空的</remarks>
        public string StateValue { get; set; }

        /// <summary>
        /// 模块编号
        /// </summary>
        /// <remarks>可以为空</remarks>
        public string ModuleId { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Count { get; set; }
    }
}
