/*
 * Serializable snapshot of a download: the source URL, the local file, the remote length, whether
 * breakpoint download applies, and the list of blocks with their byte positions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BRIRITOR.NetLibrary.Download.Model
{
    /// <summary>
    /// The MBlock items serialize with it, but their Owner field is marked NonSerialized and comes
    /// back null after deserialization.
    /// </summary>
    [Serializable]
    internal class MCacheConfig
    {
        /// <summary>缓存URL地址
        /// </summary>
        public string Url { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>缓存本地文件 
        /// </summary>
        public string FilePath { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>远程文件长度
        /// </summary>
        public long FileLength { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>是否支持断点下载
        /// </summary>
        public bool IsBreakpoint { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>文件分块信息集合
        /// </summary>
        public List<MBlock> Items { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }   
    }
}
