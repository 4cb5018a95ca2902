using System.Data;

namespace BRIRITOR.Common
{
    /// <summary>
    /// 数据读取器处理委托：处理当前行，置 isContinue 为 true 时读取下一行。
    /// </summary>
    public delegate void ReadDataReaderEventHandle(IDataReader reader, ref bool isContinue);
}
