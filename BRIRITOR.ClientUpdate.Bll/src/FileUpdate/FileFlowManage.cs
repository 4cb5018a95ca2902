/*
 * Runs one upgrade pass for a client application and its tools. It first decides whether anything
 * is selected, then fetches files into temp directories (by download or by package import) and
 * finally copies them into the client root, writing local policy files along the way.
 * DownloadFiles or ImportPackage fill the shared fields (the script versions, the main client file
 * list and the tool list), and UpdateAssembly reads them later, so one of those two must run
 * first. Script work goes to ScriptFlowManage and file transfer to AssemblyDownload. Progress is
 * reported in fixed blocks (15 and 5 while fetching, 10, 20 and 10 while updating), and each block
 * is still added when its item is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using BRIRITOR.ClientUpdate.Bll.FileDownload;
using BRIRITOR.ClientUpdate.Bll.Implement;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Bll.ScriptUpdate;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log.ClientProvideLib;
using BRIRITOR.ClientUpdate.Bll.Properties;

namespace BRIRITOR.ClientUpdate.Bll.FileUpdate
{
    /// <summary>
    /// 程序集升级流程管理
    /// </summary>
    internal class FileFlowManage
    {
        #region ==Field 字段===============================================

        /// <summary>
        /// 升级日志管理器
        /// </summary>
        BUpgradeLogManage m_LogManager;

        /// <summary>
        /// 当前程序配置
        /// </summary>
        MAppConfig m_AppConfig;

        /// <summary>
        /// 本地数据脚本版本
        /// </summary>
        int m_LocalScriptVersion;

        /// <summary>
        /// 最新数据脚本版本
        /// </summary>
        int m_LatestScriptVersion;

        /// <summary>
        /// 判断是否需要升级数据脚本
        /// </summary>
        bool m_IsNeedUpgradeScript;

        /// <summary>
        /// 升级客户端主程序集
        /// </summary>
        MAssembleInfo m_ClientAssembly;
        
        /// <summary>
        /// 针对主程序，本次需要升级的文件集合
        /// </summary>
        List<MAssembleFile> m_UpdateClientFiles;

        /// <summary>
        /// 升级工具程序集集合
        /// </summary>
        List<MAssembleInfo> m_ToolAssemblyList;

        /// <summary>
        /// 数据脚本管理器
        /// </summary>
        ScriptFlowManage m_ScriptManager;

        /// <summary>
        /// 程序集下载管理器
        /// </summary>
        AssemblyDownload m_FileManager;

        #endregion
       
        #region ==Constructor 构造函数=========================================

        /// <summary>
        /// 构造函数
        /// </summary>
        public FileFlowManage(BUpgradeLogManage logManager, MAppConfig appConfig)
        {
            m_LogManager = logManager;
            m_AppConfig = appConfig;
            // Both helpers get the same log manager and config as this class, so their log lines
            // and progress values land in the same upgrade log.
            m_ScriptManager = new ScriptFlowManage(m_LogManager, appConfig);
            m_FileManager = new AssemblyDownload(m_LogManager, appConfig);           
        }



        #endregion


        #region ==Property 属性================================================

        /// <summary>
        /// 升级客户端主程序
        /// </summary>
        public MAssembleInfo ClientAssembly
        {
            get { return m_ClientAssembly; }
            set
            {
                // Setting null also drops the pending file list, so UpdateAssembly skips the main
                // client copy and CreateSelfUpgradeFile returns false; setting a non-null value
                // leaves the list as it was.
                m_ClientAssembly = value;
                if(m_ClientAssembly == null)
                    m_UpdateClientFiles = null;
            }
        }

        /// <summary>
        /// 升级工具集合
        /// </summary>
        public List<MAssembleInfo> ToolAssemblyList
        {
            // Null until DownloadAssemblyFiles or ImportPackage assigns a fresh list;
            // UpdateAssembly iterates it to copy each tool.
            get { return m_ToolAssemblyList; }
        }
        /// <summary>
        /// 是否包含本地升级配置文件
        /// </summary>
        public MSelfUpgrade SelfUpgrade
        {
            // Assigned only by CreateSelfUpgradeFile when upgrade-directory files are found, and
            // stays null otherwise.
            get;
            private set;
        }

        #endregion
        

        #region ==Methods 方法===============================================

        /// <summary>
        /// 请求信息有指定最终版时，直接比较需要升级的程序集
        /// </summary>
        public bool JudgeNeedUpgradeAssembly(MUpgradeEdition myEdition)
        {
            // With no main client and no tools selected, a completion entry is logged and false
            // tells the caller there is nothing to do; a null myEdition would throw here.
            if (myEdition.SelectedMainClient == null && (myEdition.SelectedTools == null || myEdition.SelectedTools.Count == 0))
            {
                m_LogManager.AddComplateLog(Resources.H_512);
                return false;
            }

            m_LogManager.AddProccessLogContent(string.Format(Resources.H_510, myEdition.AppConfig.AppTitle), LogStates.Success);


            string msg = String.Empty;
            if (myEdition.SelectedMainClient != null)
            {
                // The configured local version and the selected version appear only in the log
                // text; no version comparison affects the return value.
                msg = string.Format(Resources.H_513, m_AppConfig.ClientVersion, myEdition.SelectedMainClient.AssemblyVersion);
                m_LogManager.AddProccessLogContent(msg, LogStates.Success);
            }

            if (myEdition.SelectedTools != null && myEdition.SelectedTools.Count > 0)
            {
                foreach (MAssembleInfo tool in myEdition.SelectedTools)
                {
                    string toolVersion = GetToolVersion(tool.AssemblyId);
                    msg = string.Format(Resources.H_514, tool.AssemblyName, toolVersion, tool.AssemblyVersion);
                    m_LogManager.AddProccessLogContent(msg, LogStates.Success);
                }
            }

            // True whenever at least one main client or tool is selected.
            return true;
        }

        /// <summary>
        /// 下载最终版的程序集文件
        /// </summary>
        public void DownloadFiles( string scriptUrl, MAssembleInfo mainClient, List<MAssembleInfo> toolCollection)
        {
            m_ClientAssembly = mainClient;
            // Scripts are handled only on the main client or when the enterprise edition setting
            // is off; otherwise the script fields keep whatever values they already had.
            if (BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient || !BConfigInfo.UnifiedSetting.EnterpriseEditon)
            {
                // 下载并升级数据脚本
                m_LatestScriptVersion = GetLatestScriptVersion(mainClient, toolCollection);
                // Besides the decision, the call returns the local script version through the out
                // parameter, which later feeds the log text and the download range.
                m_IsNeedUpgradeScript = m_ScriptManager.JudgeNeedUpgradeScript(m_LatestScriptVersion, out m_LocalScriptVersion);
                if (m_IsNeedUpgradeScript)
                {
                    string msg = string.Format(Resources.H_407, m_AppConfig.AppTitle, m_LocalScriptVersion, m_LatestScriptVersion);
                    m_LogManager.AddProccessLogContent(msg, LogStates.Success);

                    // The script is only fetched here; it is applied later by UpdateScript at the
                    // start of UpdateAssembly.
                    m_ScriptManager.DownloadScript(scriptUrl, m_LocalScriptVersion, m_LatestScriptVersion);
                }
            }

            // 下载工具包中的每一个工具的程序集
            DownloadAssemblyFiles(toolCollection);
        }

        /// <summary> 
        /// 导入升级包
        /// </summary> 
        public void ImportPackage(MAssembleInfo mainClient, List<MAssembleInfo> toolCollection)
        {
            m_ClientAssembly = mainClient;
            // Same script decision as DownloadFiles, but the script is read from the imported
            // package instead of a URL.
            if (BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient || !BConfigInfo.UnifiedSetting.EnterpriseEditon)
            {
                // 下载并升级数据脚本
                m_LatestScriptVersion = GetLatestScriptVersion(mainClient, toolCollection);
                m_IsNeedUpgradeScript = m_ScriptManager.JudgeNeedUpgradeScript(m_LatestScriptVersion, out m_LocalScriptVersion);
                if (m_IsNeedUpgradeScript)
                {
                    string msg = string.Empty;
                    msg = string.Format(Resources.H_342, m_LocalScriptVersion, m_LatestScriptVersion);
                    m_LogManager.AddProccessLogContent(msg, LogStates.Success);
                    m_ScriptManager.ImportScript(m_LocalScriptVersion, m_LatestScriptVersion);
                }
            }
            m_LogManager.AddProccessLogContent(Resources.H_343, LogStates.Info);

            // 下载最新的程序集文件
            if(m_ClientAssembly != null)
            {
                // Import places the main client files in AssemblyTempDir and consumes the 15-unit
                // progress block that the else branch adds directly.
                m_UpdateClientFiles = m_FileManager.Import(mainClient, m_AppConfig.AssemblyTempDir, false, 15);                
            }
            else 
            {
                m_UpdateClientFiles = null;
                // Adding the same 15 units keeps the progress total unchanged when no main client
                // is part of the package.
                m_LogManager.AddProgressValue(15, BlockTypes.Single);
            }

            // 拷贝工具集合到工具指定的临时目录中
            m_ToolAssemblyList = new List<MAssembleInfo>();
            if (toolCollection != null && toolCollection.Count > 0)
            {
                // The 5-unit tool block is split evenly: with 4 tools each Import call gets 1.25
                // units.
                float curTool = 5f / toolCollection.Count;
                foreach (MAssembleInfo tool in toolCollection)
                {
                    // Each tool gets a subfolder named after its id; plain concatenation means
                    // ToolTempDir must already end with a separator.
                    string toolTempDir = m_AppConfig.ToolTempDir + tool.AssemblyId + @"\";
                    m_ToolAssemblyList.Add(tool);
                    List<MAssembleFile> items = m_FileManager.Import(tool, toolTempDir, true, curTool);
                    // The imported file list is stored on the tool so UpdateAssembly can copy
                    // exactly these files later.
                    tool.Items = items;
                    BUpdateResultLog.EndToolUpdate(tool, items);
                }
            }
            else
                m_LogManager.AddProgressValue(5, BlockTypes.Single);

            m_LogManager.AddProccessLogContent(Resources.H_345, LogStates.Info);
        }

        /// <summary> 
        /// 同步企业版客户端的升级通知文件 
        /// </summary> 
        public void SyncUnifiedUpgradeFile(MAssembleInfo mainClient, List<MAssembleInfo> toolCollection)
        { 
            // Only policy files are fetched here, not assembly files; the local policy records are
            // then rewritten from them.
            if (mainClient != null) 
            { 
                m_FileManager.DownloadPolicyFile(UpgradeTarget.MainClient, mainClient, m_AppConfig.AssemblyTempDir);
                CreateAssemblyPolity(mainClient);
            }

            if (toolCollection != null && toolCollection.Count > 0) 
            {
                foreach (MAssembleInfo tool in toolCollection) 
                { 
                    string toolTempDir = m_AppConfig.ToolTempDir + tool.AssemblyId + @"\";
                    // The information returned by DownloadPolicyFile, not the input tool, is what
                    // the local policy file is built from.
                    MAssembleInfo policyFile = m_FileManager.DownloadPolicyFile(UpgradeTarget.Tool, tool, toolTempDir); 
                    CreateToolPolity(policyFile, toolTempDir);
                }
            }
            //根据配置参数，移除下载的临时文件 
            BConfigInfo.DeleteDirectory(m_AppConfig.UpgradeTempDir);
        }

        /// <summary>
        /// 升级程序集
        /// </summary>
        public ExecResultTypes UpdateAssembly(MUpgradeInfo myUpgradeInfo)
        {
            // The script is applied before any file is moved; a failure returns before the client
            // or tools are touched.
            if (m_IsNeedUpgradeScript)
            {
                bool scriptUpdated = m_ScriptManager.UpdateScript(m_LatestScriptVersion);
                if (!scriptUpdated)
                    return ExecResultTypes.Failure; // 更新数据脚本异常
            }

             // 移动升级主客户端
             m_LogManager.AddProgressValue(10, BlockTypes.Single);
             m_LogManager.AddProccessLogContent(string.Format(Resources.H_505, m_AppConfig.AppTitle), LogStates.Info);
            
            // Null means no main client this run (or ClientAssembly was set to null), so only the
            // 20-unit block is added.
            if(m_UpdateClientFiles != null)
            {
                List<MAssembleFile> fileList = m_UpdateClientFiles;

                // For the main app, files under the upgrade directory are left out here;
                // CreateSelfUpgradeFile gathers them as self-upgrade items instead.
                if (m_AppConfig.IsMainApp)
                    fileList = m_UpdateClientFiles.FindAll(delegate(MAssembleFile myModel)
                    {  return !myModel.RelationPath.StartsWith(BConfigInfo.UpgradeDirectoryName); });

                // When IsMainApp is false, fileList is the stored list itself, so the reordering
                // below also changes m_UpdateClientFiles; FindAll gives a new list.
                MAssembleFile myMainFile = fileList.Find(delegate(MAssembleFile mySub) 
                { return mySub.FileName == m_AppConfig.ClientXmlConfig.ClientMainName; });
                
                if (myMainFile != null)
                {
                    // Moving the client main file to the end makes it the last file replaced:
                    // [a.dll, Main, b.dll] becomes [a.dll, b.dll, Main].
                    fileList.Remove(myMainFile);
                    fileList.Add(myMainFile);
                }

                BeginUpdateAssemblyFile(m_AppConfig.AssemblyTempDir, m_AppConfig.BizClientRoot, fileList, 20);

                // The policy is written after the copy and needs Client.xml still present in
                // AssemblyTempDir.
                CreateAssemblyPolity(m_ClientAssembly);
            }
            else
                m_LogManager.AddProgressValue(20, BlockTypes.Single);

            // 移动工具集
            if(m_ToolAssemblyList != null && m_ToolAssemblyList.Count > 0)
            {
                // The 10-unit tool block is split evenly: 3 tools get about 3.33 units each.
                float curTool = 10f / m_ToolAssemblyList.Count;
                foreach (MAssembleInfo tool in m_ToolAssemblyList)
                {
                    string myTempDir = m_AppConfig.ToolTempDir + tool.AssemblyId + @"\";
                    string myTargetDir = m_AppConfig.BizClientRoot + tool.RelationDir;
                    // A tool RelationDir leading outside BizClientRoot throws IOException here,
                    // which ends the whole update before any later tool is copied.
                    EnsureInsideDirectory(m_AppConfig.BizClientRoot, myTargetDir);
                    BeginUpdateAssemblyFile(myTempDir, myTargetDir, tool.Items, curTool);

                    CreateToolPolity(tool, myTempDir);
                }
            }
            else
                m_LogManager.AddProgressValue(10,  BlockTypes.Single);

            // 创建本地资源文件，并结束任务
            bool existSelfUpgrade = CreateSelfUpgradeFile(myUpgradeInfo, m_AppConfig.AssemblyTempDir);
            // Without self-upgrade items the temp tree is deleted and the run ends with Success;
            // otherwise the temp tree is kept, because SelfUpgrade.UpgradeTempDir points into it,
            // and WaitExit is returned.
            if (!existSelfUpgrade)
            {
                BConfigInfo.DeleteDirectory(m_AppConfig.UpgradeTempDir);
                return ExecResultTypes.Success; // 成功完成
            }

            return ExecResultTypes.WaitExit; // 自升级包装异常
        }


        #region ==Private 私有方法=============================================

        /// <summary>
        /// 获取脚本版号
        /// </summary>
        private int GetScriptVersion(MUpgradeInfo model, MAssembleInfo myUpgradeAssemble)
        {
            // Result is the largest script version among the given assembly and all tools in the
            // model, and 0 when neither exists; int.Parse throws on non-numeric text. Example:
            // assembly "3", tools "5" and "2" give 5.
            int scriptVersion = 0;
            if (myUpgradeAssemble != null)
                scriptVersion = int.Parse(myUpgradeAssemble.ScriptVersion);

            if(model.Tools != null)
            {
                foreach (MAssembleInfo tool in model.Tools)
                {
                    int curVersion = int.Parse(tool.ScriptVersion);
                    scriptVersion = Math.Max(scriptVersion, curVersion);
                }
            }
            return scriptVersion;
        }

        /// <summary>
        /// 获取指定版本的升级工程信息
        /// </summary>
        private MAssembleInfo GetUpgradeAssembly(MUpgradeInfo model, EditionTypes myEdition)
        {
            // An edition not covered by the switch returns null.
            MAssembleInfo myUpgradeAssemble = null;
            switch (myEdition)
            {
                case EditionTypes.Beta://最新版
                    myUpgradeAssemble = model.Beta;
                    break;
                case EditionTypes.Previewed:
                    myUpgradeAssemble = model.Previewed;
                    break;
                case EditionTypes.Official:
                    myUpgradeAssemble = model.Official;
                    break;
            }
            return myUpgradeAssemble;
        }

        /// <summary>
        /// 下载单工程的程序集文件
        /// </summary>
        private void DownloadAssemblyFiles(List<MAssembleInfo> toolCollection )
        {
            // Download path: each item first gets its policy file, then its files, whose progress
            // comes out of the 15 and 5 unit blocks.
            m_LogManager.AddProccessLogContent(string.Format(Resources.H_503, m_AppConfig.AppTitle), LogStates.Info);
            if (m_ClientAssembly != null) 
            { 
                // 下载主客户端的程序集文件
                m_ClientAssembly = m_FileManager.DownloadPolicyFile(UpgradeTarget.MainClient, m_ClientAssembly, m_AppConfig.AssemblyTempDir);
                m_UpdateClientFiles = m_FileManager.Download(m_ClientAssembly, m_AppConfig.AssemblyTempDir, false, 15);

                BUpdateResultLog.EndAssemblyUpdate(m_UpdateClientFiles);
            }
            else 
            {
                m_UpdateClientFiles = null;
                m_LogManager.AddProgressValue(15, BlockTypes.Single);
            }

            // 下载工具集合
            m_ToolAssemblyList = new List<MAssembleInfo>();
            if (toolCollection != null && toolCollection.Count > 0) 
            { 
                // Same even split as in ImportPackage: 2 tools get 2.5 units each.
                float curTool = 5f / toolCollection.Count;
                foreach (MAssembleInfo tool in toolCollection)
                {
                    string userTempDir = m_AppConfig.ToolTempDir + tool.AssemblyId + @"\";
                    MAssembleInfo informationResult = m_FileManager.DownloadPolicyFile(UpgradeTarget.Tool, tool, userTempDir); 
                    // The downloaded information, not the caller's tool object, is what
                    // UpdateAssembly iterates later.
                    m_ToolAssemblyList.Add(informationResult);
                    List<MAssembleFile> toolFiles = m_FileManager.Download(informationResult, userTempDir, true, curTool); 
                    informationResult.Items = toolFiles;
                    BUpdateResultLog.EndToolUpdate(informationResult, toolFiles);
                }
            }
            else 
            {
                m_LogManager.AddProgressValue(5, BlockTypes.Single);
            }

            m_LogManager.AddProccessLogContent(string.Format(Resources.H_506, m_AppConfig.AppTitle), LogStates.Info);
            m_LogManager.AddProccessLogContent(Resources.H_011, LogStates.Info);
        }


        /// <summary>
        /// 获取最新脚本版本
        /// </summary>
        private int GetLatestScriptVersion(MAssembleInfo mainClient, List<MAssembleInfo> toolCollection)
        {
            // Takes the maximum script version over the main client and all tools, 0 when neither
            // is given; JudgeNeedUpgradeScript compares this against the local version. Example:
            // client "7", tools "4" and "9" give 9.
            int scriptVersion = 0;
            if (mainClient != null) 
                scriptVersion = int.Parse(mainClient.ScriptVersion);
            if (toolCollection != null) 
            {
                foreach (MAssembleInfo tool in toolCollection) { int curVersion = int.Parse(tool.ScriptVersion); scriptVersion = Math.Max(scriptVersion, curVersion); }
            }
            return scriptVersion;
        }

        /// <summary>
        /// 返回指定的工具升级版本
        /// </summary>
        private string GetToolVersion(string toolId)
        {
            // Returned unchanged when the config has no tool collection or no tool with this id.
            string toolVersion = "0.0.0.0";
            if (m_AppConfig.ToolCollection != null)
            {
                MToolDefine toolDefine = m_AppConfig.ToolCollection.Find(delegate(MToolDefine myModel)
                { return myModel.ToolId == toolId; });

                if (toolDefine != null) toolVersion = toolDefine.AssemblyVersion;
            }
            return toolVersion;
        }



        /// <summary>
        /// 创建客户端主程序集的本地策略文件
        /// </summary>
        private void CreateAssemblyPolity(MAssembleInfo myClient)
        {
            // The policy directory is created on demand so the two file writes below have a
            // target.
            if (!Directory.Exists(m_AppConfig.AssemblyPolicyDir))
                Directory.CreateDirectory(m_AppConfig.AssemblyPolicyDir);

            byte[] bb = null;
            using (MemoryStream ms = new MemoryStream())
            {
                // The encoder writes no byte order mark, so Model.xml starts directly with the XML
                // declaration.
                using (XmlTextWriter myxmltw = new XmlTextWriter(ms, new UTF8Encoding(false)))
                {
                    myxmltw.Namespaces = true;
                    myxmltw.Formatting = Formatting.Indented;

                    //xml文件的开头部分
                    myxmltw.WriteStartDocument();

                    myxmltw.WriteStartElement("Update");
                    myxmltw.WriteStartElement("AssemblyItem");
                    myxmltw.WriteElementString("AssemblyName", myClient.AssemblyName);
                    myxmltw.WriteElementString("AssemblyVersion", myClient.AssemblyVersion);
                    myxmltw.WriteElementString("AssemblyLogUrl", myClient.AssemblyLogUrl);
                    myxmltw.WriteElementString("UpgradeContent", myClient.UpgradeContent);

                    myxmltw.WriteEndElement();
                    myxmltw.WriteEndElement();
                    myxmltw.WriteEndDocument();
                    myxmltw.Flush();
                    myxmltw.Close();
                }
                // ToArray still works after the writer has closed the MemoryStream, which is why
                // the bytes are taken only here.
                bb = ms.ToArray();
                ms.Close();
            }


            //将数据流写入XML文件
            string xmlModelPath = m_AppConfig.AssemblyPolicyDir + "Model.xml";
            // Model.xml is overwritten on every call and holds the client's name, version, log URL
            // and upgrade content.
            File.WriteAllBytes(xmlModelPath, bb);


            // 拷贝 配置文件 Client.xml 至 "RJCustom/ClientUpdate/PolicyConfig/Assembly" 文件下
            // 为单独从客户端更新服务器 升级客户端
            string myTempFile = m_AppConfig.AssemblyTempDir + "Client.xml";
            string myTargetFile = m_AppConfig.AssemblyPolicyDir + "Client.xml";

            // Client.xml must already be in AssemblyTempDir; if it is missing, File.Copy throws
            // and no copy is made.
            File.Copy(myTempFile, myTargetFile, true);
        }

        /// <summary>
        /// 创建工具程序集的本地策略文件
        /// </summary>
        private void CreateToolPolity(MAssembleInfo toolAssembly, string myTempDir)
        {
            // Each tool keeps its policy in its own subfolder, named after its id, under
            // ToolPolicyDir.
            string polityToolsDir = m_AppConfig.ToolPolicyDir + toolAssembly.AssemblyId + @"\";
            if (!Directory.Exists(polityToolsDir))
                Directory.CreateDirectory(polityToolsDir);

            byte[] bb = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlTextWriter myxmltw = new XmlTextWriter(ms, new UTF8Encoding(false)))
                {
                    myxmltw.Namespaces = true;
                    myxmltw.Formatting = Formatting.Indented;

                    //xml文件的开头部分
                    myxmltw.WriteStartDocument();

                    myxmltw.WriteStartElement("Update");
                    myxmltw.WriteStartElement("ToolItem");
                    myxmltw.WriteElementString("ToolID", toolAssembly.AssemblyId);
                    myxmltw.WriteElementString("ToolName", toolAssembly.AssemblyName);
                    myxmltw.WriteElementString("ToolVersion", toolAssembly.AssemblyVersion);
                    myxmltw.WriteElementString("UpgradeContent", toolAssembly.UpgradeContent);
                    myxmltw.WriteEndElement();
                    myxmltw.WriteEndElement();
                    myxmltw.WriteEndDocument();
                    myxmltw.Flush();
                    myxmltw.Close();
                }
                bb = ms.ToArray();
                ms.Close();
            }

            //将数据流写入XML文件
            string xmlModelPath = polityToolsDir + "Model.xml";
            // Same layout as the client policy, but with an ToolItem element carrying the tool id,
            // name, version and upgrade content.
            File.WriteAllBytes(xmlModelPath, bb);

            string targetFile = polityToolsDir + "Client.xml";
            string sourceFile = myTempDir + "Client.xml";

            // Copies the tool's Client.xml from its temp subfolder, overwriting any earlier copy.
            File.Copy(sourceFile, targetFile, true);
        }
        /// <summary>
        /// 开始升级工程文件
        /// </summary>
        private void BeginUpdateAssemblyFile(string tempDir, string targetRootDir, List<MAssembleFile> myCollection, float totalBlock)
        {
            // A null list still adds the whole block so progress keeps moving; an empty list adds
            // nothing, since the loop body never runs.
            if (myCollection == null)
            {
                m_LogManager.AddProgressValue(totalBlock, BlockTypes.Single);
                return;
            }

            // Each file gets an equal share: 20 units over 8 files gives 2.5 per file.
            float curFile = totalBlock / myCollection.Count;
            foreach (MAssembleFile myChildFile in myCollection)
            {
                // Paths are base + RelationPath + "\" + FileName: base "C:\T\", RelationPath "bin"
                // and "a.dll" give "C:\T\bin\a.dll".
                string myTempDir = tempDir + myChildFile.RelationPath + @"\" + myChildFile.FileName;
                string myTargetDir = targetRootDir + myChildFile.RelationPath + @"\" + myChildFile.FileName;                
                // Both ends are checked before any directory is created or file copied, so a
                // RelationPath containing ".." stops the copy with IOException.
                EnsureInsideDirectory(tempDir, myTempDir);
                EnsureInsideDirectory(targetRootDir, myTargetDir);
                string myParentDir = Path.GetDirectoryName(myTargetDir);
                if (!Directory.Exists(myParentDir))
                    Directory.CreateDirectory(myParentDir);

                // Existing files in the client root are overwritten.
                File.Copy(myTempDir, myTargetDir, true);
                m_LogManager.AddProgressValue(curFile, BlockTypes.Single);
            }
        }

        /// <summary>
        /// 创建客户端自我升级文件
        /// </summary>
        private bool CreateSelfUpgradeFile(MUpgradeInfo myUpgradeInfo, string tempDir)
        {
            // Only the main app with a main client file list can produce a self-upgrade; every
            // other case reports none.
            if (m_UpdateClientFiles == null || !m_AppConfig.IsMainApp) return false;


            // Model.xml is copied straight into the client root instead of being queued for
            // self-upgrade.
            MAssembleFile xmlModel = m_UpdateClientFiles.Find(delegate(MAssembleFile myItem) 
            { return myItem.FileName == "Model.xml"; });

            if (xmlModel != null)
            {
                string myTempDir = tempDir + xmlModel.RelationPath + @"\" + xmlModel.FileName;
                string myTargetDir = m_AppConfig.BizClientRoot + xmlModel.RelationPath + @"\" + xmlModel.FileName;

                EnsureInsideDirectory(tempDir, myTempDir);
                EnsureInsideDirectory(m_AppConfig.BizClientRoot, myTargetDir);
                File.Copy(myTempDir, myTargetDir, true);
            }
            
            
            // 检查是否存在配置升级文件
            List<MAssembleFile> myCollection = m_UpdateClientFiles.FindAll(delegate(MAssembleFile myModel)
            {
                // Self-upgrade items are the files under the upgrade directory other than
                // Model.xml, the same files UpdateAssembly left out for the main app.
                return myModel.FileName != "Model.xml" && myModel.RelationPath.StartsWith(BConfigInfo.UpgradeDirectoryName);
            });
            // With no such files the caller deletes the temp tree and finishes with Success.
            if (myCollection == null || myCollection.Count == 0) return false;


            // 生成本地自我升级文件
            SelfUpgrade = new MSelfUpgrade();
            SelfUpgrade.Items = myCollection;
            SelfUpgrade.LogId = m_LogManager.LogId;
            // Silent mode is taken from how the application was started.
            SelfUpgrade.IsSlient = BConfigInfo.StartMode == StartModes.SilentStart;
            // Points the self-upgrade step at the temp files that UpdateAssembly leaves in place
            // when it returns WaitExit.
            SelfUpgrade.UpgradeTempDir = m_AppConfig.AssemblyTempDir;
            
            return true;
        }

        /// <summary>
        /// 确认路径位于指定目录之内
        /// </summary>
        private static void EnsureInsideDirectory(string baseDir, string path)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            // An empty or null base falls back to the current directory; GetFullPath resolves ".."
            // segments before the comparison.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!baseFull.EndsWith(separator))
                baseFull += separator;
            // A trailing separator on both sides prevents prefix matches across sibling folders:
            // base "C:\App\" does not match "C:\AppOther\x\", while a path equal to the base
            // itself passes.
            string pathFull = Path.GetFullPath(path) + separator;
            // The comparison ignores case, in line with case-insensitive Windows paths.
            if (!pathFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                throw new IOException(string.Format("Path '{0}' is outside of directory '{1}'.", path, baseDir));
        }

        #endregion

        #endregion
    }
}
