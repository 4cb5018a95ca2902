/*
 * Turns an import package into an MUpgradeInfo, logging each step through the BUpgradeLogManage
 * passed in and unpacking with a SharpZip compressor. ReadUpgradeInfo checks AppConfig and then
 * branches on IsCodePackage. Code packages are extracted, their Updater.exe.config is parsed, and
 * the table definitions are merged with those in UpdateMapping.xml. Assembly packages yield an
 * MAssembleInfo for the main client and for each registered tool, kept only when the packaged
 * version is newer than the installed one. Both branches extract into the shared
 * BConfigInfo.PackageTempDir. In the enterprise edition on the main client, the decompressed
 * assembly descriptions are also saved under the app's temp folders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;

using BRIRITOR.Common.Compress;
using BRIRITOR.Common.IO;

using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log.ClientProvideLib;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Bll.CodeUpdate;
using BRIRITOR.ClientUpdate.Bll.BizComm;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// 升级包加载管理
    /// </summary>
    class BImportManage
    {
    

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logManager">日志管理句柄</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public BImportManage(BUpgradeLogManage logManager)
        {
            // Both fields are set once here and used by every read step that follows; each step
            // logs through m_LogManager.
            this.m_LogManager = logManager;
            // The compressor is fixed to SharpZip; the outer package, and the inner assembly files
            // decompressed later, both go through it.
            this.m_Compressor = BRIRITOR.Common.Compress.CompressorFactory.GetCompressor(CompressorType.SharpZip);
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 读取升级信息:区分代码型与程序集升级
        /// </summary>
        /// <param name="myPackage">升级包</param>
        /// <returns>返回升级包更新信息</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public MUpgradeInfo ReadUpgradeInfo(MImportPackage myPackage)
        {
            //输入进度日志及输出升级基本信息
            m_LogManager.AddProccessLogContent(Properties.Resources.H_011, LogStates.Info);
            // The package name is logged before any check, so it appears even when reading stops
            // right after.
            m_LogManager.AddProccessLogContent(string.Format(Properties.Resources.H_485, myPackage.PackageName), LogStates.Info);
            // Without AppConfig, the shared temp folder is deleted and null is returned; the
            // progress step below is not recorded on this path.
            if (myPackage.AppConfig == null)
            {
                m_LogManager.AddProccessLogContent(Properties.Resources.H_486, LogStates.Info);
                //清除中间文件
                BConfigInfo.DeleteDirectory(BConfigInfo.PackageTempDir);
                return null;
            }

            //区分代码型与程序集升级
            MUpgradeInfo upgradeInfo = null;
            // Either branch may return null, for example when the manifest is missing; the caller
            // gets that null as is.
            if (myPackage.IsCodePackage) upgradeInfo = ReadUpgradeInfoOfCode(myPackage);
            else upgradeInfo = ReadUpgradeInfoOfAssembly(myPackage);

            //输出进度日志及读升级包进度20%
            m_LogManager.AddProgressValue(20f);
            // The progress step of 20 is recorded whenever AppConfig is present, even if the
            // branch returned null.
            return upgradeInfo;
        }

        #endregion

        #region 程序集升级方式:读取制品

        /// <summary>
        /// 读取代码型与升级包的升级内容
        /// </summary>
        /// <param name="myPackage">升级包结构</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        private MUpgradeInfo ReadUpgradeInfoOfCode(MImportPackage myPackage)
        {
            //解压Code.bin文件
            m_LogManager.AddProccessLogContent(Properties.Resources.H_476, LogStates.Info);
            // Extracts the package into PackageTempDir; the code path then expects
            // Updater.exe.config and UpdateMapping.xml directly in that folder.
            m_Compressor.FolderDeCompress(myPackage.PackagePath, BConfigInfo.PackageTempDir, "Updater.exe");

            //判断并检查升级信息
            m_LogManager.AddProccessLogContent(Properties.Resources.H_477, LogStates.Info);
            string updateMainfest = BConfigInfo.PackageTempDir + "\\Updater.exe.config";
            // A missing manifest is logged and ends the read with null.
            if (!File.Exists(updateMainfest))
            {
                m_LogManager.AddProccessLogContent(Properties.Resources.H_474, LogStates.Info);
                return null;
            }

            //读取表定义
            BCodeMappingManage codeManager = new BCodeMappingManage();
            string tableFile = BConfigInfo.PackageTempDir + "\\UpdateMapping.xml";
            // These are the table definitions shipped in the package; they are merged into the
            // manifest's tables below.
            List<MCodeTable> accTableBag =  codeManager.ReadTableConfigList(tableFile);

            //解析XML配置文件
            BReportManage reportManager = new BReportManage();
            string codeMainfestStr = File.ReadAllText(updateMainfest);
            // The manifest's full text is parsed into the result, and the package's AppConfig is
            // attached so later steps know which app it belongs to.
            MUpgradeInfo resultModel = reportManager.GetUpgradeInfo(codeMainfestStr);
            resultModel.AppConfig = myPackage.AppConfig;

            //对表定义处理一致性，如果升级包中没有数据，则将系统中的数据带过来，以保证正常下载升级
            MCodeTableCollection tableBag = resultModel.CodeInfo;
            // tableBag is passed by ref, so the sync may replace the collection; assigning
            // CodeInfo afterward picks up that replacement.
            codeManager.SnycCodeTableCollection(ref tableBag, accTableBag);
            resultModel.CodeInfo = tableBag;

            return resultModel;
        }

        #endregion

        #region 程序集升级方式:读取完整包

        /// <summary>
        /// 读取程序集及工具的升级内容
        /// </summary>
        /// <param name="myPackage">升级包结构</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        private MUpgradeInfo ReadUpgradeInfoOfAssembly(MImportPackage myPackage)
        {
            //解压Client.bin文件
            m_LogManager.AddProccessLogContent(Properties.Resources.H_487, LogStates.Info);
            // Extracts the whole package, with assembly and tool files, into PackageTempDir.
            m_Compressor.FolderDeCompress(myPackage.PackagePath, BConfigInfo.PackageTempDir, "Assembly.bin");

            //校验本地版本
            m_LogManager.AddProccessLogContent(Properties.Resources.H_488, LogStates.Info);
            MUpgradeInfo upgradeModel = new MUpgradeInfo();
            upgradeModel.AppConfig = myPackage.AppConfig;

            //程序主程序集
            upgradeModel.ResultCode = "0";
            // Identity and title come from the package's AppConfig; RequestEdition is always Debug
            // for an imported package.
            upgradeModel.SoftwareId = myPackage.AppConfig.BizSoftware.SoftwareId;
            upgradeModel.SoftwareName = myPackage.AppConfig.AppTitle;
            upgradeModel.RequestEdition = EditionTypes.Debug;
            // Official is null when the assembly file is missing or not newer; Tools is null when
            // there is no tools folder or no registered tools.
            upgradeModel.Official = ReadClientAssembly(myPackage);

            //注册功能模块
            upgradeModel.Tools = ReadToolAssembly(myPackage);
            return upgradeModel;
        }

        /// <summary>
        /// 读取程序集升级结构
        /// </summary>
        /// <param name="myPackage">升级包结构</param>
        /// <returns>程序集升级结构</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        private MAssembleInfo ReadClientAssembly(MImportPackage myPackage)
        {
            //检查客户端解压包文件是否存在
            string assemblyPacageFile = BConfigInfo.PackageTempDir + "\\" + XmlConfig.CLIENT_ASSEMBLY_FILE_NAME;
            // The main assembly description sits under CLIENT_ASSEMBLY_FILE_NAME in
            // PackageTempDir; without it the main client is not upgraded.
            if (!File.Exists(assemblyPacageFile))
            {
                m_LogManager.AddProccessLogContent(Properties.Resources.H_489, LogStates.Info);
                return null;
            }

            //读取程序集核心信息
            byte[] deComperssetBytes = File.ReadAllBytes(assemblyPacageFile);
            // The extracted file is compressed again; the decompressed bytes are the XML form of
            // MAssembleInfo.
            byte[] uncompressBytes = m_Compressor.DeCompress(deComperssetBytes);

            //如果是企业版本，则保存, 只保存主程序的
            if (BConfigInfo.UnifiedSetting.EnterpriseEditon && BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient)
            {
                // The copy is saved before the version check below, so it is written even when the
                // packaged version is not newer.
                string destDir = myPackage.AppConfig.AssemblyTempDir;
                if (!Directory.Exists(destDir)) Directory.CreateDirectory(destDir);
                
                File.WriteAllBytes(destDir + "\\" + XmlConfig.CLIENT_ASSEMBLY_FILE_NAME, uncompressBytes);
            }

            MAssembleInfo serverDll = Serializer.DeserializeObjectFromXml<MAssembleInfo>(uncompressBytes);

            // The name inside the description is replaced with the app's title.
            serverDll.AssemblyName = myPackage.AppConfig.AppTitle;


            // Versions must parse as 2 to 4 numeric parts or the constructor throws. The
            // comparison is numeric, so "1.2.10" is newer than "1.2.9".
            System.Version resVersion = new System.Version(serverDll.AssemblyVersion);
            System.Version curVersion = new System.Version(myPackage.AppConfig.ClientVersion);
            // An equal or older packaged version returns null, which means no main-client upgrade.
            if (resVersion <= curVersion)
            {
                m_LogManager.AddProccessLogContent(Properties.Resources.H_337, LogStates.Info);
                return null;
            }

            //打印已成功下载的日志
            m_LogManager.AddProccessLogContent(string.Format(Properties.Resources.H_513, myPackage.AppConfig.ClientVersion, serverDll.AssemblyVersion), LogStates.Info);

            //读取统一规范脚本文件的版本
            string sqlPath = BConfigInfo.PackageTempDir + "\\Script";
            if (Directory.Exists(sqlPath))
            {
                // The order of GetFiles is not guaranteed; after the reverse, the last file
                // returned is used. For "...\Script\Init_v1.3.sql", the text between the last "_v"
                // and ".sql" gives ScriptVersion "1.3".
                string[] sqlFiles = Directory.GetFiles(sqlPath, "*.sql");
                if (sqlFiles.Length > 0)
                {
                    Array.Reverse(sqlFiles);
                    int beginPos = sqlFiles[0].LastIndexOf("_v") + 2;
                    int exPos = sqlFiles[0].LastIndexOf(".sql");
                    serverDll.ScriptVersion = sqlFiles[0].Substring(beginPos, exPos - beginPos);
                }
            }
            return serverDll;
        }

        /// <summary>
        /// 读取功能注册列表的升级结构
        /// </summary>
        /// <param name="myPackage">升级包结构</param>
        /// <returns>功能注册列表的升级结构</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        private List<MAssembleInfo> ReadToolAssembly(MImportPackage myPackage)
        {
            string tempDir = BConfigInfo.PackageTempDir +  "\\"+ XmlConfig.TOOLS_ASSEMBLY_FILE_NAME;
            // Returns null, not an empty list, when the tools folder is missing or the app
            // registers no tools.
            if (!Directory.Exists(tempDir) || myPackage.AppConfig.ToolCollection == null)
            {
                return null;
            }

            List<MAssembleInfo> serverDlls = new List<MAssembleInfo>();
            foreach (MToolDefine item in myPackage.AppConfig.ToolCollection)
            {
                // The file name is built by plain concatenation with ToolId and "Assembly.bin"; a
                // tool without a file is skipped.
                string toolFileName = tempDir + item.ToolId + "Assembly.bin";
                if (!File.Exists(toolFileName)) continue;
                byte[] deComperssetBytes = File.ReadAllBytes(toolFileName);
                byte[] uncompressBytes = m_Compressor.DeCompress(deComperssetBytes);

                //企业版本时保存工具程序集信息
                if (BConfigInfo.UnifiedSetting.EnterpriseEditon && BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient)
                {
                    // Each tool gets its own folder, ToolTempDir plus ToolId plus "\", and its
                    // description is saved there under CLIENT_ASSEMBLY_FILE_NAME.
                    string destDir = myPackage.AppConfig.ToolTempDir + item.ToolId + "\\";
                    if (!Directory.Exists(destDir)) Directory.CreateDirectory(destDir);

                    File.WriteAllBytes(destDir + XmlConfig.CLIENT_ASSEMBLY_FILE_NAME, uncompressBytes);
                }
                
                MAssembleInfo serverDll = Serializer.DeserializeObjectFromXml<MAssembleInfo>(uncompressBytes);
                // The description is tied to the registered tool by ToolId, and its Edition is
                // always set to Debug.
                serverDll.AssemblyId = item.ToolId;

                //封装编号（假设工具控件都有加密处理，后续支持不加密升级）
                serverDll.Edition = EditionTypes.Debug;

                System.Version resVersion = new System.Version(serverDll.AssemblyVersion);
                System.Version curVersion = new System.Version(item.AssemblyVersion);

                // Uses the same numeric comparison as the main client. Tools that are not newer
                // are skipped without a log entry, so the list may come back empty.
                if (resVersion <= curVersion)
                {
                    continue;
                }
                else
                {
                    //打印已成功下载的日志
                    m_LogManager.AddProccessLogContent(string.Format(Properties.Resources.H_515, 
                        item.ToolId, item.AssemblyVersion, serverDll.AssemblyVersion), LogStates.Info);

                    serverDlls.Add(serverDll);
                }
            }

            return serverDlls;
        }

        #endregion

        #region 私有字段

        /// <summary>
        /// 日志管理
        /// </summary>
        BUpgradeLogManage m_LogManager;

        /// <summary>
        /// 解压缩类
        /// </summary>
        BRIRITOR.Common.Compress.ICompressor m_Compressor;

        #endregion
    }
}
