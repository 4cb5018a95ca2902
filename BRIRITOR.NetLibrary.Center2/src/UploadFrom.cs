using BRIRITOR.NetLibrary.Center2.FileTransfer.Upload;
using BRIRITOR.NetLibrary.Center2.Model.File;

namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 读取文件信息代理
    /// </summary>
    /// <returns></returns>
    internal delegate MFileInfo ReadFileEventHandle();
    /// <summary>
    /// 读取块代理
    /// </summary>
    /// <returns></returns>
    internal delegate MExecBlock ReadBlockEventHandle();
}
