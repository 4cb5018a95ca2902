namespace BRIRITOR.CysaRel.Forms.BizBills
{
    /// <summary>
    /// 单据窗体数据状态
    /// </summary>
    public enum DataStates
    {
        /// <summary>
        ///在初始化时，需要把现在的状态转换该状态
        /// </summary>
        Init,
        /// <summary>
        /// 在结束初始化是，需要把现在的状态转换该状态
        /// </summary>
        EndInit,
        /// <summary>
        /// 在单据处理时，需要把现在的状态转换该状态
        /// </summary>
        Normal,  
        /// <summary>
        /// 数据已修改状态
        /// </summary>
        Modify
    }

    /// <summary>
    /// 单据窗体启动动作类型
    /// </summary>
    public enum BillsInitTypes
    {
        /// <summary>
        /// 没有操作
        /// </summary>
        None,
        /// <summary>
        /// 新建一张单据
        /// </summary>
        New,
        /// <summary>
        /// 复制一张单据
        /// </summary>
        Copy,
        /// <summary>
        /// 打开一张单据
        /// </summary>
        Open
    }

    /// <summary>
    /// 单据编码生成方式
    /// </summary>
    public enum CodeCreateTypes
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 手工
        /// </summary>
        Manual = 1,
        /// <summary>
        /// 自动
        /// </summary>
        Auto = 2,
        /// <summary>
        /// 半自动
        /// </summary>
        SemiAuto = 3
    }

    /// <summary>
    /// 当前操作指向
    /// </summary>
    internal enum BillsOperations
    {
        /// <summary>
        /// 没有操作
        /// </summary>
        None = 0,
        /// <summary>
        /// 异常操作
        /// </summary>
        Error = 1,
        /// <summary>
        /// 执行保存操作
        /// </summary>
        Create = 2,
        /// <summary>
        /// 执行复制操作
        /// </summary>
        Copy = 3,
        /// <summary>
        /// 执行打印操作
        /// </summary>
        Preview = 4,
        /// <summary>
        /// 执行送审操作
        /// </summary>
        Send = 5
    }
}
