/*
 * Describes the host application at run time: its identity, its configuration source, and the
 * directories derived from the process base directory. RunDirectory starts as the AppDomain base
 * directory and can be replaced with ResetRunDirectory. InstallDirectory is the parent of
 * RunDirectory, computed on first read and cached. Callers set properties such as
 * MainClientDirectoryName and MainExeName, then call EndInit, which fixes MainClientPath and
 * ThemeDirectory and reads the client version from the executable. Changes made to the run
 * directory after EndInit reach MainClientPath only when EndInit runs again.
 */
using System;
using System.Drawing;
using BRIRITOR.CysaRel.Check;
using System.Reflection;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Common.Config;
using BRIRITOR.CysaRel.DataUtil;
using System.ServiceProcess;
using System.Security.AccessControl;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel.Properties;

namespace BRIRITOR.CysaRel.FlowManage
{
    public class MSoftwareDefine
    {
        /// <summary>
        /// 初始化框架运行信息
        /// </summary>
        public MSoftwareDefine()
        {
            // Defaults: automatic source choice by database type, the process base directory as
            // run directory, an assist directory from resources, and automatic machine code
            // creation.
            this.ConfigFrom = ConfigTypes.AutoByDBType;
            this.RunDirectory = AppDomain.CurrentDomain.BaseDirectory;
            this.m_AssistDirectroy = BRIRITOR.CysaRel.Properties.Resources.H_037;
            this.CreateMachineCode = MachineCodeSources.Auto;
            this.IsReadFromRegister = false;
        }
        /// <summary>
        /// 应用程序类型
        /// </summary>
        public string AppType { get; set; }
        /// <summary>
        /// Cache for InstallDirectory; an empty value means it is recomputed on the next read,
        /// which is how ResetRunDirectory forces a refresh.
        /// </summary>
        string m_InstallDirectory;//安装文件夹
        string m_MainClientDirectoryName;
        string m_RegisterPath;
        string m_AssistDirectroy;
        string m_PlugInDirectroy;
        string m_DBName;
        public string AppTitle { get; set; }
        /// <summary>
        /// 托盘图标
        /// </summary>
        public Icon TrayIcon { get; set; }
        /// <summary>
        /// 程序配置来源
        /// </summary>
        public ConfigTypes ConfigFrom { get; set; }
        /// <summary>
        /// 主客户端EXE
        /// </summary>
        public string MainExeName { get; set; }
        /// <summary>
        /// 软件标识
        /// </summary>
        public string SoftwareId { get; set; }
        /// <summary>
        /// 服务器端标识
        /// </summary>
        public string ServerId { get; set; }
        public string RegisterPath
        {
            get { return m_RegisterPath; }
            set { m_RegisterPath = value; }
        }
        public string AssistDirectroy
        {
            get { return m_AssistDirectroy; }
            set 
            {
                if (string.IsNullOrEmpty(m_AssistDirectroy))
                {
                    throw new CysaRelException("应用程序辅助目录为空", ExceptionType.ArgIsNull);
                }
                m_AssistDirectroy = value; 
            }
        }
        public string PlugInDirectroy
        {
            get 
            {
                // When unset, falls back to InstallDirectory and stores it, so a later change of
                // run directory does not move the plug-in directory.
                if (string.IsNullOrEmpty(m_PlugInDirectroy))
                {
                    this.m_PlugInDirectroy = this.InstallDirectory;
                }
                return m_PlugInDirectroy; 
            }
            set 
            { 
                m_PlugInDirectroy = value; 
            }
        }
        public string DBName
        {
            get
            {
                // Throws when unset or empty, so it can only be read after a caller has assigned
                // it.
                if (string.IsNullOrEmpty(m_DBName))
                {
                    throw new CysaRelException("数据库文件名为空", ExceptionType.ArgIsNull);
                }
                return m_DBName;
            }
            set 
            {
                this.m_DBName = value; 
            }
        }
        /// <summary>
        /// 机器码创建者
        /// </summary>
        public MachineCodeSources CreateMachineCode { get; set; }
        /// <summary>
        /// 客户端版本，即主客户度EXE的版本号
        /// </summary>
        public Version ClientVerion { get; private set; }
        /// <summary>
        /// 运行目录
        /// </summary>
        public string RunDirectory { get; private set; }
        /// <summary>
        /// 安装目录
        /// 即EXE文件的上一级目录
        /// </summary>
        public string InstallDirectory
        {
            get
            {
                // Example: RunDirectory "C:\App\Bin\" trims to "C:\App\Bin", the last backslash is
                // at index 6, and Substring(0, 7) gives "C:\App\".
                if (string.IsNullOrEmpty(this.m_InstallDirectory))
                {
                    string pathNew = this.RunDirectory.TrimEnd(new char[]{'\\'});
                    int lastPos = pathNew.LastIndexOf('\\');
                    // With no backslash lastPos is -1, so the result is empty, is not treated as
                    // cached, and is recomputed on every read.
                    this.m_InstallDirectory = this.RunDirectory.Substring(0, lastPos + 1);
                }
                return this.m_InstallDirectory;
            }
        }
        /// <summary>
        /// 运行目标主客户端的目录名，用于多个客户端调用框架时
        /// 如果运行目录包含此目录名，则运行目录即为主客户端目录
        /// 如果运行目录不包含，则目标主客户端目录=安装目录+客户端目录名
        /// 如果本值为空，则认为运行目录即客户端目录
        /// </summary>
        public string MainClientDirectoryName
        {
            get{ return m_MainClientDirectoryName; }
            set
            {
                // A null value throws from EndsWith. "Client" is stored as "Client\", so it can be
                // matched against the end of RunDirectory and appended to InstallDirectory.
                if(!value.EndsWith("\\"))
                {
                    this.m_MainClientDirectoryName = value + "\\";//如果是目录，则需要保持一致，带“\”，方便判断
                }
                else
                {
                    this.m_MainClientDirectoryName = value;
                }
            }
        }
        /// <summary>
        /// 运行的主客户端机器路径
        /// </summary>
        public string MainClientPath
        {
            get;
            private set;
        }
        /// <summary>
        /// 主题文件所在目录
        /// 如果没有设置，则为MainClientPath+“theme”
        /// </summary>
        public string ThemeDirectory { get; internal set; }
        /// <summary>
        /// 从系统注册表获取信息或从注册文件获取信息。True为从注册表获取，否则从注册文件获取。
        /// </summary>
        internal bool IsReadFromRegister { get; set; }
        /// <summary>
        /// 获取主客户端路径
        /// </summary>
        /// <returns></returns>
        string GetMainClientDirectory()
        {
            // Example: with the name "Client\", RunDirectory "C:\App\Client\" is returned as is,
            // while "C:\App\Bin\" gives InstallDirectory + name = "C:\App\Client\".
            if(string.IsNullOrEmpty(this.MainClientDirectoryName))
            {//没有设置主客户端目录名，则运行目录即目标主客户端目录
                return this.RunDirectory;
            }
            else
            {
                // EndsWith here is a case-sensitive, culture-sensitive comparison, so the folder
                // name must match in letter case.
                if(this.RunDirectory.EndsWith(this.MainClientDirectoryName))
                {
                    return this.RunDirectory;//运行目录即主客户端目录
                }
                else
                {
                    //非默认情况下，需要到安装目录的主客户端目录名下查找必要文件
                    return this.InstallDirectory + this.MainClientDirectoryName;
                }
            }
        }
        Version GetAssemblyVersion()
        {
            // Called by EndInit after MainClientPath is set. Assembly.LoadFile throws when the
            // executable is not at that path.
            Assembly serverAssembly = Assembly.LoadFile(this.MainClientPath + this.MainExeName);
            return serverAssembly.GetName().Version;
        }
        /// <summary>
        /// 重设程序运行目录，供非EXE程序引入框架使用
        /// </summary>
        /// <param name="myDirectory">可以为某文件的路径，或目录路径</param>
        public void ResetRunDirectory(string myDirectory)
        {
            if (string.IsNullOrEmpty(myDirectory))
            {
                throw new CysaRelException(ExceptionType.ArgIsInValid,BRIRITOR.CysaRel.Properties.Resources.H_009);
            }
            // Clearing the cache makes InstallDirectory be recomputed from the new run directory.
            // A file path is reduced to its folder, and a folder path is given a trailing
            // backslash.
            if (System.IO.File.Exists(myDirectory))
            {
                myDirectory = System.IO.Path.GetDirectoryName(myDirectory);
            }
            // A path that is not an existing file, including a file that does not exist yet, is
            // treated as a folder.
            if (!myDirectory.EndsWith("\\"))
            {
                myDirectory += "\\";
            }
            this.m_InstallDirectory = string.Empty;//清空安装目录，重新设置
            this.RunDirectory = myDirectory;
        }
        /// <summary>
        /// 基本信息加载完成
        /// 设置后续值，如根据不同的情况进行下一步信息加载
        /// </summary>
        internal void EndInit()
        {
            // MainClientPath is resolved first because both the theme default and the version
            // lookup below build paths from it.
            this.MainClientPath = GetMainClientDirectory();//根据信息取运行的主客户端目录路径        
            //主题目录
            if (string.IsNullOrEmpty(this.ThemeDirectory))
            {
                // Only filled when the caller left it empty, so an explicitly set theme directory
                // is kept.
                this.ThemeDirectory = this.MainClientPath + BRIRITOR.CysaRel.Properties.Resources.H_003;
            }
            // Loads the main executable to read its version, which throws when MainExeName does
            // not name a file in MainClientPath.
            this.ClientVerion = GetAssemblyVersion();
        }
    }
}
