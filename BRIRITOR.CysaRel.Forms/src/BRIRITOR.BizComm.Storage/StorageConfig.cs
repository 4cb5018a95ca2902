/*
 * Holds process-wide file-storage settings: a root directory, plus delegates the host supplies to
 * save and read named parameters. The temp and lost directories are not stored. Each read combines
 * RootDirectory with the value ReadStorageParam returns, so ReadStorageParam must be assigned
 * before those properties or any Init method is used. Local setups create all three folders, while
 * the remote setup only takes the root from the stored parameter.
 */
using System;
using System.IO;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.BizComm.Storage
{
    /// <summary>
    /// 文件存储的参数名
    /// </summary>
    public enum ParamNames
    {
        RootDirectory,
        TempDirectory,
        LostDirectory
    }

    /// <summary>
    /// 文件存储的设置：存储根目录（本机目录或共享目录），其下的临时目录和丢失文件目录
    /// </summary>
    public static class StorageConfig
    {
        public static string DbConnect { get; set; }

        public static DatabaseTypes DatabaseType { get; set; }

        public static Action<ParamNames, string> SaveStorageParam { get; set; }

        public static Func<ParamNames, string> ReadStorageParam { get; set; }

        public static string RootDirectory { get; private set; }

        public static string TempDirectory
        {
            // If the stored value is a rooted path, Path.Combine returns it unchanged instead of a
            // subfolder of the root.
            get { return Path.Combine(RootDirectory, ReadStorageParam(ParamNames.TempDirectory)); }
        }

        public static string LostDirectory
        {
            get { return Path.Combine(RootDirectory, ReadStorageParam(ParamNames.LostDirectory)); }
        }

        /// <summary>
        /// 本机作客户端，文件存放在本机的根目录下
        /// </summary>
        public static void InitClientOfLocal(string rootDirectory)
        {
            // Client and server setups on the same machine do the same work.
            InitServerOfLocal(rootDirectory);
        }

        /// <summary>
        /// 本机作服务器，根目录（及其临时、丢失目录）不存在时建立
        /// </summary>
        public static void InitServerOfLocal(string rootDirectory)
        {
            // Must come first, since TempDirectory and LostDirectory are derived from
            // RootDirectory.
            RootDirectory = rootDirectory;
            Directory.CreateDirectory(RootDirectory);
            Directory.CreateDirectory(TempDirectory);
            Directory.CreateDirectory(LostDirectory);
        }

        /// <summary>
        /// 远程客户端，使用服务器设定的共享根目录
        /// </summary>
        public static void InitClientOfRemote()
        {
            // Creates no folders; the stored root is used as it is.
            RootDirectory = ReadStorageParam(ParamNames.RootDirectory);
        }
    }
}
