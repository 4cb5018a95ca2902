/*
 * Works out which files of an assembly package must be updated and brings them into a temporary
 * save directory. DownloadPolicyFile fetches the package's XML policy file, deserializes it and
 * copies the caller's identity, URL and mode fields onto it. Download and Import read the Items of
 * the MAssembleInfo they are given, such as the one DownloadPolicyFile returns. They keep only the
 * files that are missing under the client root or judged changed by version or MD5, and record
 * each kept file in the update result log. Download fetches those files either through a
 * DownloadManager (standard) or through BConfigInfo.ClientHelper (enterprise edition on a client
 * that is not the main client). Import instead decompresses them from the package temp directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log;
using BRIRITOR.Common.IO;
using BRIRITOR.Common.Compress;
using BRIRITOR.NetLibrary;
using BRIRITOR.ClientUpdate.Bll.Implement;
using FileInfo = System.IO.FileInfo;

namespace BRIRITOR.ClientUpdate.Bll.FileDownload
{
    /// <summary>
    /// 程序集下载
    /// </summary>
    internal class AssemblyDownload
    {
        #region 字段

        /// <summary>
        /// Receives a progress increment per file in Import and DownloadFileOfStandard.
        /// </summary>
        private BUpgradeLogManage m_LogManager;

        /// <summary>
        /// Supplies the client root, the main-client flag, the app type and local file versions,
        /// and is handed to every DownloadManager this class creates.
        /// </summary>
        private ClientUpdate.Bll.Model.MAppConfig m_AppConfig;

        /// <summary>
        /// Used only by Import to expand packaged files.
        /// </summary>
        private ICompressor m_Compressor;

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="logManager"></param>
        /// <param name="appConfig"></param>
        public AssemblyDownload(BUpgradeLogManage logManager, ClientUpdate.Bll.Model.MAppConfig appConfig)
        {
            m_LogManager = logManager;
            m_AppConfig = appConfig;
            // The same SharpZip compressor type that DownloadManager uses to expand untagged
            // downloads.
            m_Compressor = CompressorFactory.GetCompressor(CompressorType.SharpZip);
        }

        #endregion

        #region 加密程序包下载

        /// <summary>
        /// 下载策略文件
        /// </summary>
        /// <param name="myType"></param>
        /// <param name="myAssembly"></param>
        /// <param name="tempSaveDir"></param>
        /// <returns></returns>
        public MAssembleInfo DownloadPolicyFile(int myType, MAssembleInfo myAssembly, string tempSaveDir)
        {
            // Plain concatenation, so tempSaveDir must end with a directory separator.
            string filePath = tempSaveDir + Consts.PolicyFileName;

            #region 文件删除操作
            // The standard path downloads the policy file with no MD5, so DownloadManager would
            // accept any existing non-empty copy without fetching it again. Deleting it forces a
            // fresh copy and makes ReadPolicyFile's existence check reflect this download only.
            if (File.Exists(filePath))
                File.Delete(filePath);
            #endregion

            // The unified route is taken only for the enterprise edition on a non-main client.
            // myType matters only on that route.
            if (BConfigInfo.UnifiedSetting.EnterpriseEditon && !m_AppConfig.BizRunConfig.IsMainClient)
                DownloadPolicyOfUnified(myType, myAssembly, tempSaveDir);
            else
                DownloadPolicyOfStandard(myAssembly, tempSaveDir);

            #region 读取策略文件
            // ReadPolicyFile already throws when the file is absent, so a null here means the XML
            // produced no object.
            MAssembleInfo policyFile = ReadPolicyFile(filePath);
            if (policyFile == null)
                throw new ClientUpdateException(ExceptionTypes.BizDeal, Consts.ConstsMsg.Unkown);
            #endregion

            #region 关键内容返回
            // The file list and other fields come from the downloaded policy, while these fields
            // are overwritten with the caller's values so the returned object keeps the requested
            // identity, URLs, upgrade mode, edition and content.
            policyFile.AssemblyId = myAssembly.AssemblyId;
            policyFile.AssemblyLogUrl = myAssembly.AssemblyLogUrl;
            policyFile.AssemblyName = myAssembly.AssemblyName;
            policyFile.AssemblyVersion = myAssembly.AssemblyVersion;
            policyFile.BaseUrl = myAssembly.BaseUrl;
            policyFile.UpdatePackageUrl = myAssembly.UpdatePackageUrl;
            policyFile.UpdgradeMode = myAssembly.UpdgradeMode;
            policyFile.Edition = myAssembly.Edition;
            policyFile.UpgradeContent = myAssembly.UpgradeContent;
            #endregion

            return policyFile;
        }

        /// <summary>
        /// 下载程序集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="tempSaveDir"></param>
        /// <param name="isExtendTools"></param>
        /// <param name="totalBlock"></param>
        public List<MAssembleFile> Download(MAssembleInfo sender, string tempSaveDir, bool isExtendTools, float totalBlock)
        {
            if (sender == null)
                throw new ClientUpdateException(ExceptionTypes.Argument, "未找到有效的包资源");

            // Only missing or changed files are listed, and the same list is returned so the
            // caller knows exactly which files were fetched.
            List<MAssembleFile> downloadList = GetUpdateFileList(sender, isExtendTools);

            #region 下载到本地保存
            // Same routing rule as DownloadPolicyFile. The unified route ignores totalBlock and
            // adds no progress here.
            if (BConfigInfo.UnifiedSetting.EnterpriseEditon && !m_AppConfig.BizRunConfig.IsMainClient)
                DownloadFileOfUnified(sender, tempSaveDir, downloadList, isExtendTools);
            else
                DownloadFileOfStandard(sender, tempSaveDir, downloadList, totalBlock);
            #endregion

            return downloadList;
        }

        /// <summary>
        /// 将本地临时文件移动到指定的文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="tempSaveDir"></param>
        /// <param name="isExtendTools"></param>
        /// <param name="totalBlock"></param>
        /// <returns></returns>
        public List<MAssembleFile> Import(MAssembleInfo sender, string tempSaveDir, bool isExtendTools, float totalBlock)
        {
            if (sender == null)
                throw new ClientUpdateException(ExceptionTypes.Argument, "未找到有效的包资源");

            List<MAssembleFile> downloadList = GetUpdateFileList(sender, isExtendTools);
            if (downloadList.Count == 0)
                return downloadList;

            // Splits the block evenly across files, e.g. totalBlock 30 with 4 files adds 7.5 per
            // file, totalling 30 once all are moved.
            float childTotalValue = totalBlock / downloadList.Count;
            foreach (MAssembleFile item in downloadList)
            {
                #region 移动本地临时文件
                string sourceFile = null;
                // Extend-tool sources live under the assembly's own Extend folder, while
                // main-client sources sit directly under PackageTempDir, which must end with a
                // separator.
                if (isExtendTools)
                {
                    sourceFile = string.Format(
                        @"{0}{1}\Extend\{2}\{3}", BConfigInfo.PackageTempDir, sender.AssemblyId, item.RelationPath, item.FileName
                        );
                }
                else
                {
                    sourceFile = string.Format(
                        @"{0}{1}\{2}", BConfigInfo.PackageTempDir, item.RelationPath, item.FileName
                        );
                }

                // E.g. tempSaveDir "C:\tmp\", RelationPath "bin", FileName "a.dll" gives saveDir
                // "C:\tmp\bin\" and targetFile "C:\tmp\bin\a.dll".
                string saveDir = string.Format(@"{0}{1}\", tempSaveDir, item.RelationPath);
                string targetFile = saveDir + item.FileName;
                // Rejects names whose ".." segments resolve outside tempSaveDir, and does so
                // before any directory is created or file written.
                if (!IsInsideDirectory(tempSaveDir, targetFile))
                    throw new ClientUpdateException(ExceptionTypes.Argument, "文件路径超出保存目录");

                if (!Directory.Exists(saveDir))
                    Directory.CreateDirectory(saveDir);

                // The whole file is held in memory, decompressed and written over any existing
                // target. Progress is added only after the write, so an exception mid-loop leaves
                // earlier files written and progress partial.
                byte[] txt = File.ReadAllBytes(sourceFile);
                byte[] newBytes = m_Compressor.DeCompress(txt);
                File.WriteAllBytes(targetFile, newBytes);
                #endregion

                m_LogManager.AddProgressValue(childTotalValue, BlockTypes.Container);
            }

            return downloadList;
        }

        /// <summary>
        /// 判断路径是否位于指定目录内
        /// </summary>
        /// <param name="baseDir"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // An empty baseDir means the current directory, and a trailing separator is then added
            // so the prefix test cannot match a sibling folder that merely starts with the same
            // name. E.g. base "C:\tmp\" and path "C:\tmp\..\x.dll" resolve to "C:\x.dll", which is
            // rejected.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (string.IsNullOrEmpty(baseDir) && !root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 读取最新的策略文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private MAssembleInfo ReadPolicyFile(string filePath)
        {
            // Raised when the download left no file, which is distinct from the null-result error
            // in DownloadPolicyFile.
            if (!File.Exists(filePath))
                throw new ClientUpdateException(ExceptionTypes.BizDeal, "策略文件下载出错");

            byte[] data = File.ReadAllBytes(filePath);
            MAssembleInfo policyFile = Serializer.DeserializeObjectFromXml<MAssembleInfo>(data);
            return policyFile;
        }

        /// <summary>
        /// 读取最新的策略文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private MAssembleInfo GetLastedPolicyFile(string filePath)
        {
            // The as-cast yields null when the deserialized object is not an MAssembleInfo.
            object policyFile = Serializer.DeserializeObject(filePath);
            MAssembleInfo result = policyFile as MAssembleInfo;
            return result;
        }

        /// <summary>
        /// 获取需要更新的文件列表
        /// </summary>
        /// <param name="lastedPolicyFile"></param>
        /// <param name="isExtendTools"></param>
        /// <returns></returns>
        private List<MAssembleFile> GetUpdateFileList(MAssembleInfo lastedPolicyFile, bool isExtendTools)
        {
            // Extend tools are checked under the client root plus the policy's RelationDir. The
            // path is built by plain concatenation here and below, so each value must carry its
            // own trailing separator.
            string localClientRoot = m_AppConfig.BizClientRoot;
            if (isExtendTools)
                localClientRoot += lastedPolicyFile.RelationDir;

            // In Restore mode every file is compared by MD5 only. In other modes assembly files
            // are compared by version and the rest by MD5.
            bool isAync = lastedPolicyFile.UpdgradeMode == UpgradeModes.Restore;
            List<MAssembleFile> updateLst = new List<MAssembleFile>();
            foreach (MAssembleFile asmItem in lastedPolicyFile.Items)
            {
                string localFile = string.Format(@"{0}{1}\{2}", localClientRoot, asmItem.RelationPath, asmItem.FileName);
                FileInfo info = new FileInfo(localFile);
                // A file absent locally is always updated, and each listed file is also recorded
                // in the update result log.
                if (!info.Exists)
                {
                    updateLst.Add(asmItem);

                    #region 文件变化记录:删除操作此步骤无效
                    BUpdateResultLog.AddAssemblyUpdate(asmItem, info, lastedPolicyFile.RelationDir);
                    #endregion
                }
                else
                {
                    // An existing file is listed only when JudgeFileUpdate returns true.
                    bool isAdd = JudgeFileUpdate(asmItem, info, isAync);
                    if (isAdd)
                    {
                        updateLst.Add(asmItem);

                        #region 文件变化记录
                        BUpdateResultLog.AddAssemblyUpdate(asmItem, info, lastedPolicyFile.RelationDir);
                        #endregion
                    }
                }
            }

            return updateLst;
        }

        /// <summary>
        /// 判断文件是否需要更新
        /// </summary>
        /// <param name="myFile">下载文件</param>
        /// <param name="myLocalFile">本地文件</param>
        /// <param name="isAync">是否校验文件 = true则md5校验，else版本 + md5</param>
        /// <returns></returns>
        private bool JudgeFileUpdate(MAssembleFile myFile, FileInfo myLocalFile, bool isAync)
        {
            // True means the local file should be replaced.
            bool isPass = false;

            if (isAync)
            {
                isPass = JudgeFileUpdateOfMd5(myFile, myLocalFile);
            }
            else
            {
                if (myFile.IsAssemblyFile)  //为程序集，比较版本
                {
                    Version Vesion_local = m_AppConfig.GetFileVersion(myLocalFile.FullName);
                    Version Vesion_server = new Version(myFile.Version);
                    isPass = Vesion_server > Vesion_local;
                }
                else //为问价，比较md5
                {
                    isPass = JudgeFileUpdateOfMd5(myFile, myLocalFile);
                }
            }

            return isPass;
        }

        /// <summary>
        /// 判断文件是否需要更新
        /// </summary>
        /// <param name="myFile">下载文件</param>
        /// <param name="myLocalFile">本地文件</param>
        /// <returns></returns>
        private bool JudgeFileUpdateOfMd5(MAssembleFile myFile, FileInfo myLocalFile)
        {
            string md5 = BRIRITOR.Common.IO.FileInfo.GetFileMd5(myLocalFile.FullName);
            // Ordinal, case-sensitive string comparison, so both MD5 strings must use the same hex
            // casing or every file counts as changed.
            bool isPass = !md5.Equals(myFile.FileMd5);
            return isPass;
        }

        /// <summary>
        /// 下载策略文件
        /// </summary>
        /// <param name="myAssembly"></param>
        /// <param name="tempSaveDir"></param>
        private void DownloadPolicyOfStandard(MAssembleInfo myAssembly, string tempSaveDir)
        {
            // BaseUrl is concatenated directly, so it must end with "/".
            string policyUrl = myAssembly.BaseUrl + Consts.PolicyFileName;

            //创建下载器
            DownloadManager downloader = new DownloadManager(m_AppConfig, tempSaveDir);
            // No MD5 and no tag are passed, so the file is validated only as existing and
            // non-empty and is decompressed before being saved.
            downloader.Download(policyUrl, Consts.PolicyFileName);
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="myAssembly"></param>
        /// <param name="tempSaveDir"></param>
        /// <param name="myUpdateList"></param>
        /// <param name="totalBlock"></param>
        private void DownloadFileOfStandard(MAssembleInfo myAssembly, string tempSaveDir, List<MAssembleFile> myUpdateList, float totalBlock)
        {
            // An empty list means nothing to fetch and no progress to add.
            if (myUpdateList == null || myUpdateList.Count == 0)
                return;

            //创建下载器
            DownloadManager downloader = new DownloadManager(m_AppConfig, tempSaveDir);

            float childTotalValue = totalBlock / myUpdateList.Count;

            foreach (MAssembleFile item in myUpdateList)
            {
                string url = string.Format(@"{0}{1}/{2}", myAssembly.BaseUrl, item.RelationPath, item.FileName);
                url = url.Replace(@"\", "/");
                url = url.Replace("//", "/").Replace(":/", "://");
                // A relative path under tempSaveDir. Passing the MD5 lets DownloadManager skip an
                // existing matching file and verify a new one.
                string saveName = string.Format(@"{0}\{1}", item.RelationPath, item.FileName);
                downloader.Download(url, saveName, item.FileMd5);
                m_LogManager.AddProgressValue(childTotalValue, BlockTypes.Container);
            }
        }

        /// <summary>
        /// 下载策略文件
        /// </summary>
        /// <param name="myType"></param>
        /// <param name="myAssembly"></param>
        /// <param name="tempSaveDir"></param>
        private void DownloadPolicyOfUnified(int myType, MAssembleInfo myAssembly, string tempSaveDir)
        {
            // The unified route depends entirely on ClientHelper, so a missing helper is a
            // business error rather than a silent fallback.
            if (BConfigInfo.ClientHelper == null)
                throw new ClientUpdateException(Properties.Resources.H_023, ExceptionTypes.BizDeal);

            MUnifiedParams myParams = new MUnifiedParams();
            myParams.AppType = m_AppConfig.AppType;
            // Any myType other than UpgradeTarget.MainClient is treated as an extend-tools
            // request.
            myParams.StartMode = myType == UpgradeTarget.MainClient ? StartModes.MainClient : StartModes.ExtendTools;
            myParams.AssemblyId = myAssembly.AssemblyId;

            BConfigInfo.ClientHelper.DownloadPolicyFile(myParams, tempSaveDir);
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="myAssembly"></param>
        /// <param name="tempSaveDir"></param>
        /// <param name="myUpdateList"></param>
        /// <param name="isExtendTools"></param>
        private void DownloadFileOfUnified(MAssembleInfo myAssembly, string tempSaveDir, List<MAssembleFile> myUpdateList, bool isExtendTools)
        {
            if (BConfigInfo.ClientHelper == null)
                throw new ClientUpdateException(Properties.Resources.H_023, ExceptionTypes.BizDeal);

            MUnifiedParams myParams = new MUnifiedParams();
            myParams.AppType = m_AppConfig.AppType;
            myParams.StartMode = isExtendTools ? StartModes.ExtendTools : StartModes.MainClient;
            myParams.AssemblyId = myAssembly.AssemblyId;
            // One parameter object is reused for every file, and only RelationPath changes per
            // item. No progress is reported on this route.
            myParams.AssemblyRootPath = myAssembly.RelationDir;

            foreach (MAssembleFile item in myUpdateList)
            {
                // E.g. RelationPath "bin" and FileName "a.dll" give "bin\a.dll".
                myParams.RelationPath = string.Format(@"{0}\{1}", item.RelationPath, item.FileName);
                BConfigInfo.ClientHelper.DownloadFile(myParams, tempSaveDir, item);
            }
        }

        #endregion
    }
}
