/*
 * Holds the server's answer to an upgrade check. This includes the result code, the Beta,
 * Previewed and Official client candidates, tool packages, changed code tables, and the flags
 * saying what needs upgrading. Setting ResultCode also sets IsValidated. EndInit discards edition
 * candidates that are older than the next edition down. GetOfficialToolList filters the tools. The
 * two hint methods build user-facing text from CodeInfo and AppConfig.AppTitle, so AppConfig must
 * be set before either hint method is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Model;

namespace BRIRITOR.ClientUpdate.Bll.Model
{
    /// <summary>
    ///  客户端升级信息
    /// <remarks>
    /// 历史记录:
    /// <para>  2012-6-25 编写                                 </para>
    /// </remarks>
    /// </summary>
    public class MUpgradeInfo
    {
        #region 属性

        string m_ResultCode;
        /// <summary>
        /// 获取或者设置 结果码
        /// </summary>
        public string ResultCode
        {
            get { return m_ResultCode; }
            // IsValidated has a private setter, so this is the only place it changes. It is true
            // only when the code equals SUCCESS_RESULT; a null or any other code makes it false.
            set { m_ResultCode = value; if (m_ResultCode == RJSpecialString.SUCCESS_RESULT) IsValidated = true; else IsValidated = false; }
        }

        /// <summary>
        /// 获取或者设置结果描述
        /// </summary>
        public string ResultDesc { get; set; }

        /// <summary>
        /// 获取或者设置 当前的配置
        /// </summary>
        public MAppConfig AppConfig { get; set; }

        /// <summary>
        /// 获取或者设置 软件Id
        /// </summary>
        public string SoftwareId { get; set; }

        /// <summary>
        /// 获取或者设置 软件名称
        /// </summary>
        public string SoftwareName { get; set; }

        /// <summary>
        /// 获取或者设置 是否通过验证
        /// </summary>
        public bool IsValidated { get; private set; }

        /// <summary>
        /// 获取或者设置 是否需要代码更新
        /// </summary>
        public bool IsNeedUpgradeCode { get; set; }

        /// <summary>
        /// 获取或者设置 是否需要程序集更新
        /// </summary>
        public bool IsNeedUpgradeAssembly { get; set; }

        /// <summary>
        /// 获取或者设置 是否已经是最新版本
        /// </summary>
        public bool IsLatestVersion { get; set; }

        /// <summary>
        /// 获取或者设置 是否需要代码更新警告
        /// </summary>
        public bool IsCodeUpgradeWarning { get; set; }

        /// <summary>
        /// 获取或者设置 是否需要代码更新警告的信息
        /// </summary>
        public string CodeUpgradeWarningInfo { get; set; }

        /// <summary>
        /// 获取或者设置更新脚本文件路径
        /// </summary>
        public string ScriptBaseUrl { get; set; }

        /// <summary>
        /// 获取或者设置 更新的代码信息
        /// </summary>
        public MCodeTableCollection CodeInfo { get; set; }

        /// <summary>
        /// 获取或者设置 测试版客户端信息
        /// </summary>
        public MAssembleInfo Beta { get; set; }

        /// <summary>
        /// 获取或者设置 预览版客户端信息
        /// </summary>
        public MAssembleInfo Previewed { get; set; }

        /// <summary>
        /// 获取或者设置 官方正式版客户端信息
        /// </summary>
        public MAssembleInfo Official { get; set; }

        /// <summary>
        /// 获取或者设置 客户端提供工具包集合
        /// </summary>
        public List<MAssembleInfo> Tools { get; set; }

        /// <summary>
        /// 获取或者设置 客户端主程序集文件集合
        /// </summary>
        /// <remarks>统一配置模式</remarks>
        public List<MAssembleInfo> MainClients { get; set; }

        /// <summary>
        /// 获取或者设置 请求升级的版本
        /// </summary>
        public EditionTypes RequestEdition { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// 结束初始化的回调
        /// </summary>
        public void EndInit()
        {
            // Missing editions count as version 0.0, so they never cause another edition to be
            // dropped. A malformed AssemblyVersion string makes the Version constructor throw.
            var beta = new Version();
            var previewed = new Version();
            var official = new Version();
            if (Beta != null) beta = new Version(Beta.AssemblyVersion);
            if (Previewed != null) previewed = new Version(Previewed.AssemblyVersion);
            if (Official != null) official = new Version(Official.AssemblyVersion);
            // Each edition is compared only with the next one down, using values read before
            // either null assignment. For example, Beta 1.2, Previewed 1.3 and no Official drops
            // Beta; Previewed 1.3 is above 0.0 and stays.
            if (beta < previewed) Beta = null;
            if (previewed < official) Previewed = null;
        }

        /// <summary>
        /// 获取更新信息模块中的官方版本的工具包
        /// </summary>
        /// <returns>官方版本的工具包集合</returns>
        public List<MAssembleInfo> GetOfficialToolList()
        {
            // Returns null, not an empty list, when Tools is null. Otherwise it returns a new list
            // holding the same item references, so callers can change the list without touching
            // Tools.
            if (Tools == null) return null;
            var tools = new List<MAssembleInfo>();
            foreach (MAssembleInfo item in Tools)
            {
                if (item.Edition != EditionTypes.Official) continue;
                tools.Add(item);
            }
            return tools;
        }

        /// <summary>
        /// 获取代码更新提示信息
        /// </summary>
        /// <returns>代码更新提示信息和客户端标识</returns>
        public MUpgradeHint GetCodeUpdateHint()
        {
            // Returns null when no code upgrade is needed or CodeInfo is absent. AppConfig is
            // dereferenced without a check.
            if (!IsNeedUpgradeCode || CodeInfo == null) return null;
            var hint = new MUpgradeHint();

            hint.ClientTitle = AppConfig.AppTitle;
            var builder = new StringBuilder(200);
            builder.AppendFormat(Resources.H_117, hint.ClientTitle);
            builder.AppendLine();
            // In the warning branch the hint is only the warning text, and the header built above
            // is not used.
            if (IsCodeUpgradeWarning) //需要代码更新警告
            {
                string updateInfo = CodeUpgradeWarningInfo;
                hint.UpdateHint = updateInfo;
            }
            else
            {
                //需要代码更新,即发布系统表结构、数据变更时,给予提示
                for (int i = 0; i < CodeInfo.Items.Count; i++)
                {
                    // Each entry is numbered from 1 and ends with CRLF. For example, the first
                    // item becomes "1．" followed by its ModifyDate, a space, its TableCaption and
                    // "；".
                    builder.AppendFormat("{0}．{1} {2}；\r\n", (i + 1), CodeInfo.Items[i].ModifyDate,
                                         CodeInfo.Items[i].TableCaption);
                }
                hint.UpdateHint = builder.ToString();
            }
            return hint;
        }

        /// <summary>
        /// 获取代码更新成功后的提示信息
        /// </summary>
        /// <returns>代码更新成功的提示和客户端标识</returns>
        public MUpgradeHint GetCodeUpgradeSuccess()
        {
            // Returns null when there are no changed tables. Otherwise it writes an H_315 header
            // with the title and CodeVersion, then one H_316 line per table numbered from 1.
            if (CodeInfo == null || CodeInfo.Items == null || CodeInfo.Items.Count == 0) return null;
            var hint = new MUpgradeHint();
            hint.ClientTitle = AppConfig.AppTitle;
            var builder = new StringBuilder(200);
            builder.AppendFormat(Resources.H_315, hint.ClientTitle, CodeInfo.CodeVersion);
            for (int i = 0; i < CodeInfo.Items.Count; i++)
                builder.AppendFormat(Resources.H_316, (i + 1), CodeInfo.Items[i].TableCaption);
            hint.UpdateHint = builder.ToString();

            return hint;
        }


        #endregion
    }
}
