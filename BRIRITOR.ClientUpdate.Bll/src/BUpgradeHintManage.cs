/*
 * Builds MUpgradeHint objects, each holding a title and a message, that are shown before an
 * upgrade by filling formatted resource templates with local and server versions and upgrade
 * notes. One overload handles the client together with its tools, and others handle the client
 * alone, a single tool, and two forms of self-upgrade. The self-upgrade forms look up the
 * application config by the AppType in BConfigInfo.AppCollection. In the combined hints, only
 * tools whose Edition is Skin are listed. The class keeps no state, and each call builds a new
 * hint.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Bll.FileUpdate;

namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// 升级提示信息管理
    /// </summary>
    internal class BUpgradeHintManage
    {
        #region 方法集

        /// <summary>
        /// 获取程序升级并升级工具的提示信息
        /// </summary>
        /// <param name="myClient"></param>
        /// <param name="myTools"></param>
        /// <returns></returns>
        public MUpgradeHint GetAssemblyUpdateHint(MAppConfig appConfig, MAssembleInfo myClient, List<MAssembleInfo> myTools)
        {
            // Returns null only when there is no client and no tools. If tools are present but
            // none is Skin, the hint still holds the header line.
            if (myClient == null && (myTools == null || myTools.Count == 0)) return null;

            MUpgradeHint myHint = new MUpgradeHint();
            myHint.ClientTitle = appConfig.AppTitle;

            StringBuilder myHintBuilder = new StringBuilder(100);
            if (myClient != null)
            {
                // The template receives the title, the local client version, the server version
                // and the upgrade notes.
                myHintBuilder.AppendFormat(Resources.H_133 + Environment.NewLine, myHint.ClientTitle, appConfig.ClientVersion, myClient.AssemblyVersion, myClient.UpgradeContent);
            }
            else
            {
                // When only tools are upgrading, the header receives just the application title.
                myHintBuilder.AppendFormat(Resources.H_135 + Environment.NewLine, myHint.ClientTitle);
            }
            if (myTools != null)
            {
                foreach (MAssembleInfo myInfo in myTools)
                {
                    // Tools of any other edition are left out of the text.
                    if (myInfo.Edition != EditionTypes.Skin) continue;
                    myHintBuilder.AppendFormat(Resources.H_134 + Environment.NewLine, myInfo.AssemblyName, myInfo.AssemblyVersion, myInfo.UpgradeContent);
                }
            }
            myHint.UpdateHint = myHintBuilder.ToString();
            return myHint;
        }

        /// <summary>
        /// 获取程序升级的提示信息
        /// </summary>
        /// <param name="appConfig"></param>
        /// <param name="myClient"></param>
        /// <returns></returns>
        public MUpgradeHint GetAssemblyUpdateHint(MAppConfig appConfig, MAssembleInfo myClient)
        {
            MUpgradeHint myHint = new MUpgradeHint();
            myHint.ClientTitle = appConfig.AppTitle;
            // Compares the local client version with the server version; myClient is used without
            // a null check.
            myHint.UpdateHint = string.Format(Resources.H_132, appConfig.ClientVersion, myClient.AssemblyVersion, myClient.UpgradeContent);
            return myHint;
        }

        /// <summary>
        /// 获取工具升级的提示信息
        /// </summary>
        /// <param name="appConfig"></param>
        /// <param name="myTool"></param>
        /// <returns></returns>
        public MUpgradeHint GetToolUpdateHint(MAppConfig appConfig, MAssembleInfo myTool)
        {
            MUpgradeHint myHint = new MUpgradeHint();
            // The title is the tool's own name, not the application title.
            myHint.ClientTitle = myTool.AssemblyName;

            string myLocalVersion = "0.0.0.0";
            // The local version is taken from the configured tool whose ToolId equals the server
            // AssemblyId; a tool with no entry is shown as 0.0.0.0.
            MToolDefine myToolDefine = appConfig.ToolCollection.Find(mySub => mySub.ToolId == myTool.AssemblyId);
            if (myToolDefine != null) myLocalVersion = myToolDefine.AssemblyVersion;
            myHint.UpdateHint = string.Format(Resources.H_132, myLocalVersion, myTool.AssemblyVersion, myTool.UpgradeContent);
            return myHint;
        }

        /// <summary>
        /// 获取自动升级的提示信息
        /// </summary>
        /// <param name="mySelfInfo"></param>
        /// <param name="myManager"></param>
        /// <returns></returns>
        public MUpgradeHint GetSelfUpgradeHint(MSelfUpgradeInfo mySelfInfo, FileFlowManage myManager)
        {
            MAppConfig appConfig = BConfigInfo.AppCollection[mySelfInfo.AppType];

            MUpgradeHint myHint = new MUpgradeHint();
            myHint.ClientTitle = appConfig.AppTitle;

            StringBuilder myInfoHint = new StringBuilder();

            // The program section takes its versions and notes from the file manager's client
            // assembly and tool list, not from mySelfInfo.
            if (mySelfInfo.IsUpgradeAssembly)
            {
                if (myManager.ClientAssembly != null)
                {
                    myInfoHint.AppendFormat(Resources.H_133 + Environment.NewLine, 
                        myHint.ClientTitle, appConfig.ClientVersion, 
                        myManager.ClientAssembly.AssemblyVersion, myManager.ClientAssembly.UpgradeContent);
                }
                if (myManager.ToolAssemblyList != null && myManager.ToolAssemblyList.Count > 0)
                {
                    foreach (MAssembleInfo myInfo in myManager.ToolAssemblyList)
                    {
                        if (myInfo.Edition != EditionTypes.Skin) continue;
                        myInfoHint.AppendFormat(Resources.H_134 + Environment.NewLine, myInfo.AssemblyName, myInfo.AssemblyVersion, myInfo.UpgradeContent);
                    }
                }
            }
            if (mySelfInfo.IsUpgradeScript)
            {
                MUpgradeParams fileServerScript = appConfig.GetScriptParams();
                // The script line shows the value of the parameter returned by GetScriptParams.
                myInfoHint.AppendLine(string.Format(Resources.H_518, fileServerScript.ParamsValue));
            }
            // Shows the local code version next to the target code version from mySelfInfo.
            if (mySelfInfo.IsUpgradeCode) myInfoHint.AppendLine(string.Format(Resources.H_480, appConfig.CodeVersion, mySelfInfo.CodeVersion));
            // Returning null when none of the three flags added text lets the caller skip the
            // hint.
            if (myInfoHint.Length == 0) return null;
            myHint.UpdateHint = myInfoHint.ToString();
            return myHint;
        }

        public MUpgradeHint GetSelfUpgradeHint(MSelfUpgradeInfo mySelfInfo)
        {
            MAppConfig appConfig = BConfigInfo.AppCollection[mySelfInfo.AppType];

            MUpgradeHint myHint = new MUpgradeHint();
            myHint.ClientTitle = appConfig.AppTitle;

            StringBuilder myInfoHint = new StringBuilder();
            // This header is written unconditionally, so the hint always holds at least the title
            // line, even when neither flag is set.
            myInfoHint.AppendFormat(Resources.H_135 + Environment.NewLine + Environment.NewLine, myHint.ClientTitle);

            // Unlike the other overload, this form uses the versions carried in mySelfInfo
            // directly.
            if (mySelfInfo.IsUpgradeAssembly) myInfoHint.AppendFormat(Resources.H_519 + Environment.NewLine, mySelfInfo.AssemblyVersion);
            if (mySelfInfo.IsUpgradeCode) myInfoHint.AppendFormat(Resources.H_520 + Environment.NewLine, mySelfInfo.CodeVersion);
            if (myInfoHint.Length == 0) return null;
            myHint.UpdateHint = myInfoHint.ToString();
            return myHint;
        }


        #endregion
    }
}
