/*
 * Holds one client application's update configuration: paths, versions, database helpers, run
 * settings and the tool list. Most stored values are MUpgradeParams rows read and written through
 * BizDBHelper. Each row is keyed by the text of an UpdateParams member, sometimes followed by
 * "(BRIRITOR)" and a machine code or tool id. GetUpgradeParams is the shared read path: when a row
 * is missing it creates and saves one with a default value, so the getters below can also write.
 * BizDBHelper, and BizRunConfig for machine-specific keys, must be set before any parameter method
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.NetLibrary;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.ClientUpdate.Bll.Model;

namespace BRIRITOR.ClientUpdate.Bll.Model
{
    /// <summary>
    /// 应用程序配置类型
    /// </summary>
    public class MAppConfig
    {
        #region 公开属性
        /// <summary>
        /// 应用程序类型
        /// </summary>
        public string AppType
        {
            get; set;
        }
        /// <summary>
        /// 是否主应用程序
        /// </summary>
        public bool IsMainApp
        {
            get; set;
        }
        /// <summary>
        /// 应用程序标题
        /// </summary>
        public string AppTitle
        {
            // Derived from ClientXmlConfig rather than stored, and returns an empty string instead
            // of throwing when the configuration has not been assigned yet.
            get {
                if (ClientXmlConfig == null)
                    return "";
                return ClientXmlConfig.ClientTitle;
            }
        }

        /// <summary>
        /// 业务端主目录
        /// </summary>
        public string BizClientRoot
        {
            get; set;
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DatabaseTypes BizDBType
        {
            get; set;
        }
        /// <summary>
        /// 中心数据库访问
        /// </summary>
        public EntityExecute BizDBHelper
        {
            get; set;
        }
        /// <summary>
        /// 用户数据库集合
        /// </summary>
        public List<EntityExecute> UserDBHelpers
        {
            get; set;
        }

        /// <summary>
        /// 升级服务器路径
        /// </summary>
        public string UpgradeUrl
        {
            get; set;
        }

        /// <summary>
        /// 客户端版本
        /// </summary>
        public string ClientVersion
        {
            get; set;
        }
        /// <summary>
        /// 代码版本
        /// </summary>
        public int CodeVersion
        {
            get; set;
        }

        /// <summary>
        /// 配置信息
        /// </summary>
        public MClientXmlConfig ClientXmlConfig
        {
            get; set;
        }


        /// <summary>
        /// 软件信息
        /// </summary>
        public MSoftware BizSoftware
        {
            get; set;
        }
        /// <summary>
        /// 运行信息
        /// </summary>
        public MRunConfig BizRunConfig
        {
            get; set;
        }

        /// <summary>
        /// 代理环境
        /// </summary>
        public MNetProxy Proxy
        {
            get; set;
        }

        /// <summary>
        /// 工具集合
        /// </summary>
        public List<MToolDefine> ToolCollection
        {
            get; set;
        }

        internal bool IsUpdateScript
        {
            get; set;
        }

        #region 升级临时目录
        /// <summary>
        /// 升级临时目录
        /// </summary>
        public string UpgradeTempDir
        {
            get; set;
        }
        /// <summary>
        /// 脚本临时目录
        /// </summary>
        public string ScriptTempDir
        {
            get; set;
        }
        /// <summary>
        /// 代码临时目录
        /// </summary>
        public string CodeTempDir
        {
            get; set;
        }
        /// <summary>
        /// 程序集临时目录
        /// </summary>
        public string AssemblyTempDir
        {
            get; set;
        }
        /// <summary>
        /// 工具临时目录
        /// </summary>
        public string ToolTempDir
        {
            get; set;
        }
        #endregion

        #region 策略空间
        /// <summary>
        /// 升级策略空间
        /// </summary>
        public string UpgradePolicyDir
        {
            get; set;
        }
        /// <summary>
        /// 程序集策略空间
        /// </summary>
        public string AssemblyPolicyDir
        {
            get; set;
        }
        /// <summary>
        /// 工具策略空间
        /// </summary>
        public string ToolPolicyDir
        {
            get; set;
        }
        #endregion 策略空间
        #endregion

        #region 公开方法
        /// <summary>
        /// 刷新最新版本号
        /// </summary>
        internal void RefreshVersion()
        {
            // ClientVersion comes from the main executable's file version and needs
            // ClientXmlConfig set. CodeVersion comes from the database and may insert a row on
            // first use.
            this.ClientVersion=GetMainAssemblyVersion();
            this.CodeVersion = GetCodeVersion();
        }

        /// <summary>
        /// 刷新工具存储版本
        /// </summary>
        internal void RefreshToolVersion(List<MAssembleInfo> mySelectTools)
        {
            // Leaves every tool unchanged when there is no tool list or the selection is null or
            // empty.
            if ((ToolCollection == null) || (mySelectTools == null) || mySelectTools.Count == 0)
                return;
            foreach (MToolDefine myTool in ToolCollection)
            {
                // Matches a selected assembly to a tool by AssemblyId equal to ToolId, and Find
                // takes the first match. Tools with no match keep their existing AssemblyVersion.
                MAssembleInfo mySub = mySelectTools.Find(delegate(MAssembleInfo _sub) { return _sub.AssemblyId == myTool.ToolId; });
                if (mySub == null)
                    continue;
                myTool.AssemblyVersion = mySub.AssemblyVersion;
            }
        }

        /// <summary>
        /// 改变业务助手
        /// </summary>
        internal void ChangeBizHelper(EntityExecute sender)
        {
            // Every parameter read and write after this call goes to the new helper, because each
            // one goes through BizDBHelper.
            BizDBHelper = sender;
        }

        #region 升级参数读取与设置
        /// <summary>
        /// 读取脚本版本
        /// </summary>
        public MUpgradeParams GetScriptParams()
        {
            // Keyed by the script-version name alone. A missing row is created and saved with
            // value "0", so a fresh database reports version 0.
            string myName = UpdateParams.ScriptVersion.ToString();
            MUpgradeParams myModel = GetUpgradeParams(myName, "0");
            return myModel;
        }
        /// <summary>
        /// 读取客户端版本
        /// </summary>
        public MUpgradeParams GetCodeParams()
        {
            // Reads the same row as GetCodeVersion, but returns the whole model instead of the
            // parsed integer, so callers can change it and pass it to UpdateUpgradeParams.
            string myName = UpdateParams.CodeVersion.ToString();
            MUpgradeParams myModel = GetUpgradeParams(myName, "0");
            return myModel;
        }

        /// <summary>
        /// 更新参数设置
        /// </summary>
        /// <param name="model">升级参数</param>
        public void UpdateUpgradeParams(MUpgradeParams model)
        {
            // Rejects null before the database is touched, raising ClientUpdateException with the
            // ArgumentNull type.
            if (model == null)
                throw new ClientUpdateException(ExceptionTypes.ArgumentNull, "ＭＵｐｇｒａｄｅＰａｒａｍｓ类型参数对象不能为空!");
            // Rows created by GetUpgradeParams were already marked with SetAdd and saved, so a
            // model obtained from the getters above already exists when it is written here.
            BizDBHelper.UpdateModel(model);
        }
        #endregion

        #region 强制版本
        /// <summary>
        /// 获取强制版本
        /// </summary>
        public string GetForceVersion()
        {
            // The key is the text of UpdateParams.ForceVersion, then "(BRIRITOR)", then this
            // machine's code, so each machine keeps its own forced version. UpdateForceVersion
            // builds the same key and must stay in step with this line.
            string myName = UpdateParams.ForceVersion.ToString() + "(BRIRITOR)" + BizRunConfig.MachineCode;
            MUpgradeParams myModel = GetUpgradeParams(myName, "");
            // On the first call for a machine the row is created with an empty value, so this
            // returns string.Empty until UpdateForceVersion stores something.
            if (string.IsNullOrEmpty(myModel.ParamsValue))
                return string.Empty;
            return myModel.ParamsValue;
        }
        /// <summary>
        /// 更新强制版本
        /// </summary>
        public void UpdateForceVersion(string myVersion)
        {
            string myName = UpdateParams.ForceVersion.ToString() + "(BRIRITOR)" + BizRunConfig.MachineCode;
            MUpgradeParams myModel = GetUpgradeParams(myName, "");
            // Overwrites the value as given, including null or empty, so passing an empty string
            // makes GetForceVersion return string.Empty again.
            myModel.ParamsValue = myVersion;
            BizDBHelper.UpdateModel(myModel);
        }
        /// <summary>
        /// 更新客服端版本类型
        /// </summary>
        public void UpdateVersionType(EditionTypes myType)
        {
            MUpgradeParams myModel = GetUpgradeParams(UpdateParams.VersionType.ToString(), "0");
            // Stored as the enum's integer text; for example, an EditionTypes member whose value
            // is 2 is saved as "2".
            myModel.ParamsValue = ((int)myType).ToString();
            BizDBHelper.UpdateModel(myModel);
        }
        #endregion

        #region 企业标识
        /// <summary>
        /// 更新企业标识
        /// </summary>
        public void UpdateEnterpriseSign()
        {
            // The central row is loaded, and created empty if missing, on both branches, because
            // the non-main branch copies its value.
            MUpgradeParams myModel = GetUpgradeParams(UpdateParams.EnterpriseSign.ToString(), "");
            if (BizRunConfig.IsMainClient)
            {
                // The main client replaces the central sign with a new GUID on every call. Format
                // "B" wraps the digits in braces, as in {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
                myModel.ParamsValue=Guid.NewGuid().ToString("B");
                BizDBHelper.UpdateModel(myModel);
            }
            else
            {
                // Other clients do not generate a sign; they copy the current central value into a
                // row keyed by their machine code. If the central row was only just created, the
                // copied value is an empty string.
                string machineParamName = UpdateParams.EnterpriseSign.ToString() + "(BRIRITOR)" + BizRunConfig.MachineCode;
                MUpgradeParams machineModel = GetUpgradeParams(machineParamName,"");
                machineModel.ParamsValue = myModel.ParamsValue;
                BizDBHelper.UpdateModel(machineModel);
            }
        }
        /// <summary>
        /// 更新依赖工具企业标识
        /// </summary>
        public void UpdateToolEnterpriseSign(string myToolId)
        {
            // The central key for a tool is the WorkTool text plus "(BRIRITOR)" plus the tool id.
            // GetToolEnterpriseSign builds the same key and must stay in step with it.
            string myName = UpdateParams.WorkTool.ToString()+"(BRIRITOR)" + myToolId;
            MUpgradeParams myModel = GetUpgradeParams(myName,"");
            if (BizRunConfig.IsMainClient)
            {
                myModel.ParamsValue = Guid.NewGuid().ToString("B");
                BizDBHelper.UpdateModel(myModel);
            }
            else
            {
                // The per-machine key adds "~" and the machine code; for tool T1 on machine M9 the
                // key ends in "(BRIRITOR)T1~M9".
                myName = string.Format(UpdateParams.WorkTool.ToString() + "(BRIRITOR){0}~{1}", myToolId, BizRunConfig.MachineCode);
                MUpgradeParams machineModel = GetUpgradeParams(myName, "");
                machineModel.ParamsValue = myModel.ParamsValue;
                BizDBHelper.UpdateModel(machineModel);
            }
        }
        /// <summary>
        /// 获取企业标识
        /// </summary>
        /// <param name="isCenter">是否为中央企业标识</param>
        public string GetEnterpriseSign(bool isCenter)
        {
            // True reads the shared sign; false reads this machine's copy written by
            // UpdateEnterpriseSign. Either way a missing row is created with an empty value and
            // string.Empty is returned.
            if (isCenter)
            {
                MUpgradeParams myModel = GetUpgradeParams(UpdateParams.EnterpriseSign.ToString(), "");
                if (string.IsNullOrEmpty(myModel.ParamsValue))
                    return string.Empty;
                return myModel.ParamsValue;
            }
            else
            {
                string myName = UpdateParams.EnterpriseSign.ToString() + "(BRIRITOR)" + BizRunConfig.MachineCode;
                MUpgradeParams myModel = GetUpgradeParams(myName, "");
                if (string.IsNullOrEmpty(myModel.ParamsValue))
                    return string.Empty;
                return myModel.ParamsValue;
            }
        }
        /// <summary>
        /// 获取依赖工具企业标识
        /// </summary>
        /// <param name="isCenter">是否为中央企业标识</param>
        public string GetToolEnterpriseSign(string myToolId, bool isCenter)
        {
            // Builds the same two key shapes as UpdateToolEnterpriseSign, so the central and
            // per-machine values can be read separately.
            string myName = null;
            if (isCenter)
                myName = UpdateParams.WorkTool.ToString() + "(BRIRITOR)" + myToolId;
            else
                myName = string.Format(UpdateParams.WorkTool.ToString() + "(BRIRITOR){0}~{1}", myToolId, BizRunConfig.MachineCode);
            MUpgradeParams myModel = GetUpgradeParams(myName, "");
            if (string.IsNullOrEmpty(myModel.ParamsValue))
                return string.Empty;
            return myModel.ParamsValue;
        }
        #endregion
        #endregion

        #region 私有方法
        string GetMainAssemblyVersion()
        {
            // The path is plain concatenation, so ClientPath must end with a separator; for
            // example, "C:\App\" plus "Main.exe".
            string myFilePath = ClientXmlConfig.ClientPath + ClientXmlConfig.ClientMainName;
            Version myVersion = GetFileVersion(myFilePath);
            return myVersion.ToString();
        }
        /// <summary>
        /// 获取程序集文件版本
        /// </summary>
        public Version GetFileVersion(string filePath)
        {
            // FileVersionInfo.GetVersionInfo throws FileNotFoundException when the file does not
            // exist.
            FileVersionInfo myVersionInfo = FileVersionInfo.GetVersionInfo(filePath);
            string strVersion = myVersionInfo.FileVersion;
            if (strVersion.Contains(".."))
                strVersion = strVersion.Replace("..", ".0.");
            // The Version constructor needs two to four numeric components and throws on any other
            // text.
            Version myVersion = new Version(strVersion);
            return myVersion;
        }

        /// <summary>
        /// 获取代码版本号
        /// </summary>
        public int GetCodeVersion()
        {
            // With no database helper this returns 1 without any database access; int.Parse("1")
            // is simply 1.
            if (BizDBHelper == null)
                return int.Parse("1");
            // A missing row is seeded with "0", marked with SetAdd and saved, so the first call on
            // a new database returns 0.
            MUpgradeParams myModel = BizDBHelper.GetModel<MUpgradeParams>(UpdateParams.CodeVersion.ToString());
            if (myModel == null)
            {
                myModel = new MUpgradeParams();
                myModel.ParamsId = UpdateParams.CodeVersion.ToString();
                myModel.ParamsValue = "0";
                myModel.ModifyTime = DateTime.Now;
                myModel.ModelInstance.SetAdd();
                BizDBHelper.UpdateModel(myModel);
            }
            // int.Parse throws FormatException if the stored value is not an integer.
            int myVesion = int.Parse(myModel.ParamsValue);
            return myVesion;
        }

        /// <summary>
        /// The lookup shared by every parameter method, and it does not return null. A missing row
        /// is built with the given id and default value and the current time, marked with SetAdd
        /// and saved before returning. An existing row is returned as loaded, without saving.
        /// </summary>
        MUpgradeParams GetUpgradeParams(string myName, string myDefaultValue)
        {
            MUpgradeParams myModel = BizDBHelper.GetModel<MUpgradeParams>(myName);
            if (myModel == null)
            {
                myModel = new MUpgradeParams();
                myModel.ParamsId = myName;
                myModel.ParamsValue = myDefaultValue;
                myModel.ModifyTime = DateTime.Now;
                myModel.ModelInstance.SetAdd();
                BizDBHelper.UpdateModel(myModel);
            }
            return myModel;
        }
        
        #endregion
    }
}
