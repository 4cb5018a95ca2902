using System;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Model;

namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// 升级校验
    /// </summary>
    internal class BUpgradeVerify
    {
        #region 常用方法

        /// <summary>
        /// 是否需要升级代码
        /// </summary>
        /// <param name="myModel"></param>
        /// <param name="appConfig"></param>
        /// <returns></returns>
        public bool IsNeedUpgradeCode(MUpgradeInfo myModel, MAppConfig appConfig)
        {
            // No code info from the server means there is no code upgrade.
            if (myModel.CodeInfo == null) return false;
            // int.Parse throws on a non-numeric version. Example: server "120" against local 118
            // returns true; equal values return false.
            int myServerCodeVersion = int.Parse(myModel.CodeInfo.CodeVersion);
            if (myServerCodeVersion <= appConfig.CodeVersion) return false;
            return true;
        }

        /// <summary>
        /// 普通客户端是否需要升级程序
        /// </summary>
        /// <param name="myModel"></param>
        /// <returns></returns>
        public bool IsNeedUpgradeFileOfNormal(MUpgradeInfo myModel, MAppConfig appConfig)
        {
            bool myIsNeedUpgrade = false;

            bool isSkipVersionHint = false;//跳过版本升级提示
            if (myModel.Official != null)
            {
                // A mode other than NormalUpdate is treated as forced, and Official is dropped if
                // the forced check says no. On a normal start the user's skipped version is also
                // checked, and any other start mode always upgrades.
                if (myModel.Official.UpdgradeMode != UpgradeModes.NormalUpdate)
                {
                    myIsNeedUpgrade = IsNeedForceUpadateAssembly(myModel.Official, appConfig);
                    if (!myIsNeedUpgrade) myModel.Official = null;
                }
                else if (BConfigInfo.StartMode == StartModes.NormalStart)
                {
                    //<<<<<处理终端非强制升级的版本是"不再提示"的检验
                    Version serverAssemblyVersion = new Version(myModel.Official.AssemblyVersion);
                    // The skipped version is checked only when the server version is strictly
                    // greater than the client version.
                    Version clientAssemblyVersion = new Version(appConfig.ClientVersion);
                    //必须服务器版本大于客户端版本
                    if (serverAssemblyVersion > clientAssemblyVersion)
                    {
                        string myNoUpgradeVersion = BConfigInfo.UserSetting.GetNoUpgradeVersion(appConfig.AppType);
                        //如果服务器版本不等于用户设置的版本，才需要升级
                        if (myModel.Official.AssemblyVersion != myNoUpgradeVersion) myIsNeedUpgrade = true;
                        else isSkipVersionHint = true;
                    }
                    //>>>>>处理终端非强制升级的版本是"不再提示"的检验
                }
                else myIsNeedUpgrade = true;
            }

            //因为没有强制升级，但工具要强制升级，则程序需要升级
            if (!myIsNeedUpgrade && myModel.Tools != null)
            {
                // A Skin tool makes the program upgrade even when the client itself does not need
                // one.
                foreach (MAssembleInfo myInfo in myModel.Tools)
                {
                    if (myInfo.Edition == EditionTypes.Skin)
                    {
                        myIsNeedUpgrade = true;
                        break;
                    }
                }
            }

            // A skipped version wins over the Skin tool rule and returns false.
            if (isSkipVersionHint) return false;
            return myIsNeedUpgrade;
        }

        /// <summary>
        /// 企业版客户端是否需要升级程序
        /// </summary>
        /// <param name="myModel"></param>
        /// <returns></returns>
        public bool IsNeedUpgradeFileOfUnified(MUpgradeInfo myModel, MAppConfig appConfig)
        {
            bool myIsNeedUpgrade = false;
            bool isSkipVersionHint = false;//跳过版本升级提示
            if (myModel.Official != null)
            {
                //因为是企业版客户端，那么客户端的是"企业码升级"，但服务器是其他升级，则改为强制升级
                string myClientEnterprise = appConfig.GetEnterpriseSign(true);
                string myServerEnterprise = appConfig.GetEnterpriseSign(false);
                // A difference between the client sign and the server sign forces an enterprise
                // upgrade of the program.
                if (myClientEnterprise != myServerEnterprise)
                {
                    myModel.Official.UpdgradeMode = UpgradeModes.EnterpriseUpgrade;
                    myIsNeedUpgrade = true;
                }
                if (BConfigInfo.StartMode == StartModes.NormalStart)
                {
                    //<<<<<处理终端非强制升级的版本是"不再提示"的检验
                    Version serverAssemblyVersion = new Version(myModel.Official.AssemblyVersion);
                    // The version and AppType here come from the model's own AppConfig, not from
                    // the appConfig argument.
                    Version clientAssemblyVersion = new Version(myModel.AppConfig.ClientVersion);
                    //必须服务器版本大于客户端版本
                    if (serverAssemblyVersion > clientAssemblyVersion)
                    {
                        // Afterwards Official is set to null if the version was skipped or no
                        // upgrade was found, so only a needed program upgrade stays in the model.
                        string myNoUpgradeVersion = BConfigInfo.UserSetting.GetNoUpgradeVersion(myModel.AppConfig.AppType);
                        //如果服务器版本不等于用户设置的版本，才需要升级
                        if (myModel.Official.AssemblyVersion != myNoUpgradeVersion) myIsNeedUpgrade = true;
                        else isSkipVersionHint = true;
                    }
                    //>>>>>处理终端非强制升级的版本是"不再提示"的检验
                }

                //如果是"不再提示"，则直接设置为不升级
                //如果是企业码相同，则影响程序升级
                if (isSkipVersionHint || !myIsNeedUpgrade) myModel.Official = null;
            }

            //检验工具
            if (myModel.Tools != null && myModel.Tools.Count > 0)
            {
                // Tools whose signs match are removed. Decrementing i after RemoveAt makes the
                // loop look again at the tool that shifted into the freed slot. Example: in [A,
                // B], removing A at 0 gives i = -1, and the next pass reads B at 0.
                for (int i = 0; i < myModel.Tools.Count; i++)
                {
                    MAssembleInfo myInfo = myModel.Tools[i];
                    string myClientEnterprise = appConfig.GetToolEnterpriseSign(myInfo.AssemblyId, true);
                    string myServerEnterprise = appConfig.GetToolEnterpriseSign(myInfo.AssemblyId, false);
                    if (myClientEnterprise != myServerEnterprise)
                    {
                        // A tool with a different sign sets the flag even when the program entry
                        // was dropped.
                        myInfo.UpdgradeMode = UpgradeModes.EnterpriseUpgrade;
                        myIsNeedUpgrade = true;
                    }
                    else
                    {
                        myModel.Tools.RemoveAt(i);
                        i--;
                    }
                }
            }
            // A skipped program version returns false even if a tool sign differed; the remaining
            // tools stay in the model.
            if (isSkipVersionHint || !myIsNeedUpgrade) return false;
            return myIsNeedUpgrade;
        }
        #endregion

        #region 处理强制升级
        /// <summary>
        /// 判断程序是否需要强制升级
        /// </summary>
        /// <param name="myAssembly"></param>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        private bool IsNeedForceUpadateAssembly(MAssembleInfo myAssembly, MAppConfig myConfig)
        {
            string myForceVersion = myConfig.GetForceVersion();
            //如果没有强制版本号
            if (string.IsNullOrEmpty(myForceVersion))
            {
                //如果是企业码升级就升级
                if (myAssembly.UpdgradeMode == UpgradeModes.EnterpriseUpgrade) return true;

                //如果服务器之间比本地大，则升级
                Version myServerVersion = new Version(myAssembly.AssemblyVersion);
                Version myLocalVersion = new Version(myConfig.ClientVersion);
                if (myServerVersion > myLocalVersion) return true;
            }
            else
            {
                Version myMaxVersion = new Version(myForceVersion);
                Version myServerVersion = new Version(myAssembly.AssemblyVersion);
                if (myMaxVersion == myServerVersion) return false;
                return true;
            }
            return false;
        }

        #endregion
    }
}
