using System.Xml;
namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 读取xml事件
    /// </summary>
    /// <param name="myParentNode"></param>
    internal delegate void ReadXmlEventHandle(XmlNode myParentNode);
    /// <summary>
    ///输出Xml 事件
    /// </summary>
    /// <param name="myWriter"></param>
    internal delegate void WriteReportEventHandle(XmlTextWriter myWriter);
}
