namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 格式化选择的文本
    /// </summary>
    /// <param name="nodeText">值</param>
    /// <param name="nodeVlaue">节点对象</param>
    public delegate string ForamtSelectedTextEventHandler(string nodeText, object nodeVlaue);
}
