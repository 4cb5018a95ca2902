namespace BRIRITOR.NetLibrary.Http {
  /// <summary>
  /// Http 发送消息.
  /// </summary>
  public class MHttpMessage : IBizMessage, IBizCondition {
    /// <summary>
    /// 构造函数.
    /// </summary>
    public MHttpMessage()
      : base() {
      // The whole body is sent by default. StartIndex and EndIndex apply only once this is false.
      this.IsWholeBody = true;
    }

        /// <summary>
        /// 获取或设定报文数据.
        /// </summary>
        public byte[] Body { get; set; }

    /// <summary>
    /// 获取或设定标记对象.
    /// </summary>
    public object Tag { get; set; }

    /// <summary>
    /// 获取或设定是否为整体消息体.
    /// </summary>
    public bool IsWholeBody { get; set; }

    /// <summary>
    /// 获取或设定开始读取消息体的索引位置(IsWholeBody为false时有效).
    /// </summary>
    public int StartIndex { get; set; }

    /// <summary>
    /// 获取或设定结束读取消息体的索引位置(IsWholeBody为false时有效).
    /// </summary>
    public int EndIndex { get; set; }

    /// <summary>
    /// 取得通讯配置信息.
    /// </summary>
    /// <returns>通讯配置信息.</returns>
    public string GetCommConfig() {
      System.Text.StringBuilder b = new System.Text.StringBuilder();
      // Entries have no separator, e.g. "IsWholeBody:TrueStartIndex:0EndIndex:0".
      b.AppendFormat("IsWholeBody:{0}", this.IsWholeBody);
      b.AppendFormat("StartIndex:{0}", this.StartIndex);
      b.AppendFormat("EndIndex:{0}", this.EndIndex);
      return b.ToString();
    }
  }
}
