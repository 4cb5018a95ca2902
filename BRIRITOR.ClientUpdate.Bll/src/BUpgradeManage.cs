/*
 * Drives the client upgrade process for the configured applications. The request methods ask the
 * server for each application's upgrade information and use the verify manager to decide whether a
 * code upgrade, a file (assembly) upgrade or neither is needed. The Begin methods then take
 * editions built from that information, run code upgrades through CodeFlowManage, and download and
 * apply files through FileFlowManage. The normal, silent, software and package-import flows share
 * a common pattern: per-edition work first, a single close-running-clients decision, then applying
 * files, ending in a combined result where WaitExit takes precedence over Failure. Every step
 * reports log text and progress through one log manager, and this class re-raises those as its own
 * events. When files must wait for the application to exit, a self-upgrade XML file is written at
 * BConfigInfo.UpgradeSelfFilePath; EndSelfUpgrade later reads that file and deletes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using BRIRITOR.ClientUpdate.Bll.BizComm;
using BRIRITOR.ClientUpdate.Bll.CodeUpdate;
using BRIRITOR.ClientUpdate.Bll.FileUpdate;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.IBLL;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log.ClientProvideLib;
using BRIRITOR.Common.IO;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary> 升级业务管理类
    /// <para />
    /// 提供从请求升级信息到下载文件、文件提取、解压、升级应用程序的全套接口。
    /// </summary>
    public class BUpgradeManage
    {
        #region 主要成员


        /// <summary> 升级提示方法管理类
        /// </summary>
        private BUpgradeHintManage m_HintManager;

        /// <summary> 升级验证管理类
        /// </summary>
        private BUpgradeVerify m_VerifyManager;

        /// <summary> 升级日志管理类
        /// </summary>
        private BUpgradeLogManage m_LogManager;


        #endregion

        #region 构造方法


        /// <summary> 构造方法
        /// </summary>
        public BUpgradeManage()
        {
            // The hint manager is used only to build the per-application hint text stored in the
            // self-upgrade file.
            this.m_HintManager = new BUpgradeHintManage();
            // The verify manager sets IsNeedUpgradeCode and IsNeedUpgradeAssembly on every
            // validated response in the request methods and the package import.
            this.m_VerifyManager = new BUpgradeVerify();

            this.m_LogManager = new BUpgradeLogManage();
            // These handlers are subscribed once, here, so log text and progress produced by any
            // method, or by the flow managers that receive m_LogManager, reach whoever subscribes
            // to this class's events.
            this.m_LogManager.OnCreateLogText += new LogTextEventHandle(m_LogManager_OnCreateLogText);
            this.m_LogManager.OnChangedProgress += new ProgressValueEventHandle(m_LogManager_OnChangedProgress);
        }


        #endregion

        #region 公开属性和事件


        /// <summary> 创建日志文本事件
        /// </summary>
        public event LogTextEventHandle OnCreateLogText;

        /// <summary> 进度值变化事件
        /// </summary>
        public event ProgressValueEventHandle OnChangedProgress;


        /// <summary> 是否等待应用程序退出
        /// </summary>
        public bool IsWaitExit { get; private set; }


        #endregion

        #region 公共方法 - 一般升级


        /// <summary> 升级请求
        /// <para />
        /// 在主程序和工具程序需要进行升级时，调用此方法，以获取升级信息。
        /// <para />
        /// 请求信息中是否需要升级的标识为IsValidated，如果此标识为false，请查看异常信息ResultInfo。
        /// </summary>
        /// <param name="requestMode">请求方式</param>
        /// <returns>请求信息</returns>
        public List<MUpgradeInfo> UpgradeRequest(StartModes requestMode)
        {
            // Cleanup runs before the try and only acts for NormalStart. Its own failures are
            // caught inside DeleteExpireLog and written to a file, so a failed cleanup never
            // aborts the request.
            this.DeleteExpireLog(requestMode);

            List<MUpgradeInfo> myCollect = new List<MUpgradeInfo>();

            try
            {
                // Opens the log for this request mode, so the entries that follow belong to this
                // request.
                this.m_LogManager.BeginRequest(requestMode);

                BUpgradeComm bUpgrade = new BUpgradeComm();
                // Produces one MUpgradeInfo per configured application, in dictionary order. A
                // response that fails validation is still added so the caller can read its
                // ResultDesc.
                foreach (MAppConfig appConfig in BConfigInfo.AppCollection.Values)
                {
                    MUpgradeInfo upgradeInfo = bUpgrade.UpgradeResponse(requestMode, appConfig);
                    upgradeInfo.AppConfig = appConfig;
                    // Starts as false and becomes true only for a validated response that needs
                    // neither a code nor a file upgrade.
                    upgradeInfo.IsLatestVersion = false;

                    if (upgradeInfo.IsValidated)
                    {
                        upgradeInfo.IsNeedUpgradeCode = this.m_VerifyManager.IsNeedUpgradeCode(upgradeInfo, appConfig);

                        // An enterprise-edition installation that is not the main client uses the
                        // unified file check. A silent start skips that check and forces the flag
                        // true, which leaves the real decision to
                        // FileFlowManage.JudgeNeedUpgradeAssembly in BeginSilentUpgrade.
                        if (BConfigInfo.UnifiedSetting.EnterpriseEditon && !BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient)
                        {
                            if (requestMode == StartModes.SilentStart)
                                upgradeInfo.IsNeedUpgradeAssembly = true;
                            else upgradeInfo.IsNeedUpgradeAssembly = this.m_VerifyManager.IsNeedUpgradeFileOfUnified(upgradeInfo, appConfig);
                        }
                        else upgradeInfo.IsNeedUpgradeAssembly = this.m_VerifyManager.IsNeedUpgradeFileOfNormal(upgradeInfo, appConfig);

                        // Example: code false and assembly false gives IsLatestVersion true, and
                        // CreateRequestLog then logs nothing for this entry unless another entry
                        // still needs work.
                        if (!upgradeInfo.IsNeedUpgradeCode && !upgradeInfo.IsNeedUpgradeAssembly)
                            upgradeInfo.IsLatestVersion = true;
                    }

                    myCollect.Add(upgradeInfo);
                }

                // Writes one summary: a single "all up to date" line, or one line per application.
                this.CreateRequestLog(myCollect);

                return myCollect;
            }
            catch (SocketException ex)
            {
                // Socket errors are logged with the network message and other errors with their
                // own or a generic message. The method then returns null instead of a partial
                // list, so callers must treat null as failure, which differs from an empty list
                // (no applications configured).
                this.m_LogManager.AddExceptionLogContent(Resources.H_031, ex.ToString());
                return null;
            }
            catch (ClientUpdateException ex)
            {
                this.m_LogManager.AddExceptionLogContent(ex.Message, ex.ToString());
                return null;
            }
            catch (Exception ex)
            {
                this.m_LogManager.AddExceptionLogContent(Resources.H_306, ex.ToString());
                return null;
            }
        }

        /// <summary> 工具升级请求
        /// </summary>
        /// <param name="appConfig">应用程序配置</param>
        /// <param name="toolId">工具标识</param>
        /// <param name="execInfo">执行信息</param>
        /// <returns>请求信息</returns>
        public MUpgradeInfo ToolUpgradeRequest(MAppConfig appConfig, string toolId, out string execInfo)
        {
            // On success execInfo stays empty. On failure it holds the message plus the full
            // exception text and the method returns null.
            execInfo = string.Empty;

            try
            {
                // Tool requests always open the log as ToolStart, whatever mode the caller runs
                // in.
                this.m_LogManager.BeginRequest(StartModes.ToolStart);

                BUpgradeComm bUpgrade = new BUpgradeComm();
                // Only the one tool's response is requested. Unlike UpgradeRequest, the file check
                // below is always the normal one, with no enterprise or silent-start branch.
                MUpgradeInfo upgradeInfo = bUpgrade.ToolUpgradeResponse(toolId, appConfig);
                upgradeInfo.AppConfig = appConfig;
                upgradeInfo.IsLatestVersion = false;
                this.m_LogManager.AddProccessLogContent(Resources.H_303, LogStates.Info);

                if (upgradeInfo.IsValidated)
                {
                    upgradeInfo.IsNeedUpgradeCode = this.m_VerifyManager.IsNeedUpgradeCode(upgradeInfo, appConfig);
                    upgradeInfo.IsNeedUpgradeAssembly = this.m_VerifyManager.IsNeedUpgradeFileOfNormal(upgradeInfo, appConfig);

                    if (!upgradeInfo.IsNeedUpgradeCode && !upgradeInfo.IsNeedUpgradeAssembly)
                        upgradeInfo.IsLatestVersion = true;
                }

                this.CreateRequestLog(upgradeInfo);

                return upgradeInfo;
            }
            catch (SocketException ex)
            {
                // The same text goes to both execInfo and the exception log, so a caller without a
                // log view can still show the reason.
                execInfo = Resources.H_031 + Environment.NewLine + ex.ToString();
                this.m_LogManager.AddExceptionLogContent(Resources.H_031, ex.ToString());
                return null;
            }
            catch (ClientUpdateException ex)
            {
                execInfo = ex.Message + Environment.NewLine + ex.ToString();
                this.m_LogManager.AddExceptionLogContent(ex.Message, ex.ToString());
                return null;
            }
            catch (Exception ex)
            {
                execInfo = Resources.H_306 + Environment.NewLine + ex.ToString();
                this.m_LogManager.AddExceptionLogContent(Resources.H_306, ex.ToString());
                return null;
            }
        }

        /// <summary> 软件升级请求
        /// </summary>
        /// <param name="appConfig">应用程序配置</param>
        /// <param name="execInfo">执行信息</param>
        /// <returns>请求信息</returns>
        public MUpgradeInfo SoftwareUpgradeRequest(MAppConfig appConfig, out string execInfo)
        {
            // On success execInfo stays empty. Each catch below fills it and returns null, as in
            // ToolUpgradeRequest.
            execInfo = string.Empty;

            try
            {
                // Opens the log as SoftwareStart for this single application.
                this.m_LogManager.BeginRequest(StartModes.SoftwareStart);

                BUpgradeComm bUpgrade = new BUpgradeComm();
                MUpgradeInfo upgradeInfo = bUpgrade.SoftwareUpgradeResponse(appConfig);
                upgradeInfo.AppConfig = appConfig;
                upgradeInfo.IsLatestVersion = false;
                this.m_LogManager.AddProccessLogContent(Resources.H_303, LogStates.Info);

                if (upgradeInfo.IsValidated)
                {
                    upgradeInfo.IsNeedUpgradeCode = this.m_VerifyManager.IsNeedUpgradeCode(upgradeInfo, appConfig);

                    // Uses the same enterprise rule as UpgradeRequest but has no silent-start
                    // override, so the unified check always runs for non-main enterprise clients.
                    if (BConfigInfo.UnifiedSetting.EnterpriseEditon && !BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient)
                        upgradeInfo.IsNeedUpgradeAssembly = this.m_VerifyManager.IsNeedUpgradeFileOfUnified(upgradeInfo, appConfig);
                    else upgradeInfo.IsNeedUpgradeAssembly = this.m_VerifyManager.IsNeedUpgradeFileOfNormal(upgradeInfo, appConfig);

                    if (!upgradeInfo.IsNeedUpgradeCode && !upgradeInfo.IsNeedUpgradeAssembly)
                        upgradeInfo.IsLatestVersion = true;
                }

                this.CreateRequestLog(upgradeInfo);

                return upgradeInfo;
            }
            catch (SocketException ex)
            {
                execInfo = Resources.H_031 + Environment.NewLine + ex.ToString();
                this.m_LogManager.AddExceptionLogContent(Resources.H_031, ex.ToString());
                return null;
            }
            catch (ClientUpdateException ex)
            {
                execInfo = ex.Message + Environment.NewLine + ex.ToString();
                this.m_LogManager.AddExceptionLogContent(ex.Message, ex.ToString());
                return null;
            }
            catch (Exception ex)
            {
                execInfo = Resources.H_306 + Environment.NewLine + ex.ToString();
                this.m_LogManager.AddExceptionLogContent(Resources.H_306, ex.ToString());
                return null;
            }
        }


        #endregion

        #region 公共方法 - 静默升级


        /// <summary> 开始静默代码升级
        /// </summary>
        /// <param name="myEdition">组装版本</param>
        /// <returns>执行结果</returns>
        public ExecResultTypes BeginNormalUpgrade(List<MUpgradeEdition> myEditions, UpgradeHintEventHandle upgradeHintMethod)
        {
            // Resets the result log for this run before any edition is processed.
            BUpdateResultLog.InitLog();
            // ProgressBlock below is 1 divided by the edition count. With 4 editions each block is
            // 0.25; with none, float division yields infinity instead of throwing.
            this.m_LogManager.AddProccessLogContent(Resources.H_011, LogStates.Info);


            // 设置进度比
            BConfigInfo.ProgressBlock = 1f / myEditions.Count;


            // 执行程序代码升级
            for (int i = 0; i < myEditions.Count; i++)
            {
                // Progress values are passed as i*100 plus an offset, so edition i is reported
                // inside its own span of 100. For example, i=1 with no files to download reports
                // 200.
                MUpgradeEdition edition = myEditions[i];
                try
                {
                    string lastVersion = edition.UpgradeInfo.CodeInfo == null ? string.Empty : edition.UpgradeInfo.CodeInfo.CodeVersion;

                    // The code upgrade runs before any download. If it fails, this edition's file
                    // stage is skipped here, and BeginUpgradeAssembly skips it too because
                    // CodeResult is Failure.
                    edition.CodeResult = this.BeginCodeUpgrade(edition);
                    if (edition.CodeResult == ExecResultTypes.Failure)
                    {
                        // A failed code upgrade stops the edition at i*100+40, for example 140 for
                        // the second edition.
                        this.m_LogManager.AddProgressValue(i * 100 + 40, BlockTypes.Single);
                        continue;
                    }


                    // The manager is kept on the edition because BeginUpgradeAssembly later calls
                    // edition.FileManager.UpdateAssembly on the files downloaded here.
                    FileFlowManage fileManager = new FileFlowManage(this.m_LogManager, edition.AppConfig);
                    edition.FileManager = fileManager;

                    // If no download is needed, the edition becomes Ignore and its result is
                    // logged now. Later, BeginUpgradeAssembly skips it and GetNormalClientProcess
                    // leaves its processes out of the running-client check, so it never triggers a
                    // close prompt.
                    bool isNeedDown = fileManager.JudgeNeedUpgradeAssembly(edition);
                    if (!isNeedDown)
                    {
                        edition.AssemblyResult = ExecResultTypes.Ignore;
                        this.WriteUpgradeResult(edition);

                        this.m_LogManager.AddProgressValue(i * 100 + 100, BlockTypes.Single);
                        continue;
                    }


                    // 从服务器下载文件
                    fileManager.DownloadFiles(edition.UpgradeInfo.ScriptBaseUrl, edition.SelectedMainClient, edition.SelectedTools);
                }
                catch (Exception ex)
                {
                    // Marking the assembly Failure makes BeginUpgradeAssembly skip this edition.
                    // The loop goes on with the next edition, so one bad download does not stop
                    // the others.
                    edition.AssemblyResult = ExecResultTypes.Failure;

                    // Reports i*60+100, for example 160 when i=1.
                    this.m_LogManager.AddProgressValue(i * 60 + 100, BlockTypes.Single);
                    this.m_LogManager.AddExceptionLogContent(Resources.H_311, ex.ToString());
                }
            }



            // Files are applied only after every edition has finished downloading.
            // BeginUpgradeAssembly asks once whether running clients may be closed, then applies
            // them all.
            ExecResultTypes result = this.BeginUpgradeAssembly(myEditions, upgradeHintMethod);

            return result;
        }


        /// <summary> 开始静默应用升级
        /// </summary>
        /// <param name="myEdition">组装版本</param>
        /// <param name="fileMode">文件模式</param>
        /// <returns>执行结果</returns>
        public ExecResultTypes BeginSilentUpgrade(List<MUpgradeEdition> myEditions, CodeUpgradeEventHandle afterUpgradeCode, AssemblyUpgradeSelectedEventHandle beforeUpgradeSelected,
            AssemblyUpgradeHintEventHandle upgradeHintMethod)
        {
            // Resets the result log for this silent run.
            BUpdateResultLog.InitLog();
            // ProgressBlock is set below from the count before failed code upgrades are removed,
            // so the block size reflects the original number of editions.
            this.m_LogManager.AddProccessLogContent(Resources.H_011, LogStates.Info);


            // 设置进度比
            BConfigInfo.ProgressBlock = 1f / myEditions.Count;


            // 开始静默过程
            this.BeginSilentUpgradeCode(myEditions, afterUpgradeCode);

            // BeginSilentUpgradeCode removes editions whose code upgrade failed from the caller's
            // list, so this loop and every later step see only the remaining ones.
            for (int i = 0; i < myEditions.Count; i++)
            {
                MUpgradeEdition edition = myEditions[i];

                try
                {
                    // Without a needed file upgrade, the edition is logged and then marked Ignore.
                    // The order matters: WriteUpgradeResult still sees Warning when an official
                    // release was declined, which lets it add the declined-version note before the
                    // reset to Ignore hides the edition from later steps.
                    if (!edition.UpgradeInfo.IsNeedUpgradeAssembly)
                    {
                        if (edition.UpgradeInfo.Official != null)
                        {
                            // Logs the version the user chose not to install for this application
                            // type.
                            string version = BConfigInfo.UserSetting.GetNoUpgradeVersion(edition.AppConfig.AppType);
                            this.m_LogManager.AddComplateLog(string.Format(Resources.H_318, version));

                            edition.AssemblyResult = ExecResultTypes.Warning;
                        }
                        else this.m_LogManager.AddComplateLog(Resources.H_512);

                        this.WriteUpgradeResult(edition);
                        edition.AssemblyResult = ExecResultTypes.Ignore;

                        this.m_LogManager.AddProgressValue(i * 100 + 100, BlockTypes.Single);
                        continue;
                    }



                    // The manager is stored on the edition so DealImmediatelyUpgrade can prune it
                    // and BeginSilentUpgradeAssembly can apply it.
                    FileFlowManage fileManager = new FileFlowManage(this.m_LogManager, edition.AppConfig);
                    edition.FileManager = fileManager;

                    // Unlike the normal flow, no result line is written when nothing needs
                    // downloading; the edition just becomes Ignore.
                    bool isNeedDown = fileManager.JudgeNeedUpgradeAssembly(edition);
                    if (!isNeedDown)
                    {
                        edition.AssemblyResult = ExecResultTypes.Ignore;

                        this.m_LogManager.AddProgressValue(i * 100 + 100, BlockTypes.Single);
                        continue;
                    }


                    // 从服务器下载文件
                    fileManager.DownloadFiles(edition.UpgradeInfo.ScriptBaseUrl, edition.SelectedMainClient, edition.SelectedTools);
                }
                catch (Exception ex)
                {
                    // Unlike the normal flow, AssemblyResult is left as it was and only
                    // ExceptionInfo is set. The assembly stage checks IsException to mark such
                    // editions failed.
                    edition.ExceptionInfo = ex;
                    this.m_LogManager.AddExceptionLogContent(Resources.H_311, ex.ToString());
                }
            }



            // Decides, from the auto-upgrade setting, mandatory releases or the user's selection,
            // whether and when the downloaded files are applied.
            ExecResultTypes result = this.BeginSilentUpgradeAssembly(myEditions, upgradeHintMethod, beforeUpgradeSelected);
            return result;
        }


        /// <summary> 升级信息确认 （仅限于静默更新；在下载之后，进行升级提示）
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <param name="upgradeHintMethod">升级提示方法</param>
        public void ShowUpdateHintForm(List<MUpgradeEdition> myEditions, AssemblyUpgradeHintEventHandle upgradeHintMethod)
        {
            // Only editions that still have a main client or tool selected for upgrade contribute
            // their process names.
            List<string> myCollect = this.GetSilentClientProcess(myEditions);

            bool result = false;
            // Without a hint method the result stays false, so nothing is closed and IsWaitExit is
            // left unchanged.
            if (upgradeHintMethod != null)
                result = upgradeHintMethod(Resources.H_317, true);

            if (result)
            {
                // When the user agrees, running clients are killed and IsWaitExit is set so the
                // caller knows to wait for them to exit.
                this.KillClient(myCollect);
                this.IsWaitExit = true;
            }
        }


        #endregion

        #region 公共方法 - 软件升级


        /// <summary> 开始软件升级
        /// </summary>
        /// <param name="myEdition">组装版本</param>
        /// <returns>执行结果</returns>
        public ExecResultTypes BeginSoftwareUpgrade(MUpgradeEdition myEdition)
        {
            // Resets the result log for this single software upgrade.
            BUpdateResultLog.InitLog();
            this.m_LogManager.AddProccessLogContent(Resources.H_011, LogStates.Info);


            // Unlike the other flows, a failed code upgrade is rethrown to the caller, using the
            // exception that BeginCodeUpgrade stored on the edition.
            myEdition.CodeResult = this.BeginCodeUpgrade(myEdition);
            if (myEdition.CodeResult == ExecResultTypes.Failure)
                throw myEdition.ExceptionInfo;

            FileFlowManage fileManager = new FileFlowManage(this.m_LogManager, myEdition.AppConfig);
            myEdition.FileManager = fileManager;

            // Returns None when no files are needed, even if the code upgrade just succeeded.
            bool isNeedDown = fileManager.JudgeNeedUpgradeAssembly(myEdition);
            if (!isNeedDown)
                return ExecResultTypes.None;

            // 从服务器下载文件
            fileManager.DownloadFiles(myEdition.UpgradeInfo.ScriptBaseUrl, myEdition.SelectedMainClient, null);


            // The download passes null tools, so only the main client's files are fetched before
            // they are applied.
            ExecResultTypes result = this.BeginSoftwareUpgradeAssembly(myEdition);
            return result;
        }


        #endregion

        #region 公共方法 - 自软件升级


        /// <summary> 结束自软件升级
        /// </summary>
        /// <returns>升级提示</returns>
        public List<MUpgradeHint> EndSelfUpgrade()
        {
            // Throws if the self-upgrade file is missing or unreadable. Reading it also deletes
            // the file and the upgrade temp directory.
            MSelfUpgrade selfUpgrade = this.GetSelfUpgradeModel();
            List<MUpgradeHint> myCollect = new List<MUpgradeHint>();

            // A file with no per-application entries yields one generic completion hint for the
            // main application.
            if (selfUpgrade.AppCollection == null || selfUpgrade.AppCollection.Count == 0)
            {
                MUpgradeHint hint = new MUpgradeHint();
                hint.ClientTitle = BConfigInfo.MainAppConfig.AppTitle;
                hint.UpdateHint = string.Format(Resources.H_333, BConfigInfo.MainAppConfig.AppTitle);
                myCollect.Add(hint);

                this.m_LogManager.AddComplateLog(hint.UpdateHint);
            }
            else
            {
                // Otherwise the hints stored in the file are returned and each application's
                // result is logged.
                selfUpgrade.AppCollection.ForEach(mySub => myCollect.Add(mySub.UpgradeHint));
                this.WriteSelfUpgradeResult(selfUpgrade);
            }

            return myCollect;
        }


        #endregion

        #region 公共方法 - 导入升级包


        /// <summary> 开始导入升级包
        /// </summary>
        /// <param name="myPackages">导入模型</param>
        /// <returns>导入结果</returns>
        public ExecResultTypes BeginImprotPackage(List<MImportPackage> myPackages, CodeUpgradeEventHandle afterUpgradeCode, UpgradeHintEventHandle upgradeHintMethod)
        {
            try
            {
                // Resets the result log and opens an Importation log before any package is read.
                // ProgressBlock is then set to 1 divided by the package count.
                BUpdateResultLog.InitLog();
                this.m_LogManager.InitLogModel(StartModes.Importation, Resources.H_327);


                // 设置进度比
                BConfigInfo.ProgressBlock = 1f / myPackages.Count;


                // BImportManage shares the log manager, so reading package info reports into the
                // same log.
                BImportManage bImport = new BImportManage(this.m_LogManager);


                // 根据导入模型进行分配
                // 并读取升级信息是否有效
                foreach (MImportPackage package in myPackages)
                {
                    // A package whose upgrade information cannot be read becomes None and does not
                    // stop the rest.
                    MUpgradeInfo upgradeInfo = bImport.ReadUpgradeInfo(package);

                    if (upgradeInfo == null)
                        package.ImportResult = ExecResultTypes.None;
                    else if (package.IsCodePackage)
                        package.ImportResult = this.ImportPackageOfCode(upgradeInfo, afterUpgradeCode);
                    else package.ImportResult = this.ImportPackageOfAssembly(upgradeInfo, package, upgradeHintMethod);
                }


                // 处理总体结果
                if (myPackages.Exists(ca => ca.ImportResult == ExecResultTypes.WaitExit))
                {
                    // Precedence is WaitExit, then Failure, then all None, then Success. For
                    // example, [None, Success] gives Success, [Success, Failure] gives Failure,
                    // and an empty list gives None, since TrueForAll holds on an empty list. Only
                    // WaitExit writes the self-upgrade file.
                    this.CreateSelfUpgradeHint(myPackages);
                    return ExecResultTypes.WaitExit;
                }
                else if (myPackages.Exists(ca => ca.ImportResult == ExecResultTypes.Failure))
                    return ExecResultTypes.Failure;
                else if (myPackages.TrueForAll(ca => ca.ImportResult == ExecResultTypes.None))
                    return ExecResultTypes.None;
                else return ExecResultTypes.Success;
            }
            catch (Exception ex)
            {
                // Any exception, including one from reading or applying a package, ends the whole
                // import as Failure.
                this.m_LogManager.AddExceptionLogContent(Resources.H_335, ex.ToString());
                return ExecResultTypes.Failure;
            }
        }


        #endregion

        #region 公共方法 - 历史遗留


        /// <summary> 同步统一版本的升级程序
        /// </summary>
        public void SyncUnifiedUpgradeFile()
        {
            // 此方法在历史版本中保留，目的是兼容历史版本自升级后，不会升级UpgradeZZ的Bug。
            // 自C#自升级模式之后，不再使用自带更新的DLL


            List<MUpgradeInfo> myCollect = this.UpgradeRequest(StartModes.SilentStart);
            // The SilentStart request forces the assembly flag true for non-main enterprise
            // clients. A failed request (null) or an empty list ends here.
            if (myCollect == null || myCollect.Count == 0) return;

            foreach (MUpgradeInfo info in myCollect)
            {
                // Picks the main client whose version equals the installed one. This can be null
                // when none matches, and it is passed on as it is.
                MAssembleInfo assemble = info.MainClients.Find(mySub => mySub.AssemblyVersion == info.AppConfig.ClientVersion);
                FileFlowManage fileManager = new FileFlowManage(this.m_LogManager, info.AppConfig);
                fileManager.SyncUnifiedUpgradeFile(assemble, info.Tools);
            }
        }


        #endregion

        #region 私有方法


        /// <summary> 日志管理器创建日志文本事件
        /// </summary>
        private void m_LogManager_OnCreateLogText(string msg)
        {
            // The null check keeps log output from throwing when no one has subscribed.
            if (this.OnCreateLogText != null)
                this.OnCreateLogText(msg);
        }

        /// <summary> 日志管理器进度值变更事件
        /// </summary>
        private void m_LogManager_OnChangedProgress(float myValue, BlockTypes myType)
        {
            // Progress is forwarded unchanged; nothing is scaled here.
            if (this.OnChangedProgress != null)
                this.OnChangedProgress(myValue, myType);
        }


        /// <summary> 检查请求信息并记录查询日志
        /// </summary>
        private void CreateRequestLog(List<MUpgradeInfo> myCollect)
        {
            // When every entry is already latest, a single "up to date" line is logged; this also
            // covers an empty list, where Exists is false. Because IsLatestVersion can only be
            // true for validated responses, any failed response leads to per-entry logging.
            bool hasVerify = myCollect.Exists(ca => !ca.IsLatestVersion);
            if (!hasVerify)
            {
                this.m_LogManager.AddProccessLogContent(Resources.H_320, LogStates.Info);
                return;
            }


            foreach (MUpgradeInfo info in myCollect)
            {
                // Failed responses are logged as exceptions with the server's ResultDesc.
                if (info.IsValidated)
                {
                    // A code upgrade or an official release gives H_307. Failing that, an
                    // assembly-only upgrade gives H_309. Otherwise the application is reported up
                    // to date with H_308.
                    if (info.IsNeedUpgradeCode || info.Official != null)
                        this.m_LogManager.AddProccessLogContent(string.Format(Resources.H_307, info.AppConfig.AppTitle), LogStates.Info);
                    else if (info.IsNeedUpgradeCode || info.IsNeedUpgradeAssembly)
                        this.m_LogManager.AddProccessLogContent(string.Format(Resources.H_309, info.AppConfig.AppTitle), LogStates.Info);
                    else this.m_LogManager.AddComplateLog(string.Format(Resources.H_308, info.AppConfig.AppTitle));
                }
                else this.m_LogManager.AddExceptionLogContent(Resources.H_021, info.ResultDesc);
            }
        }

        /// <summary> 检查请求信息并记录查询日志
        /// </summary>
        private void CreateRequestLog(MUpgradeInfo myModel)
        {
            // Same per-entry rules as the list version, but a failed response is logged as a
            // failed process entry instead of an exception.
            if (myModel.IsValidated)
            {
                if (myModel.IsNeedUpgradeCode || myModel.Official != null)
                    this.m_LogManager.AddProccessLogContent(string.Format(Resources.H_307, myModel.AppConfig.AppTitle), LogStates.Info);
                else if (myModel.IsNeedUpgradeCode || myModel.IsNeedUpgradeAssembly)
                    this.m_LogManager.AddProccessLogContent(string.Format(Resources.H_309, myModel.AppConfig.AppTitle), LogStates.Info);
                else this.m_LogManager.AddComplateLog(string.Format(Resources.H_308, myModel.AppConfig.AppTitle));
            }
            else this.m_LogManager.AddProccessLogContent(myModel.ResultDesc, LogStates.Failure);
        }


        /// <summary> 启动升级程序
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <param name="upgradeHintMethod">升级提示方法</param>
        /// <returns>执行结果</returns>
        private ExecResultTypes BeginUpgradeAssembly(List<MUpgradeEdition> myEditions, UpgradeHintEventHandle upgradeHintMethod)
        {
            // The close-running-clients decision comes before any file is touched. If the user
            // declines, progress is completed and Warning is returned with every edition's files
            // left unapplied.
            bool isContinue = this.IsContinueNormalUpgradeAssembly(myEditions, upgradeHintMethod);
            if (!isContinue)
            {
                this.m_LogManager.AddProgressValue(0, BlockTypes.Complate);
                return ExecResultTypes.Warning;
            }

            // 启动升级程序
            for (int i = 0; i < myEditions.Count; i++)
            {
                MUpgradeEdition edition = myEditions[i];

                try
                {
                    // Skips editions whose code failed, whose download was unnecessary, or whose
                    // download failed.
                    if (edition.CodeResult == ExecResultTypes.Failure || edition.AssemblyResult == ExecResultTypes.Ignore || edition.AssemblyResult == ExecResultTypes.Failure) continue;

                    // WaitExit results are gathered into the self-upgrade file after the loop.
                    edition.AssemblyResult = edition.FileManager.UpdateAssembly(edition.UpgradeInfo);
                    switch (edition.AssemblyResult)
                    {
                        case ExecResultTypes.Success:
                            this.m_LogManager.AddComplateLog(string.Format(Resources.H_333, edition.AppConfig.AppTitle));
                            break;
                        case ExecResultTypes.Failure:
                            // A failed apply closes this edition's progress span at i*100+100.
                            this.m_LogManager.AddProgressValue(i * 100 + 100, BlockTypes.Single);
                            break;
                        case ExecResultTypes.WaitExit:
                            this.m_LogManager.AddProccessLogContent(Resources.H_314, LogStates.Info);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception marks only this edition failed and skips its version and result
                    // updates.
                    edition.AssemblyResult = ExecResultTypes.Failure;

                    this.m_LogManager.AddProgressValue(i * 100 + 100, BlockTypes.Single);
                    this.m_LogManager.AddExceptionLogContent(Resources.H_312, ex.ToString());

                    continue;
                }


                // 重写日志和数据库
                if (edition.AssemblyResult != ExecResultTypes.Failure)
                {
                    // Runs for Success, WaitExit and other non-failure results. WriteUpgradeResult
                    // itself returns early for WaitExit, but the stored versions are still
                    // updated.
                    this.UpdateNormalForceVersion(edition);
                    this.WriteUpgradeResult(edition);
                }
            }


            // Same precedence as the package import: WaitExit first, then Failure, otherwise
            // Success.
            if (myEditions.Exists(ca => ca.AssemblyResult == ExecResultTypes.WaitExit))
            {
                this.CreateSelfUpgradeHint(myEditions);
                return ExecResultTypes.WaitExit;
            }
            else if (myEditions.Exists(ca => ca.AssemblyResult == ExecResultTypes.Failure))
                return ExecResultTypes.Failure;
            else return ExecResultTypes.Success;
        }

        /// <summary> 是否继续应用升级程序（静默升级之前，判断是否强制关闭运行的应用程序）
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <param name="upgradeHintMethod">升级提示方法</param>
        private bool IsContinueNormalUpgradeAssembly(List<MUpgradeEdition> myEditions, UpgradeHintEventHandle upgradeHintMethod)
        {
            // Gathers process names only from editions that were not marked Ignore during
            // download.
            List<string> myCollect = this.GetNormalClientProcess(myEditions);

            // Checks whether any of those clients is running.
            bool isRunning = this.JudgeBizClientRunning(myCollect);
            bool isContinue = true;
            if (isRunning)
            {
                // With no hint method, running clients are killed without asking.
                if (upgradeHintMethod != null)
                    isContinue = upgradeHintMethod();

                if (isContinue) this.KillClient(myCollect);
            }

            // A declined prompt is logged as a completion message before the flow stops.
            if (!isContinue)
            {
                this.m_LogManager.AddComplateLog(Resources.H_310);
                return false;
            }
            return true;
        }

        /// <summary> 获取组装版本的程序集合（一般升级）
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <returns>组装版本的程序集合</returns>
        private List<string> GetNormalClientProcess(List<MUpgradeEdition> myEditions)
        {
            // The combined list can contain the same name more than once across applications;
            // JudgeBizClientRunning and KillClient handle repeated names.
            List<string> myCollect = new List<string>();
            foreach (MUpgradeEdition edition in myEditions)
            {
                // 3: 如果有强制问题，或与当前版本相同（预览升级），或不需方法升级，那么此升级包就不需要进行覆盖
                if (edition.AssemblyResult == ExecResultTypes.Ignore) continue;

                // Process names come from the application's BizSoftware settings; null or empty
                // lists add nothing.
                List<string> list = edition.AppConfig.BizSoftware.ClientProcessNames;
                if (list != null && list.Count > 0) myCollect.AddRange(list);
            }
            return myCollect;
        }


        /// <summary> 开始代码升级
        /// </summary>
        /// <param name="myEdition">组装版本</param>
        /// <returns></returns>
        private ExecResultTypes BeginCodeUpgrade(MUpgradeEdition myEdition)
        {
            // Every failure, including the missing-info guard below, ends as Failure with the
            // exception kept on the edition.
            try
            {
                MUpgradeInfo info = myEdition.UpgradeInfo;
                // The guard throws into the catch below, so a missing info is logged and returned
                // as Failure instead of propagating.
                if (info == null) throw new ClientUpdateException(ExceptionTypes.BizDeal, "无升级信息时，不允许进行代码升级。");


                // 1: 当不需要代码升级的时候，直接返回
                if (!info.IsNeedUpgradeCode)
                {
                    // When no code upgrade is needed, code progress is advanced by 10 and the
                    // result is None, which the callers treat as "continue with files".
                    this.m_LogManager.AddProgressValue(10, BlockTypes.Code);
                    return ExecResultTypes.None;
                }


                // 2: 执行代码升级
                CodeFlowManage cfManage = new CodeFlowManage(this.m_LogManager, myEdition.AppConfig);
                // CodeFlowManage receives the shared log manager and applies the code update from
                // the script base URL.
                ExecResultTypes result = cfManage.UpdateCode(info.CodeInfo, info.ScriptBaseUrl);

                // Warnings are copied onto the upgrade info so WriteUpgradeResult and
                // CreateSelfUpgradeHint can read them after this manager is gone.
                info.IsCodeUpgradeWarning = cfManage.IsCodeUpgradeWarning;
                info.CodeUpgradeWarningInfo = cfManage.CodeUpgradeWarningInfo;

                if (result == ExecResultTypes.Failure) return ExecResultTypes.Failure;
                return result;
            }
            catch (Exception ex)
            {
                // Stores the exception so BeginSoftwareUpgrade can rethrow it.
                this.m_LogManager.AddExceptionLogContent(Resources.H_321, ex.ToString());
                myEdition.ExceptionInfo = ex;

                return ExecResultTypes.Failure;
            }
        }


        /// <summary> 写日志和数据库升级结果
        /// </summary>
        /// <param name="myEdition">组装版本</param>
        private void WriteUpgradeResult(MUpgradeEdition myEdition)
        {
            // 等待退出 不需要提示
            if (myEdition.AssemblyResult == ExecResultTypes.WaitExit) return;


            // The result text is built from parts: script parameters, code version, main client
            // version and tool versions. It is then wrapped with the application title, or
            // replaced by a Warning or up-to-date message when no part was added. WaitExit
            // editions return early above because their result is reported after the self-upgrade.
            string result = string.Empty;
            // Applications that update scripts start the text with their script parameter value.
            if (myEdition.AppConfig.IsUpdateScript)
            {
                MUpgradeParams guidParams = myEdition.AppConfig.GetScriptParams();
                result = string.Format(Resources.H_330, guidParams.ParamsValue);
            }

            // The code version is added only when the code upgrade succeeded and a version string
            // exists.
            if (myEdition.CodeResult == ExecResultTypes.Success)
            {
                string version = myEdition.UpgradeInfo.CodeInfo == null ? string.Empty : myEdition.UpgradeInfo.CodeInfo.CodeVersion;
                if (!string.IsNullOrEmpty(version))
                    result += string.Format(Resources.H_328, version);
            }

            // File versions are added only on Success. The main client is added unless its
            // SilentEdition is Ignore, and each tool likewise, so declined items are left out of
            // the text.
            if (myEdition.AssemblyResult == ExecResultTypes.Success)
            {
                string version = string.Empty;

                if (myEdition.SelectedMainClient != null && myEdition.SelectedMainClient.SilentEdition != EditionTypes.Ignore)
                {
                    version = myEdition.SelectedMainClient.AssemblyVersion;
                    if (!string.IsNullOrEmpty(version))
                        result += string.Format(Resources.H_329, version);
                }

                if (myEdition.SelectedTools != null)
                    foreach (MAssembleInfo assembly in myEdition.SelectedTools)
                    {
                        if (assembly.SilentEdition == EditionTypes.Ignore) continue;
                        result += string.Format(Resources.H_339, assembly.AssemblyName, assembly.AssemblyVersion);
                    }
            }


            // 结果描述
            if (string.IsNullOrEmpty(result))
            {
                // With no parts, Warning (set in BeginSilentUpgrade for a declined official
                // release) gives H_334, and anything else gives the up-to-date message.
                if (myEdition.AssemblyResult == ExecResultTypes.Warning)
                    result += Resources.H_334;
                else result = string.Format(Resources.H_308, myEdition.AppConfig.AppTitle);
            }
            else
            {
                // Example: a code upgrade to 2.1 with no file changes gives the H_328 part for
                // 2.1, plus a warning part if the code upgrade warned, all wrapped by H_313 with
                // the title.
                if (myEdition.UpgradeInfo.IsCodeUpgradeWarning) result += string.Format(Resources.H_328, Resources.H_331);
                result = string.Format(Resources.H_313, myEdition.AppConfig.AppTitle, result);
            }
            this.m_LogManager.AddComplateLog(result);
        }


        /// <summary> 更新常规升级的强制版本号
        /// </summary>
        /// <param name="myEdition">组装版本</param>
        private void UpdateNormalForceVersion(MUpgradeEdition myEdition)
        {
            // Without a business database helper, nothing is recorded.
            if (myEdition.AppConfig.BizDBHelper == null) return;


            if (myEdition.SelectedMainClient != null)
            {
                // The version type always follows the main client's Edition. The force version is
                // recorded only for a Normal edition whose mode is not NotifyControl.
                myEdition.AppConfig.UpdateVersionType(myEdition.SelectedMainClient.Edition);
                if (myEdition.SelectedMainClient.Edition == EditionTypes.Normal && myEdition.SelectedMainClient.UpdgradeMode != UpgradeModes.NotifyControl)
                    myEdition.AppConfig.UpdateForceVersion(myEdition.SelectedMainClient.AssemblyVersion);


                // In the enterprise edition, the main client is also flagged with the enterprise
                // sign.
                if (BConfigInfo.UnifiedSetting.EnterpriseEditon)
                    myEdition.AppConfig.UpdateEnterpriseSign();
            }

            // Every selected tool is flagged here, whatever its SilentEdition;
            // UpdateSilentForceVersion skips Ignore tools instead.
            if (BConfigInfo.UnifiedSetting.EnterpriseEditon && myEdition.SelectedTools != null)
            {
                foreach (MAssembleInfo tool in myEdition.SelectedTools)
                    myEdition.AppConfig.UpdateToolEnterpriseSign(tool.AssemblyId);
            }
        }


        /// <summary> 静默启动应用程序升级
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <param name="myMode">文件模式</param>
        /// <param name="upgradeHintMethod">升级提示方法</param>
        /// <returns>执行结果</returns>
        private ExecResultTypes BeginSilentUpgradeAssembly(List<MUpgradeEdition> myEditions, AssemblyUpgradeHintEventHandle upgradeHintMethod,
            AssemblyUpgradeSelectedEventHandle beforeUpgradeAssembly)
        {
            // An empty list gives None. A list where every edition has an exception gives Failure,
            // for example two editions that both failed to download.
            if (myEditions == null || myEditions.Count == 0)
                return ExecResultTypes.None;
            else if (!myEditions.Exists(cb => cb.IsException == false))
                return ExecResultTypes.Failure;


            // An edition counts as immediate when it has an official release whose mode is not
            // NotifyControl.
            bool isImmediately = myEditions.Exists(cb => cb.UpgradeInfo.Official != null && cb.UpgradeInfo.Official.UpdgradeMode != UpgradeModes.NotifyControl);
            // Auto-upgrade or any immediate edition bypasses the user's selection. Clients are
            // then closed or awaited.
            if (BConfigInfo.UserSetting.AutoUpgrade || isImmediately)
            {
                // 关闭应用程序、（延时）升级
                this.IsWaitExit = this.ShowCloseClientHint(myEditions, upgradeHintMethod);
                // DealWaitExitUpgrade blocks until the processes are gone, so IsWaitExit is false
                // when it returns. Without a hint method, the value from ShowCloseClientHint
                // stays.
                if (upgradeHintMethod != null) this.DealWaitExitUpgrade(myEditions);
            }
            else
            {
                // Starts as Cancel. Without a selection callback, the first tool of the first
                // edition is marked Normal, which requires that edition to have at least one
                // selected tool.
                SelectedModes selMode = SelectedModes.Cancel;

                // 选择升级方式
                if (beforeUpgradeAssembly != null)
                {
                    // The callback returns the user's mode. Ignore stops the flow with Warning,
                    // while Delay and Cancel both go on to DealImmediatelyUpgrade.
                    selMode = beforeUpgradeAssembly(myEditions);
                    bool isContinueAssembly = this.IsContinueSilentUpgradeAssembly(selMode, myEditions);
                    if (!isContinueAssembly)
                    {
                        this.m_LogManager.AddProgressValue(0, BlockTypes.Complate);
                        return ExecResultTypes.Warning;
                    }
                }
                // 如果此方法为NULL，那么特指工具箱静默用途
                else myEditions[0].SelectedTools[0].SilentEdition = EditionTypes.Normal;


                // 关闭应用程序、（延时）升级
                this.IsWaitExit = this.ShowCloseClientHint(myEditions, upgradeHintMethod);
                // After the selection, the same close-or-wait step runs as in the immediate
                // branch.
                if (upgradeHintMethod != null) this.DealWaitExitUpgrade(myEditions);
            }


            // 实际进行升级
            foreach (MUpgradeEdition edition in myEditions)
            {
                try
                {
                    // Editions that were ignored during download or selection are skipped without
                    // changing their result.
                    if (edition.AssemblyResult == ExecResultTypes.Ignore)
                        continue;


                    // Editions with a stored exception from download or selection are marked
                    // Failure and not applied.
                    if (edition.IsException)
                    {
                        edition.AssemblyResult = ExecResultTypes.Failure;
                        continue;
                    }

                    // Applies whatever FileFlowManage still holds after DealImmediatelyUpgrade
                    // pruned ignored items.
                    edition.AssemblyResult = edition.FileManager.UpdateAssembly(edition.UpgradeInfo);
                    switch (edition.AssemblyResult)
                    {
                        case ExecResultTypes.Success:
                            this.m_LogManager.AddComplateLog(string.Format(Resources.H_333, edition.AppConfig.AppTitle));
                            break;
                        case ExecResultTypes.WaitExit:
                            this.m_LogManager.AddProccessLogContent(Resources.H_314, LogStates.Info);
                            break;
                    }

                    // 重写日志和数据库
                    if (edition.AssemblyResult != ExecResultTypes.Failure)
                    {
                        // Stored versions and the result line skip items the user marked Ignore.
                        this.UpdateSilentForceVersion(edition);
                        this.WriteUpgradeResult(edition);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is kept on the edition and the loop continues with the next
                    // one.
                    edition.ExceptionInfo = ex;
                    edition.AssemblyResult = ExecResultTypes.Failure;

                    this.m_LogManager.AddExceptionLogContent(Resources.H_312, ex.ToString());
                }
            }


            // Same precedence as the other flows: WaitExit, then Failure, then Success.
            if (myEditions.Exists(cb => cb.AssemblyResult == ExecResultTypes.WaitExit))
            {
                this.CreateSelfUpgradeHint(myEditions);
                return ExecResultTypes.WaitExit;
            }
            else if (myEditions.Exists(cb => cb.AssemblyResult == ExecResultTypes.Failure))
                return ExecResultTypes.Failure;
            else return ExecResultTypes.Success;
        }

        /// <summary> 是否继续应用升级程序（退出并升级）
        /// </summary>
        /// <param name="myMode">文件模式</param>
        private bool IsContinueSilentUpgradeAssembly(SelectedModes myMode, List<MUpgradeEdition> myEditions)
        {
            // Ignore logs every selected item as not upgraded, fills progress, and returns false
            // so the caller stops with Warning.
            if (myMode == SelectedModes.Ignore)
            {
                this.DealNoUpgrade(myEditions);
                return false;
            }


            // Delay first waits for the clients to exit, then falls through to the same handling
            // as an immediate upgrade.
            if (myMode == SelectedModes.Delay)
                this.DealWaitExitUpgrade(myEditions);

            // Returns true only if at least one edition still has something to apply.
            bool isContinue = this.DealImmediatelyUpgrade(myEditions);
            return isContinue;
        }

        /// <summary> 获取组装版本的程序集合（静默升级）
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <returns>组装版本的程序集合</returns>
        private List<string> GetSilentClientProcess(List<MUpgradeEdition> myEditions)
        {
            // Concatenates the per-edition lists, skipping editions that have nothing selected.
            List<string> myCollect = new List<string>();
            foreach (MUpgradeEdition edition in myEditions)
            {
                List<string> list = this.GetSilentClientProcess(edition);
                if (list != null && list.Count > 0) myCollect.AddRange(list);
            }
            return myCollect;
        }

        /// <summary> 获取组装版本的程序集合（静默升级）
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <returns>组装版本的程序集合</returns>
        private List<string> GetSilentClientProcess(MUpgradeEdition myEdition)
        {
            // Ignored editions contribute no processes.
            if (myEdition.AssemblyResult == ExecResultTypes.Ignore) return null;

            // Returns null when neither the main client nor any tool is selected. For example, a
            // main client marked Ignore and tools [Ignore] gives null.
            if ((myEdition.SelectedMainClient == null || myEdition.SelectedMainClient.SilentEdition == EditionTypes.Ignore) &&
                (myEdition.SelectedTools == null || myEdition.SelectedTools.Count == 0 || !myEdition.SelectedTools.Exists(cz => cz.SilentEdition != EditionTypes.Ignore)))
                return null;

            // Returns the application's full process list, not one filtered per tool.
            return myEdition.AppConfig.BizSoftware.ClientProcessNames;
        }

        /// <summary> 提示关闭正在运行的应用程序
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <param name="upgradeHintMethod">升级提示方法</param>
        /// <returns>应用程序是否仍在运行</returns>
        private bool ShowCloseClientHint(List<MUpgradeEdition> myEditions, AssemblyUpgradeHintEventHandle upgradeHintMethod)
        {
            // Only editions with something selected count toward the running check.
            List<string> myCollect = this.GetSilentClientProcess(myEditions);

            bool isRunning = this.JudgeBizClientRunning(myCollect);
            if (isRunning && upgradeHintMethod != null)
            {
                // The prompt receives false here, while ShowUpdateHintForm passes true.
                bool isContinue = upgradeHintMethod(Resources.H_317, false);
                if (isContinue)
                {
                    // Once the user agrees, the clients are killed and reported as no longer
                    // running.
                    this.KillClient(myCollect);
                    isRunning = false;
                }
            }

            // Returns true when clients are still running, either because the user declined or
            // because no hint method was given.
            return isRunning;
        }

        /// <summary> 等待应用程序退出后升级
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        private void DealWaitExitUpgrade(List<MUpgradeEdition> myEditions)
        {
            // The process list is taken once, before polling starts.
            List<string> myCollect = this.GetSilentClientProcess(myEditions);

            // Polls once a second on the calling thread with no timeout. IsWaitExit reflects the
            // latest check and is false on return.
            this.IsWaitExit = this.JudgeBizClientRunning(myCollect);
            while (this.IsWaitExit)
            {
                Thread.Sleep(1000);
                this.IsWaitExit = this.JudgeBizClientRunning(myCollect);
            }
        }

        /// <summary> 处理不升级
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        private void DealNoUpgrade(List<MUpgradeEdition> myEditions)
        {
            // Every main client and tool is logged as not upgraded, whatever its SilentEdition.
            foreach (MUpgradeEdition edition in myEditions)
            {
                if (edition.SelectedMainClient != null)
                    this.m_LogManager.AddComplateLog(string.Format(Resources.H_318, edition.SelectedMainClient.AssemblyName, edition.SelectedMainClient.AssemblyVersion));

                if (edition.SelectedTools != null)
                {
                    foreach (MAssembleInfo tool in edition.SelectedTools)
                        this.m_LogManager.AddComplateLog(string.Format(Resources.H_318, tool.AssemblyName, tool.AssemblyVersion));
                }
            }

            // Fills progress for all editions at once, for example 300 for three editions.
            this.m_LogManager.AddProgressValue(myEditions.Count * 100, BlockTypes.Single);
        }

        /// <summary> 处理立即升级
        /// </summary>
        /// <param name="myEditions">升级版本集合</param>
        /// <returns>是否继续升级</returns>
        private bool DealImmediatelyUpgrade(List<MUpgradeEdition> myEditions)
        {
            // Becomes true as soon as any edition keeps a main client or tool to apply.
            bool isContinue = false;
            // Progress starts at count*100 and is reduced by count*40 before reporting. Two
            // editions report 200-80=120.
            int progress = myEditions.Count * 100;

            foreach (MUpgradeEdition edition in myEditions)
            {
                // Ignored and failed editions are left out of the selection.
                if (edition.AssemblyResult == ExecResultTypes.Ignore || edition.IsException) continue;

                MUpgradeInfo info = edition.UpgradeInfo;
                MAssembleInfo mainClient = edition.SelectedMainClient;
                if (mainClient != null)
                {
                    switch (mainClient.SilentEdition)
                    {
                        // Normal keeps the files already downloaded.
                        case EditionTypes.Normal:
                            isContinue = true;
                            break;
                        // Previewed re-downloads the preview build with the non-ignored tools. The
                        // continue then moves to the next edition, skipping the tool pruning
                        // below.
                        case EditionTypes.Previewed:
                            string previewHint = string.Format(Resources.H_517, edition.AppConfig.ClientVersion, mainClient.AssemblyVersion);
                            this.m_LogManager.AddProccessLogContent(previewHint, LogStates.Info);

                            // 改为下载预览版本
                            List<MAssembleInfo> tools = null;
                            if (edition.SelectedTools != null)
                                tools = edition.SelectedTools.FindAll(cm => cm.SilentEdition != EditionTypes.Ignore);
                            edition.FileManager.DownloadFiles(info.ScriptBaseUrl, info.Previewed, tools);

                            isContinue = true;
                            continue;
                        // Ignore clears ClientAssembly so UpdateAssembly does not replace the main
                        // client. With no selected tools, the whole edition becomes Ignore.
                        case EditionTypes.Ignore:
                            this.m_LogManager.AddComplateLog(string.Format(Resources.H_318, mainClient.AssemblyName, mainClient.AssemblyVersion));
                            edition.FileManager.ClientAssembly = null;

                            if (edition.SelectedTools == null || edition.SelectedTools.Count == 0)
                            {
                                edition.AssemblyResult = ExecResultTypes.Ignore;
                                continue;
                            }
                            break;
                    }
                }

                // Removes tools the user ignored from FileFlowManage's list by AssemblyId. The i--
                // keeps the index on the element that shifted into the removed slot.
                if (edition.SelectedTools != null && edition.SelectedTools.Count > 0)
                {
                    // 移除不升级的工具
                    for (int i = 0; i < edition.FileManager.ToolAssemblyList.Count; i++)
                    {
                        MAssembleInfo tool = edition.FileManager.ToolAssemblyList[i];
                        bool isIgnore = edition.SelectedTools.Exists(cm => cm.SilentEdition == EditionTypes.Ignore && cm.AssemblyId == tool.AssemblyId);
                        if (isIgnore)
                        {
                            this.m_LogManager.AddComplateLog(string.Format(Resources.H_318, tool.AssemblyName, tool.AssemblyVersion));
                            edition.FileManager.ToolAssemblyList.RemoveAt(i);
                            i--;
                        }
                    }

                    // An edition with no main client to apply and no tools left becomes Ignore.
                    // Otherwise the upgrade continues.
                    if ((mainClient == null || mainClient.SilentEdition == EditionTypes.Ignore) && edition.FileManager.ToolAssemblyList.Count == 0)
                        edition.AssemblyResult = ExecResultTypes.Ignore;
                    else isContinue = true;
                }
            }

            progress -= myEditions.Count * 40;
            this.m_LogManager.AddProgressValue(progress, BlockTypes.Single);

            return isContinue;
        }


        /// <summary> 静默编码升级
        /// </summary>
        /// <param name="myEditions">升级物理集合</param>
        /// <param name="afterUpgradeCode">编码升级完毕</param>
        private void BeginSilentUpgradeCode(List<MUpgradeEdition> myEditions, CodeUpgradeEventHandle afterUpgradeCode)
        {
            // Collects success hints from editions whose code upgrade succeeded.
            List<MUpgradeHint> myCollect = new List<MUpgradeHint>();


            for (int i = 0; i < myEditions.Count; i++)
            {
                MUpgradeEdition edition = myEditions[i];
                // Runs each edition's code upgrade in list order.
                edition.CodeResult = this.BeginCodeUpgrade(edition);


                // 编码成功的收集起来；编码失败的从过程中剔除
                switch (edition.CodeResult)
                {
                    // A successful upgrade adds its hint only when GetCodeUpgradeSuccess returns
                    // one.
                    case ExecResultTypes.Success:
                        MUpgradeHint hint = edition.UpgradeInfo.GetCodeUpgradeSuccess();
                        if (hint == null) break;

                        myCollect.Add(hint);
                        break;
                    case ExecResultTypes.Failure:
                        // Removes the failed edition from the caller's list. The i-- makes the
                        // next edition take this index; for [A failed, B ok], A is removed at 0
                        // and B is then checked at 0.
                        myEditions.RemoveAt(i);
                        i--;
                        break;
                }
            }



            // 若有编码成功的，主动去刷新所有窗体
            if (myCollect.Count == 0) return;
            // The callback is invoked only when at least one hint was collected.
            if (afterUpgradeCode != null) afterUpgradeCode(myCollect);
        }


        /// <summary> 更新静默升级的强制版本号
        /// </summary>
        /// <param name="myEdition">组装版本</param>
        private void UpdateSilentForceVersion(MUpgradeEdition myEdition)
        {
            // Without a business database helper, nothing is recorded.
            if (myEdition.AppConfig.BizDBHelper == null) return;

            MAssembleInfo assemble = myEdition.SelectedMainClient;
            // A main client the user set to Ignore leaves the stored version type and force
            // version unchanged.
            if (assemble != null && assemble.SilentEdition != EditionTypes.Ignore)
            {
                myEdition.AppConfig.UpdateVersionType(assemble.Edition);
                if (assemble.Edition == EditionTypes.Normal && assemble.UpdgradeMode != UpgradeModes.NotifyControl)
                    myEdition.AppConfig.UpdateForceVersion(assemble.AssemblyVersion);

                if (BConfigInfo.UnifiedSetting.EnterpriseEditon)
                    myEdition.AppConfig.UpdateEnterpriseSign();
            }

            if (BConfigInfo.UnifiedSetting.EnterpriseEditon && myEdition.SelectedTools != null)
            {
                foreach (MAssembleInfo tool in myEdition.SelectedTools)
                {
                    // Ignored tools are not flagged with the enterprise sign.
                    if (tool.SilentEdition == EditionTypes.Ignore) continue;
                    myEdition.AppConfig.UpdateToolEnterpriseSign(tool.AssemblyId);
                }
            }
        }


        /// <summary> 静默启动软件升级
        /// </summary>
        /// <param name="myEdition">版</param>
        /// <returns>执行结果</returns>
        private ExecResultTypes BeginSoftwareUpgradeAssembly(MUpgradeEdition myEdition)
        {
            try
            {
                // 关闭所属的应用程序
                List<string> myCollect = this.GetSilentClientProcess(myEdition);
                // Closes the application's clients without asking. GetSilentClientProcess may
                // return null, which KillClient accepts.
                this.KillClient(myCollect);


                // Applies the downloaded main-client files.
                myEdition.AssemblyResult = myEdition.FileManager.UpdateAssembly(myEdition.UpgradeInfo);
                if (myEdition.AssemblyResult == ExecResultTypes.Success)
                    this.m_LogManager.AddComplateLog(string.Format(Resources.H_333, myEdition.AppConfig.AppTitle));


                // 重写日志和数据库
                if (myEdition.AssemblyResult != ExecResultTypes.Failure)
                    this.UpdateNormalForceVersion(myEdition);
                // The result line is written for every outcome returned by UpdateAssembly, while
                // stored versions are updated only when it did not fail.
                this.WriteUpgradeResult(myEdition);

                return myEdition.AssemblyResult;
            }
            catch (Exception ex)
            {
                // The exception is kept on the edition and Failure is returned instead of
                // rethrowing.
                myEdition.ExceptionInfo = ex;
                myEdition.AssemblyResult = ExecResultTypes.Failure;

                this.m_LogManager.AddExceptionLogContent(Resources.H_312, ex.ToString());
                return ExecResultTypes.Failure;
            }
        }


        /// <summary> 获取自升级模型
        /// </summary>
        /// <returns>自升级配置</returns>
        private MSelfUpgrade GetSelfUpgradeModel()
        {
            // A missing self-upgrade file is reported as a business exception.
            if (!File.Exists(BConfigInfo.UpgradeSelfFilePath))
                throw new ClientUpdateException(Resources.H_507, ExceptionTypes.BizDeal);
            byte[] content = File.ReadAllBytes(BConfigInfo.UpgradeSelfFilePath);


            // Deserialization failure is also turned into a business exception.
            MSelfUpgrade selfUpgrade = Serializer.DeserializeObjectFromXml<MSelfUpgrade>(content);
            if (selfUpgrade == null) throw new ClientUpdateException(ExceptionTypes.BizDeal, "不能识别的自升级配置");
            // Reopens the log by the stored LogId so these entries continue the run that requested
            // the self-upgrade.
            this.m_LogManager.InitLogModel(selfUpgrade.LogId);
            this.m_LogManager.AddProccessLogContent(Resources.H_508, LogStates.Info);


            // The temp directory and the file are deleted once read, so a second call finds no
            // file and throws.
            BConfigInfo.DeleteDirectory(BConfigInfo.MainAppConfig.UpgradeTempDir);
            File.Delete(BConfigInfo.UpgradeSelfFilePath);


            return selfUpgrade;
        }

        /// <summary> 获取自升级XML配置
        /// </summary>
        /// <param name="myUpgrades">升级模型列表</param>
        private void CreateSelfUpgradeHint(List<MUpgradeEdition> myEditions)
        {
            // 由于主程序只有1个 所以查询第一个存在自升级的信息
            MUpgradeEdition myEdition = myEditions.Find(cn => cn.AssemblyResult == ExecResultTypes.WaitExit);
            // The file template comes from the first WaitExit edition's FileManager. If no edition
            // waits, or it has no template, no file is written.
            if (myEdition == null) return;


            MSelfUpgrade selfUpgrade = myEdition.FileManager.SelfUpgrade;
            if (selfUpgrade == null) return;


            List<MSelfUpgradeInfo> myCollect = new List<MSelfUpgradeInfo>();
            foreach (MUpgradeEdition edition in myEditions)
            {
                // Skips editions without info, those whose code failed, and those whose files were
                // neither applied nor deferred.
                if (edition.UpgradeInfo == null) continue;


                // 升级结果    代码不成功    文件没升级
                if (edition.CodeResult == ExecResultTypes.Failure ||
                    (edition.AssemblyResult != ExecResultTypes.Success && edition.AssemblyResult != ExecResultTypes.WaitExit))
                    continue;


                MSelfUpgradeInfo self = new MSelfUpgradeInfo();
                self.AppType = edition.UpgradeInfo.AppConfig.AppType;
                self.IsUpgradeScript = edition.UpgradeInfo.AppConfig.IsUpdateScript;

                // Code counts as upgraded only when it came without a warning.
                if (edition.UpgradeInfo.CodeInfo != null && !edition.UpgradeInfo.IsCodeUpgradeWarning)
                {
                    self.IsUpgradeCode = true;
                    self.CodeVersion = edition.UpgradeInfo.CodeInfo.CodeVersion;
                }
                FileFlowManage fileManager = edition.FileManager;
                // Files count as upgraded when a main client or any tool remains. The version
                // falls back to the installed ClientVersion for tools-only upgrades.
                if (fileManager.ClientAssembly != null ||
                    (fileManager.ToolAssemblyList != null && fileManager.ToolAssemblyList.Count > 0))
                {
                    self.IsUpgradeAssembly = true;
                    if (fileManager.ClientAssembly != null)
                        self.AssemblyVersion = fileManager.ClientAssembly.AssemblyVersion;
                    else self.AssemblyVersion = edition.AppConfig.ClientVersion;
                }


                // An edition whose hint comes back null is left out of the file.
                self.UpgradeHint = this.m_HintManager.GetSelfUpgradeHint(self, fileManager);
                if (self.UpgradeHint == null) continue;
                myCollect.Add(self);
            }
            selfUpgrade.AppCollection = myCollect;

            // Overwrites the self-upgrade file with the template plus the collected entries.
            byte[] content = Serializer.SerializeObjectToXml<MSelfUpgrade>(selfUpgrade);
            File.WriteAllBytes(BConfigInfo.UpgradeSelfFilePath, content);
        }

        /// <summary> 获取自升级XML配置
        /// <para />
        /// 只限于在导入升级包的时候，由于上级是工具箱，无法进行自升级。
        /// </summary>
        /// <param name="myModels">导入包集合</param>
        private void CreateSelfUpgradeHint(List<MImportPackage> myPackages)
        {
            // Uses the template from the first package that returned WaitExit; if there is none,
            // nothing is written.
            MImportPackage myPackage = myPackages.Find(co => co.ImportResult == ExecResultTypes.WaitExit);
            if (myPackage == null) return;


            MSelfUpgrade selfUpgrade = myPackage.FileManager.SelfUpgrade;
            if (selfUpgrade == null) return;


            List<MSelfUpgradeInfo> myCollect = new List<MSelfUpgradeInfo>();
            foreach (MImportPackage myModel in myPackages)
            {
                // Merges packages into one entry per application type. A code package sets the
                // code version and a file package sets the assembly version, and a later package
                // of the same kind overwrites the earlier version.
                MSelfUpgradeInfo my = myCollect.Find(mySub => mySub.AppType == myModel.AppConfig.AppType);
                if (my == null)
                {
                    my = new MSelfUpgradeInfo();
                    my.AppType = myModel.AppConfig.AppType;

                    myCollect.Add(my);
                }

                if (myModel.IsCodePackage)
                {
                    my.IsUpgradeCode = true;
                    my.CodeVersion = myModel.PackageVersion;
                }
                else
                {
                    my.IsUpgradeAssembly = true;
                    my.AssemblyVersion = myModel.PackageVersion;
                }
            }
            // Every package is included here regardless of its own ImportResult, and every entry
            // receives a hint.
            myCollect.ForEach(mySub => mySub.UpgradeHint = this.m_HintManager.GetSelfUpgradeHint(mySub));
            selfUpgrade.AppCollection = myCollect;


            byte[] content = Serializer.SerializeObjectToXml<MSelfUpgrade>(selfUpgrade);
            File.WriteAllBytes(BConfigInfo.UpgradeSelfFilePath, content);
        }

        /// <summary> 写自升级结果
        /// <para />
        /// 只限于自软件升级的时候，提示用户升级信息
        /// </summary>
        /// <param name="myModel">自升级配置</param>
        private void WriteSelfUpgradeResult(MSelfUpgrade myModel)
        {
            // Logs one completion line per application in the self-upgrade file.
            this.m_LogManager.AddProccessLogContent(Resources.H_011, LogStates.Info);
            foreach (MSelfUpgradeInfo info in myModel.AppCollection)
            {
                // Application types that are no longer configured are skipped.
                if (!BConfigInfo.AppCollection.ContainsKey(info.AppType)) continue;
                MAppConfig appConfig = BConfigInfo.AppCollection[info.AppType];


                string result = string.Empty;
                // The line is built like WriteUpgradeResult: script parameters, then code version,
                // then assembly version, wrapped with the title.
                if (info.IsUpgradeScript)
                {
                    MUpgradeParams guidParams = appConfig.GetScriptParams();
                    result = string.Format(Resources.H_330, guidParams.ParamsValue);
                }

                if (info.IsUpgradeCode)
                    result += string.Format(Resources.H_328, info.CodeVersion);
                if (info.IsUpgradeAssembly)
                    result += string.Format(Resources.H_329, info.AssemblyVersion);

                result = string.Format(Resources.H_313, appConfig.AppTitle, result);
                this.m_LogManager.AddComplateLog(result);
            }
        }


        /// <summary> 导入代码
        /// </summary>
        /// <param name="myModel">升级模型</param>
        /// <param name="myUpgrades">升级模型集合</param>
        /// <returns>导入结果</returns>
        private ExecResultTypes ImportPackageOfCode(MUpgradeInfo myModel, CodeUpgradeEventHandle afterUpgradeCode)
        {
            // BCodeManage applies the code from the package and reports into the shared log.
            BCodeManage bCodeManage = new BCodeManage(this.m_LogManager, myModel.AppConfig);
            ExecResultTypes result = bCodeManage.BeginImportCode(myModel);

            // The callback runs only on success and only when one was given.
            if (result == ExecResultTypes.Success && afterUpgradeCode != null)
            {
                List<MUpgradeHint> myCollect = new List<MUpgradeHint>();
                myCollect.Add(myModel.GetCodeUpgradeSuccess());
                // Refreshes the stored version before the callback, so handlers see the new
                // version.
                myModel.AppConfig.RefreshVersion();

                afterUpgradeCode(myCollect);
            }


            return result;
        }

        /// <summary> 导入文件包
        /// </summary>
        /// <param name="myModel">升级模型</param>
        /// <param name="myPackage">升级包</param>
        /// <param name="upgradeHintMethod">升级提示方法</param>
        /// <returns>导入结果</returns>
        private ExecResultTypes ImportPackageOfAssembly(MUpgradeInfo myModel, MImportPackage myPackage, UpgradeHintEventHandle upgradeHintMethod)
        {
            // When the package brings no needed file upgrade, its temp directory is removed,
            // progress advances by 80 in the code block, and None is returned.
            myModel.IsNeedUpgradeAssembly = this.m_VerifyManager.IsNeedUpgradeFileOfNormal(myModel, myModel.AppConfig);
            if (!myModel.IsNeedUpgradeAssembly)
            {
                // 移除临时文件
                BConfigInfo.DeleteDirectory(BConfigInfo.PackageTempDir);


                this.m_LogManager.AddComplateLog(Resources.H_512);
                this.m_LogManager.AddProgressValue(80, BlockTypes.Code);
                return ExecResultTypes.None;
            }


            // 把文件从升级包中读出来
            FileFlowManage fileManager = new FileFlowManage(this.m_LogManager, myModel.AppConfig);
            myPackage.FileManager = fileManager;
            // Files are read from the package instead of being downloaded.
            fileManager.ImportPackage(myModel.Official, myModel.Tools);


            // 当主客户端的代码已经被更新了，就关闭与之绑定的应用程序
            bool isContinue = this.IsContinuePackageUpgradeAssembly(myPackage, upgradeHintMethod);
            // A declined prompt completes progress and returns Warning without applying the files.
            if (!isContinue)
            {
                this.m_LogManager.AddProgressValue(0, BlockTypes.Complate);
                return ExecResultTypes.Warning;
            }


            // 开始处理
            ExecResultTypes result = fileManager.UpdateAssembly(myModel);
            // Both applied and deferred results refresh the stored client and tool versions.
            if (result == ExecResultTypes.Success || result == ExecResultTypes.WaitExit)
            {
                this.m_LogManager.AddComplateLog(Resources.H_490);

                myModel.AppConfig.RefreshVersion();
                myModel.AppConfig.RefreshToolVersion(myModel.Tools);
            }

            // 移除临时文件
            BConfigInfo.DeleteDirectory(BConfigInfo.PackageTempDir);

            // The temp directory is removed on every path that reaches here.
            return result;
        }

        /// <summary> 是否继续执行文件包的覆盖
        /// </summary>
        /// <param name="myPackage">升级包</param>
        /// <param name="upgradeHintMethod">升级提示方法</param>
        /// <returns>是否继续覆盖</returns>
        private bool IsContinuePackageUpgradeAssembly(MImportPackage myPackage, UpgradeHintEventHandle upgradeHintMethod)
        {
            // Uses the application's full process list, unfiltered.
            List<string> myCollect = myPackage.AppConfig.BizSoftware.ClientProcessNames;

            // Checks whether any of the application's clients is running.
            bool isRunning = this.JudgeBizClientRunning(myCollect);
            bool isContinue = true;
            if (isRunning)
            {
                // With no hint method, running clients are killed without asking.
                if (upgradeHintMethod != null)
                    isContinue = upgradeHintMethod();

                if (isContinue) this.KillClient(myCollect);
            }

            // A declined prompt is logged before the import of this package stops.
            if (!isContinue)
            {
                this.m_LogManager.AddComplateLog(Resources.H_310);
                return false;
            }
            return true;
        }


        /// <summary> 根据升级参数删除升级日志
        /// </summary>
        /// <param name="startMode">升级方式</param>
        private void DeleteExpireLog(StartModes startMode)
        {
            // Log cleanup runs only for a normal start.
            if (startMode != StartModes.NormalStart) return;


            try
            {
                // ClearExpireLog removes old logs before the new request log is opened.
                this.m_LogManager.ClearExpireLog();
            }
            catch (Exception ex)
            {
                // A cleanup failure is appended to a fixed file under the run directory, with the
                // timestamp formatted as yyyy-MM-dd HH:mm:ss.
                string logPath = string.Format(@"{0}Logs\Upgrade-Exception.log", BConfigInfo.RunDirectory, DateTime.Now);
                string logContent = string.Format("{0:yyyy-MM-dd HH:mm:ss}\r\n\t{1}\r\n\r\n", DateTime.Now, ex.ToString());

                File.AppendAllText(logPath, logContent);
            }
        }


        /// <summary> 判断客户端是否正在运行
        /// </summary>
        /// <param name="myCollect">进程集合</param>
        /// <returns>是否正在运行</returns>
        private bool JudgeBizClientRunning(List<string> myCollect)
        {
            // A null list counts as not running, and so does an empty one.
            if (myCollect == null) return false;

            foreach (string client in myCollect)
            {
                // 通过进程名称判断
                if (client.EndsWith(".exe"))
                {
                    // GetProcessesByName takes names without the extension, so "App.exe" becomes
                    // "App". EndsWith is case-sensitive, so a name ending in ".EXE" takes the
                    // file-lock branch.
                    string clientName = client.Replace(".exe", string.Empty);

                    Process[] processes = Process.GetProcessesByName(clientName);
                    // The first matching process is enough to report the clients as running.
                    if (processes.Length != 0) return true;
                }
                // 通过文件是否被锁住判断
                else
                {
                    // Any other entry is treated as a file path, and a client counts as running if
                    // any process holds a lock on that file.
                    List<Process> lockingProcesses = Common.IO.FileInfo.GetLockingProcess(client);
                    if (lockingProcesses != null && lockingProcesses.Count > 0) return true;
                }
            }

            return false;
        }

        /// <summary> 关闭客户端
        /// </summary>
        /// <param name="myCollect">进程集合</param>
        private void KillClient(List<string> myCollect)
        {
            // A null list kills nothing.
            if (myCollect == null) return;

            foreach (string client in myCollect)
            {
                Process[] process = null;

                // 通过进程名称判断
                if (client.EndsWith(".exe"))
                {
                    // Executable names are matched by process name with the extension removed.
                    string clientName = client.Replace(".exe", string.Empty);

                    process = Process.GetProcessesByName(clientName);
                }
                // 通过文件是否被锁住判断
                else
                {
                    // Path entries kill every process that locks the file.
                    List<Process> lockingProcesses = Common.IO.FileInfo.GetLockingProcess(client);
                    process = lockingProcesses.ToArray();
                }


                // Each Kill failure is ignored so the remaining processes are still attempted.
                // Kill does not wait for the process to exit.
                foreach (Process pc in process)
                {
                    try
                    {
                        pc.Kill();
                    }
                    catch { }
                }
            }
        }


        #endregion
    }
}
