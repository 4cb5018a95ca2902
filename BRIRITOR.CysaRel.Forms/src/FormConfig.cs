/*
 * FormConfig is a static hub that connects the forms layer to outside engines. Its static
 * constructor registers a resource reader with DataAccess. The Init methods set up the report
 * engine, file storage, the rule engine, printing and dynamic forms, and most of them route data
 * work through DataAccess.BizEntityHelper. Plugin and control-config calls are passed on to their
 * managers. Report generation only works after InitReportEngine has run, because
 * ReadReportTemplate and CreateBizReport both need the engine it builds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

using SystemData = System.Data;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.XmlEngine;
using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.UStyle;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.CysaRel.Forms.EnterControl;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.VerManage;
using BRIRITOR.BizComm.Storage;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.Common.RuleEngine;
using BRIRITOR.ReportPrint;
using BRIRITOR.CysaRel.Forms.CheckRule;
using CysaRelParamStore = BRIRITOR.CysaRel.LocalConfig.BParamsManage;

using BRIRITOR.CysaRel.Forms.BizPlugin;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.Monitoring.Model;

namespace BRIRITOR.CysaRel.Forms
{
  public static class FormConfig
  {
    #region 启动设置/全局设置
    internal const string EMPTY_STRING = "@@Empty";
    #region 静态变量
    /// <summary>
    /// The value is copied once, when the type initializes. A later change to
    /// CysaRelFormPutIn.TempSaveStateId is not picked up here.
    /// </summary>
    private static String m_TempSaveStateId=CysaRelFormPutIn.TempSaveStateId;
    /// <summary>
    /// Defaults to "1" until a caller assigns another id.
    /// </summary>
    public static String NewStateId { get; set; } = "1";
    /// <summary>
    /// The setter writes only FormConfig's own field; CysaRelFormPutIn.TempSaveStateId is left
    /// unchanged.
    /// </summary>
    public static String TempSaveStateId
    {
      get { return FormConfig.m_TempSaveStateId; }
      set { FormConfig.m_TempSaveStateId = value; }
    }

    private static ReportManage m_ReportEngine;
    /// <summary>
    /// Only InitReportEngine assigns this, so it stays null until that call; ReadReportTemplate
    /// checks for that null.
    /// </summary>
    public static ReportManage ReportEngine
    {
      get { return FormConfig.m_ReportEngine; }
      private set { FormConfig.m_ReportEngine = value; }
    }

    private static FormatTextEventHandle m_OnReadStandardStyleName;
    public static FormatTextEventHandle OnReadStandardStyleName
    {
      get { return FormConfig.m_OnReadStandardStyleName; }
      set { FormConfig.m_OnReadStandardStyleName = value; }
    }

    private static FormatControlModulesEventHandle m_FormatControlModules;
    public static FormatControlModulesEventHandle FormatControlModules
    {
      get { return FormConfig.m_FormatControlModules; }
      set { FormConfig.m_FormatControlModules = value; }
    }

    private static BTemplateManage s_BizTemplateManager;
    /// <summary>
    /// Created on first read. Assigning null makes the next read build a fresh BTemplateManage.
    /// </summary>
    public static BTemplateManage BizTemplateManager
    {
      get
      {
        if (s_BizTemplateManager == null)
          s_BizTemplateManager = new BTemplateManage();
        return s_BizTemplateManager;
      }
      set
      {
        s_BizTemplateManager = value;
      }
    }

    public static Boolean ForbiddenManageFilter { get; set; }

    public static Boolean ForbiddenCodeFilter { get; set; }

    public static Boolean ForbiddenEnterFilter { get; set; }

    public static Boolean ForbiddenSwitchFilter { get; set; }

    public static Boolean ForbiddenRuleFilter { get; set; }

    /// <summary>
    /// Keyed by template name and checked before BizTemplateManager in ReadReportTemplate.
    /// </summary>
    private static Dictionary<string, IReportTemplate> m_TemplateCollection = new Dictionary<string, IReportTemplate>();
    #endregion 静态变量

    #region 初始化外部引擎
    /// <summary>
    /// Runs before the first use of any FormConfig member, so the "Forms" resource handler is
    /// registered before any Init method can run.
    /// </summary>
    static FormConfig()
    {
      DataAccess.AddResources("Forms", new ReadMappingEventHandle(ReadObjectMappingInfo));
    }

    /// <summary>
    /// Looks up objName only as a string resource and ignores assemablyName. A missing, empty or
    /// non-string resource gives null. Otherwise the text is encoded with Encoding.Default, so the
    /// bytes follow the platform's default encoding.
    /// </summary>
    private static Stream ReadObjectMappingInfo(String assemablyName, String objName)
    {
      String content = BRIRITOR.CysaRel.Forms.Properties.Resources.ResourceManager.GetObject(objName) as String;
      if (String.IsNullOrEmpty(content))
        return null;
      byte[] bArr = System.Text.Encoding.Default.GetBytes(content);
      MemoryStream mStream = new MemoryStream(bArr);
      return mStream;
    }

    internal static void InitReportEngine()
    {
      // Each call replaces any earlier engine and wires its load, update and count callbacks to
      // the shared database helper.
      ReportEngine = new ReportManage();
      ReportEngine.CreatEmptyNode = true;
      ReportEngine.OnLoadData = new LoadDataHandle(OnReportEngineLoadData);
      ReportEngine.OnUpdateData = new UpdateDataSetHandle(OnReportEngineUpdateData);
      ReportEngine.OnGetRecordCount = new RecordCountHandle(OnReportEngineGetRecordCount);
    }

    private static SystemData.DataTable OnReportEngineLoadData(String sqlText, String tableName)
    {
      SystemData.DataTable newTable = DataAccess.BizEntityHelper.DbHelper.GetDataTable(sqlText);
      if (newTable == null)
        return null;
      // The result table is renamed to tableName, and a null table is passed back unchanged.
      newTable.TableName = tableName;
      return newTable;
    }

    private static void OnReportEngineUpdateData(List<string> updateSql, List<System.Data.DataTable> tableCollect, string condition)
    {
      // The SQL statements and the changed tables are both added on the same helper inside one
      // transaction, SQL first and tables second.
      DataAccess.BizEntityHelper.ExecuteInTransaction(myHelper =>
      {
        myHelper.DbHelper.AddObject(updateSql);
        myHelper.DbHelper.AddObject(tableCollect);
      });
    }

    private static Int32 OnReportEngineGetRecordCount(String sqlText)
    {
      // A null scalar counts as 0. Otherwise the value is converted, so a scalar of 42 gives 42.
      Object resultObj = DataAccess.BizEntityHelper.DbHelper.GetObject(sqlText);
      if (resultObj == null)
        return 0;
      return Convert.ToInt32(resultObj);
    }

    internal static void InitFileStorage(Boolean isServer)
    {
      // One parameter manager serves both the save and read callbacks, and parameter names go
      // through GetFileStorageParamName.
      CysaRelParamStore myManager = new CysaRelParamStore();
      StorageConfig.DbConnect = FrameRunConfig.DBConnectionConfig.DbConnectString;
      StorageConfig.DatabaseType = FrameRunConfig.DBConnectionConfig.DbType;
      StorageConfig.SaveStorageParam = (myParam, myValue) =>
      {
        String paramName = GetFileStorageParamName(myParam);
        myManager.UpdateBIzParam(paramName, myValue, false);
      };
      StorageConfig.ReadStorageParam = myParam => ReadFileStorageParam(myManager, myParam);
      //初始服务器端，仅服务器机为本地时初始化
      String rootDirectory = ReadFileStorageParam(myManager, ParamNames.RootDirectory);
      String isRemote = myManager.GetBizParamValue("IsRemote", String.Empty, false);
      // Only a missing or empty IsRemote gives a local client. Any other stored value, even "0",
      // goes to the server or remote-client branch, picked by isServer.
      if (isRemote == String.Empty)
        StorageConfig.InitClientOfLocal(rootDirectory);
      else
      {
        if (isServer)
          StorageConfig.InitServerOfLocal(rootDirectory);
        else
          StorageConfig.InitClientOfRemote();
      }
    }

    /// <summary>
    /// A stored non-empty value wins. Otherwise a default is chosen and saved back, so the next
    /// read finds it: an unset TempDirectory becomes "Temp", stored under
    /// "FileStorage.TempDirectory".
    /// </summary>
    private static String ReadFileStorageParam(CysaRelParamStore myManager, ParamNames myParam)
    {
      String paramName = GetFileStorageParamName(myParam);
      String paramValue = myManager.GetBizParamValue(paramName, String.Empty, false);
      if (!String.IsNullOrEmpty(paramValue))
        return paramValue;
      switch (myParam)
      {
        case ParamNames.RootDirectory:
          paramValue = FrameRunConfig.DefaultShareRootDirectory;
          break;
        case ParamNames.TempDirectory:
          paramValue = "Temp";
          break;
        case ParamNames.LostDirectory:
          paramValue = "Lost";
          break;
      }
      myManager.UpdateBIzParam(paramName, paramValue, false);
      return paramValue;
    }

    /// <summary>
    /// Maps each of the three directory parameters to its "FileStorage." key; any other value maps
    /// to an empty name.
    /// </summary>
    private static String GetFileStorageParamName(ParamNames myParam)
    {
      String paramName = String.Empty;
      switch (myParam)
      {
        case ParamNames.RootDirectory:
          paramName = "FileStorage.RootDirectory";
          break;
        case ParamNames.TempDirectory:
          paramName = "FileStorage.TempDirectory";
          break;
        case ParamNames.LostDirectory:
          paramName = "FileStorage.LostDirectory";
          break;
      }
      return paramName;
    }

    internal static void InitRuleEngine()
    {
      // Rule definitions are read from the EnterRuleInfo table over the shared DbHelper.
      RuleConfig.RuleDefineTable = "EnterRuleInfo";
      RuleConfig.SetDbConnection(DataAccess.BizEntityHelper.DbHelper);
    }

    internal static void InitPrint()
    {
      // The same DbHelper is given for both arguments.
      DataConfig.InitDataConfig(DataAccess.BizEntityHelper.DbHelper, DataAccess.BizEntityHelper.DbHelper);
      // Each call adds another handler. PrintConfig.UserSign follows the current user's id, or
      // becomes null when no user is set.
      UserPersonalize.AfterUserChanged += () =>
      {
        PrintConfig.UserSign = UserPersonalize.UserInfo == null ? null : UserPersonalize.UserInfo.UserId;
      };
    }

    internal static void InitDynamicForm()
    {
      BDynamicFormManage.InitDynamicComponent();
    }

    /// <summary>
    /// 重新设置录入规则缓存
    /// </summary>
    public static void ResetRuleCache()
    {
      RuleManage.Instance.ReSetCache();
    }

    /// <summary>
    /// 初始换界面插件系统
    /// </summary> 
    public static void InitPluginSystem()
    {
      PluginConfig.InitPluginSystem();
    }

    /// <summary>
    /// 刷新初始化后插入的界面插件
    /// </summary>
    public static void RefreshPlugins()
    {
      PluginConfig.RefreshPlugins();
    }

    /// <summary>
    /// 刷新界面插件
    /// </summary>
    public static void ReloadPlugins()
    {
      PluginConfig.ReloadPlugins();
    }

    /// <summary>
    /// 添加界面插件
    /// </summary>
    /// <param name="myToolInfo">插件内容信息</param>
    /// <param name="myInstallInfo">插件安装信息</param>
    public static void AppendPlugin(MToolInfo myToolInfo, MToolManage myInstallInfo)
    {
      PluginConfig.AppendPlugin(myToolInfo, myInstallInfo);
      // ModulePlugins is cleared after every plugin change, here and in RemovePlugin.
      PluginConfig.ModulePlugins.Clear();
    }

    /// <summary>
    /// 移除界面插件
    /// </summary>
    /// <param name="pluginId">插件ID</param>
    public static void RemovePlugin(String pluginId)
    {
      // An empty id throws. A missing installed list or an unknown id returns quietly and leaves
      // ModulePlugins as it was.
      if (String.IsNullOrEmpty(pluginId))
        throw new CysaRelException(ExceptionType.ParameterIsInvalid, "移除插件需指定插件ID！");
      if (PluginConfig.InstalledPlugins == null)
        return;
      MPluginEntity pluginEntity = PluginConfig.InstalledPlugins.Find(myItem => myItem.PluginId == pluginId);
      if (pluginEntity == null)
        return;
      PluginConfig.InstalledPlugins.Remove(pluginEntity);
      PluginConfig.ModulePlugins.Clear();
    }
    #endregion 初始化外部引擎

    #region 控制录入设置 Begin
    /// <summary>
    /// 刷新录入控制缓存
    /// </summary>
    public static void ResetControlConfigCache()
    {
      BControlManage.Instance.ReSetCache();
    }

    public static List<MControlGroup> GetControlGroup(String moduleId)
    {
      // A null or empty id throws before BControlManage is asked; GetControlModules checks the
      // same way.
      if (String.IsNullOrEmpty(moduleId))
        throw new CysaRelException(ExceptionType.ParameterIsInvalid, "模块编码无效，不能为NULL");
      List<MControlGroup> myResults = BControlManage.Instance.GetControlGroup(moduleId);
      return myResults;
    }

    public static List<MModuleDefine> GetControlModules(String moduleId)
    {
      if (String.IsNullOrEmpty(moduleId))
        throw new CysaRelException(ExceptionType.ParameterIsInvalid, "模块编码无效，不能为NULL");
      List<MModuleDefine> myResults = BControlManage.Instance.GetControlModules(moduleId);
      return myResults;
    }

    /// <summary>
    /// 启用/刷除控件上右击菜单中不允许的粘贴操作
    /// </summary>
    public static void SetControlPasteEnable(System.Windows.Forms.Control sender, Boolean isDisable)
    {
      if (sender == null)
        throw new CysaRelException(ExceptionType.ParameterIsInvalid, "错误的控件！");
      // A control with children is not changed itself; only its descendants down to the leaves
      // are.
      if (sender.HasChildren)
      {
        foreach (System.Windows.Forms.Control entity in sender.Controls)
        {
          SetControlPasteEnable(entity, isDisable);
        }
        return;
      }
      // A leaf that does not implement IUStyleText is skipped, so a UComboBoxGrid has its search
      // changed only if it also passes this check.
      IUStyleText myStyleControl = sender as IUStyleText;
      if (myStyleControl == null)
        return;
      myStyleControl.DisablePaste = isDisable;

      UComboBoxGrid comboBoxGrid = sender as UComboBoxGrid;
      if (comboBoxGrid != null)
      {
        comboBoxGrid.DisableSearch = isDisable;
      }
    }

    #endregion 控制录入设置 End

    #region 打印报表设置 Begin

    /// <summary>
    /// 获取报表模板
    /// </summary>
    /// <param name="templateName">模板名</param>
    /// <returns>报表模板实体</returns>
    public static IReportTemplate ReadReportTemplate(String templateName)
    {
      // Calling this before InitReportEngine throws a StatusIsInvalid exception.
      if (ReportEngine == null)
        throw new CysaRelException(BRIRITOR.CysaRel.Forms.Properties.Resources.H_2141, ExceptionType.StatusIsInvalid);
      IReportTemplate template = null;
      //1. 使用缓存对象
      if (m_TemplateCollection.ContainsKey(templateName))
        template = m_TemplateCollection[templateName];
      else
      {
        //2. 使用配置对象
        Byte[] templteBody = BizTemplateManager.ReadTemplateBody(templateName);
        // The stored template bytes are parsed as an XML template under the given name.
        template = TemplateManage.ReadXmlTempletFile(templateName, templteBody);
      }
      return template;
    }

    /// <summary>
    /// 生成报表
    /// </summary>
    /// <param name="templateName">模板名</param>
    /// <param name="model">传入的业务实体对象</param>
    /// <returns>报表内容</returns>
    public static Byte[] CreateBizReport(String templateName, IModelOperate model)
    {
      // The model is checked first; templateName is checked only inside ReadReportTemplate and the
      // engine.
      if (model == null)
        throw new CysaRelException(ExceptionType.ObjectIsNull, "传入的参数为NULL!");
      IReportTemplate template = ReadReportTemplate(templateName);
      // Builds the report from the template and model, passing null as the third argument.
      Byte[] reportBytes = ReportEngine.CreateXmlReport(template, model, null);
      return reportBytes;
    }

    #endregion 打印报表设置 End
    #endregion 启动设置 End
  }
}
