namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 传输协议
    /// </summary>
    internal enum TransferModes
    {
        /// <summary>
        /// HTTP方式
        /// </summary>
        Http = 1,
        /// <summary>
        /// FTP方式
        /// </summary>
        Ftp = 2 
    }
}
