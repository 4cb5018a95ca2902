namespace BRIRITOR.Common.DBUtility.RJEntity.Model
{
    /// <summary>
    /// 一条要执行的SQL脚本及其参数。
    /// </summary>
    public class MUpdateInfo
    {
        public string TableName { get; set; }
        /// <summary>
        /// 操作类型。
        /// </summary>
        public RecordStates OperateType { get; set; }
        /// <summary>
        /// 所对应的模型对象。
        /// </summary>
        public IModelOperate BizData { get; set; }
        /// <summary>
        /// 是否自动写入最后修改时间。
        /// </summary>
        public bool AutoLastedTime { get; set; }
        public string SqlText { get; set; }
        public object[] Params { get; set; }
    }
}
