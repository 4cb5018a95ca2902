/*
 * Carries the upgrader's inputs and outcomes: the configuration, the server's upgrade info, the
 * chosen main client and tools, and the results of the code and assembly phases. After an upgrade,
 * RefreshUpgradeModel removes from UpgradeInfo the editions and tools that are now installed. It
 * then recomputes the need flags through the BUpgradeVerify created in the constructor, and resets
 * the selection to the official edition and official tools. IsException is derived only from
 * whether ExceptionInfo is set.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.ClientUpdate.Bll.FileUpdate;
using BRIRITOR.ClientUpdate.Model;

namespace BRIRITOR.ClientUpdate.Bll.Model
{
    /// <summary>
    /// 用于升级器(传入、传出参数数据类型 )
    /// <remarks>
    /// 历史记录:
    /// <para> 2012-6-19 23:45:09保存原先与服务器保持一致的版本        </para>
    /// </remarks>
    /// </summary>
    public class MUpgradeEdition
    {
        #region 字段

        /// <summary>
        /// Created once per instance; used by RefreshUpgradeModel to recompute the need flags.
        /// </summary>
        private BUpgradeVerify m_VerifyManager;

        #endregion 字段

        #region 构造函数

        /// <summary>
        /// 无参数构造方法
        /// </summary>
        public MUpgradeEdition()
        {
            m_VerifyManager = new BUpgradeVerify();
            // Starts as an empty list, so with no tools chosen the refresh removes no tools.
            SelectedTools = new List<MAssembleInfo>();
        }

        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 获取或者设置升级信息
        /// </summary>
        public MAppConfig AppConfig { get; set; }

        /// <summary>
        /// 获取或者设置升级信息
        /// </summary>
        public MUpgradeInfo UpgradeInfo { get; set; }

        /// <summary>
        /// 获取或者设置选择更新的客户端程序
        /// </summary>
        public MAssembleInfo SelectedMainClient { get; set; }

        /// <summary>
        /// 获取或者设置选择更新的第三方工具
        /// </summary>
        public List<MAssembleInfo> SelectedTools { get; set; }

        /// <summary>
        /// 获取或者设置代码升级结果
        /// </summary>
        public ExecResultTypes CodeResult { get; set; }

        /// <summary>
        /// 获取或者设置程序集升级结果
        /// </summary>
        public ExecResultTypes AssemblyResult { get; set; }

        /// <summary>
        /// 获取是否监测者出现异常,避免递归
        /// </summary>
        public bool IsException
        {
            get { return ExceptionInfo != null; }
        }

        /// <summary>
        /// 获取或者设置异常信息
        /// </summary>
        public Exception ExceptionInfo { get; set; }

        /// <summary>
        /// 获取或者设置处理升级组件
        /// </summary>
        internal FileFlowManage FileManager { get; set; }

        #endregion 属性

        #region 方法

        /// <summary>
        /// 刷新升级模型的数据,更新成功后使用
        /// </summary>
        internal void RefreshUpgradeModel()
        {
            if (UpgradeInfo == null) return;
            // Editions and tools are removed only when the assembly phase succeeded; the need
            // flags below are recomputed in every case.
            if (AssemblyResult == ExecResultTypes.Success) //程序集升级
            {
                if (SelectedMainClient != null)
                {
                    // Installing an edition clears it and the editions this switch places below
                    // it: Official clears Official only, Previewed clears Official and Previewed,
                    // and Beta clears all three.
                    switch (SelectedMainClient.Edition)
                    {
                        case EditionTypes.Official: //正式版升级
                            UpgradeInfo.Official = null;
                            break;
                        case EditionTypes.Previewed: //预览版升级
                            UpgradeInfo.Official = null;
                            UpgradeInfo.Previewed = null;
                            break;
                        case EditionTypes.Beta: //测试版升级
                            UpgradeInfo.Official = null;
                            UpgradeInfo.Previewed = null;
                            UpgradeInfo.Beta = null;
                            break;
                    }
                }
                if (SelectedTools != null && UpgradeInfo.Tools != null)
                {
                    foreach (MAssembleInfo tool in SelectedTools)
                    {
                        // Remove drops the first entry equal to the installed tool; the backward
                        // loop then drops remaining entries with the same AssemblyId and a lower
                        // version. For example, after installing X 2.0, entries X 1.5 and X 3.0
                        // become just X 3.0. Walking backward keeps RemoveAt from skipping items.
                        UpgradeInfo.Tools.Remove(tool);
                        for (int i = UpgradeInfo.Tools.Count - 1; i >= 0; i--)
                        {
                            if (UpgradeInfo.Tools[i].AssemblyId != tool.AssemblyId) continue;
                            var tempToolVer = new Version(tool.AssemblyVersion);
                            var orgToolVer = new Version(UpgradeInfo.Tools[i].AssemblyVersion);
                            if (orgToolVer < tempToolVer) UpgradeInfo.Tools.RemoveAt(i);
                        }
                    }
                }
            }

            // While a code upgrade warning is set, IsNeedUpgradeCode keeps its current value.
            if (!UpgradeInfo.IsCodeUpgradeWarning)
                UpgradeInfo.IsNeedUpgradeCode = m_VerifyManager.IsNeedUpgradeCode(UpgradeInfo, AppConfig);
            // Enterprise edition on a client that is not the main client uses the unified file
            // check; every other case uses the normal check.
            if (BConfigInfo.UnifiedSetting.EnterpriseEditon && !BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient)
                UpgradeInfo.IsNeedUpgradeAssembly = m_VerifyManager.IsNeedUpgradeFileOfUnified(UpgradeInfo, AppConfig);
            else
                UpgradeInfo.IsNeedUpgradeAssembly = m_VerifyManager.IsNeedUpgradeFileOfNormal(UpgradeInfo, AppConfig);

            // If the official edition was cleared above, this sets SelectedMainClient to null.
            SelectedMainClient = UpgradeInfo.Official;
            SelectedTools = UpgradeInfo.GetOfficialToolList();
        }

        #endregion 方法
    }
}
