/*
 * Wires the dynamic UI engine's hooks on UIEngineConfig to five manager objects and a file storage
 * object held in static fields, and lets other subsystems register their own handlers under a
 * source system id. InitDynamicComponent must run first: it creates the managers and binds every
 * engine delegate to them, and until it runs each manager field is null, so any Register call that
 * passes validation then throws NullReferenceException. Each Register method checks its arguments
 * and forwards them to the manager that also serves the matching engine hook. Attachment hooks go
 * through three private adapters that turn an MAttachment into BFileStorage calls.
 */
using System.Runtime.CompilerServices;
using BRIRITOR.DynamicUI;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.Common;
using BRIRITOR.Common.XmlEngine;
using BRIRITOR.CysaRel.Forms.DynamicForm;
using BRIRITOR.DynamicUI.BizModel;
using BRIRITOR.BizComm.Storage;

namespace BRIRITOR.CysaRel.Forms

{
    /// <summary>
    /// All fields below are null until InitDynamicComponent runs and are shared process-wide;
    /// calling InitDynamicComponent again replaces every instance and rebinds the engine delegates
    /// to the new objects.
    /// </summary>
    public static class BDynamicFormManage
    {
        //客户管理对象
        private static BRIRITOR.CysaRel.Forms.DynamicForm.BCustomFunctionManage m_FunctionManager;
        //数据源管理对象
        private static BRIRITOR.CysaRel.Forms.DynamicForm.BSourceManage m_SourceManager;
        //查询界面日期控件的默认值管理对象
        private static BRIRITOR.CysaRel.Forms.DynamicForm.BDefaultDateManage m_DateManager;
        //控件管理对象
        private static BRIRITOR.CysaRel.Forms.DynamicForm.BBizControlManage m_ControlManager;
        //单据操作管理对象
        private static BRIRITOR.CysaRel.Forms.DynamicForm.BBizDataManage m_BizDataManager;
        //附件管理对象
        private static BFileStorage m_AttachmentManager;

        /// <summary>
        /// NoInlining, used on every method here, stops the JIT from inlining the method, so each
        /// call keeps its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadAssemblyVersion()
        {
            // The engine's version query is answered from FrameRunConfig's client version
            // converted to a string, not from assembly metadata, despite the method name.
            return FrameRunConfig.SoftwareDefine.ClientVerion.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitDynamicComponent()
        {
            // All six objects are created before any delegate is built, because binding a delegate
            // to an instance method of a null field throws; moving a binding above its manager's
            // creation breaks initialization.
            m_FunctionManager = new BCustomFunctionManage();
            m_SourceManager = new BSourceManage();
            m_DateManager = new BDefaultDateManage();
            m_ControlManager = new BBizControlManage();
            m_BizDataManager = new BBizDataManage();
            m_AttachmentManager = new BFileStorage();

            //初始化动态框架参数
            UIEngineConfig.DbHelper = DataAccess.BizEntityHelper.DbHelper;
            // The engine calls ReadAssemblyVersion through this delegate whenever it needs the
            // version string.
            UIEngineConfig.OnReadAssemblyVersion = new VersionEventHandle(ReadAssemblyVersion);
            // Lines from here to 54 route menu, image, check-box, button-state and
            // function-template requests to m_FunctionManager, which also holds the handlers given
            // to the RegisterSend through RegisterFunTemplateReader methods.
            UIEngineConfig.OnClickCustomFunction = new FunctionClickEventHandle(m_FunctionManager.ExecCustomFunction);
            UIEngineConfig.CreateSubMenu = new BRIRITOR.DynamicUI.CreateMenuEventHandle(m_FunctionManager.CreateCustomSubMenu);
            UIEngineConfig.ReadFunctionImage = new ReadImageEventHandle(m_FunctionManager.GetCustomFunctionImage);
            UIEngineConfig.ReadCheckedState = new CheckedEventHandle(m_FunctionManager.GetCheckedBoxValue);
            UIEngineConfig.SetCheckedState = new SaveCheckedEventHandle(m_FunctionManager.SaveCheckedValue);
            // This hook is typed ButtonStateEventHandler, a different delegate type from the
            // ButtonStateEventHandle taken by RegisterSaveBoxButtonManager, so the two cannot be
            // swapped.
            UIEngineConfig.OnResetButtonState = new ButtonStateEventHandler(m_FunctionManager.SetFunctionButtonState);
            UIEngineConfig.ReadFunTemplateName = new SelecteFunTemplateEventHandler(m_FunctionManager.ReadDynamicFunTemplateName);

            // Lines from here to 63 bind every combo-box, linkage, dialog, tree and source-setting
            // request to m_SourceManager, the same object the Register*Source methods fill.
            UIEngineConfig.OnReadComboboxGridSource = new GridStyleEventHandle(m_SourceManager.CreateGridComboBoxSource);
            UIEngineConfig.OnReadComboboxSource = new TableEventHandle(m_SourceManager.CreateComboBoxSource);
            UIEngineConfig.OnReadLinkageGridSource = new LinkageGridSourceEventHandle(m_SourceManager.CreateLinkageGridComboBoxSource);
            UIEngineConfig.OnReadLinkageSource = new LinkageSourceEventHandle(m_SourceManager.CreateLinkageComboBoxSource);
            UIEngineConfig.OnReadDialogSource = new TextDialogSourceEventHandle(m_SourceManager.CreateTextDialogSource);
            UIEngineConfig.OnShowSourceDialogForm = new SourceEventHandler(m_SourceManager.CreateSourceSettingForm);
            UIEngineConfig.OnReadTreeComboBoxSource = new TreeComboBoxSourceEventHandler(m_SourceManager.CreateTreeComboBoxSource);
            // Value changes in a grid combo box come back through this hook to the manager that
            // holds the handlers from RegisterSelectComboBoxGridValue.
            UIEngineConfig.OnComboBoxGridValueChanged = new ValueChangedEventHandler(m_SourceManager.SelectComboBoxGridValue);

            // Default dates for query forms are both read and written through m_DateManager; no
            // Register method here adds handlers to it.
            UIEngineConfig.OnReadDateDefault = new ReadDateDefaultEventHandle(m_DateManager.ReadQueryFormDefaultDate);
            UIEngineConfig.UpdateDateDefault = new UpdateDateDefaultEventHandle(m_DateManager.UpdateQueryDefaultDate);
            // State sources sit with the date hooks but are served by m_SourceManager, matching
            // RegisterStateSource.
            UIEngineConfig.OnReadStateSource = new TableEventHandle(m_SourceManager.CreateStateSource);

            // Control config, validation and attribute requests go to m_ControlManager, which
            // holds handlers from RegisterAttribute, RegisterValidate, RegisterResetControlConfig
            // and RegisterQueryFormConfig.
            UIEngineConfig.OnReadControlConfig = new ReadControlConfigEventHandle(m_ControlManager.GetControlConfigList);
            UIEngineConfig.OnBizDataCheck = new DataCheckEventHandle(m_ControlManager.ValidateControlValue);
            UIEngineConfig.ReadControlAttributes = new ReadAttributeEventHandle(m_ControlManager.GetControlAttributes);

            UIEngineConfig.BeforeLoadDataValidate = new BizValidateEventHandle(m_BizDataManager.BeforeLoadBillsValidate);
            // Control config lookups by state also go to m_ControlManager, whose
            // ReadControlConfigByState serves this hook.
            UIEngineConfig.OnChangeControlStateValue = new ReadStateControlConfigEventHandle(m_ControlManager.ReadControlConfigByState);
            UIEngineConfig.ResetControlConfig = new ControlConfigEventHandle(m_ControlManager.ResetControlConfig);
            // The engine's query-form setup reads through here, reaching handlers given to
            // RegisterQueryFormConfig.
            UIEngineConfig.ReadQueryFormConfig = new ReadQueryConfigrEventHandler(m_ControlManager.GetQueryFormConfig);

            // Lines from here to 87 bind the record life cycle (load, save, add, delete, copy,
            // submit) to m_BizDataManager; the last assignment to a property is the one in effect.
            UIEngineConfig.BeforeLoadDataValidate = new BizValidateEventHandle(m_BizDataManager.BeforeLoadBillsValidate);
            // Save and delete share the DataSavingEventHandler type, so handlers from
            // RegisterBeforeSave and RegisterBeforeDelete have the same signature.
            UIEngineConfig.BeforeSaveData = new DataSavingEventHandler(m_BizDataManager.SaveBizDataDeal);
            UIEngineConfig.AfterSaveData = new SaveComplateEventHandle(m_BizDataManager.CustomSaveHint);

            // Adding a record goes to SetCustomDefaultValue, on the same manager that receives
            // handlers from RegisterDefaultValue.
            UIEngineConfig.BeforeAddData = new DataEventHandler(m_BizDataManager.SetCustomDefaultValue);
            UIEngineConfig.BeforeDeleteData = new DataSavingEventHandler(m_BizDataManager.DeleteBizDataDeal);
            UIEngineConfig.BeforeLoadCopyData = new DataEventHandler(m_BizDataManager.BeforeLoadCopyData);

            // After-delete and submit hooks complete the chain; handlers from RegisterAfterDelete
            // are stored on this same manager.
            UIEngineConfig.AfterDeleteData = new DataEventHandler(m_BizDataManager.AfterDeleteBizDataDeal);
            UIEngineConfig.AfterSubmitUpdated = new DataSubmitEventHandler(m_BizDataManager.WriteChangeData);

            // Attachment hooks bind to static adapters in this class rather than to
            // m_AttachmentManager directly, because the engine passes an MAttachment or a template
            // name while BFileStorage takes separate fields.
            UIEngineConfig.OnReadAttachment = new ReadAttachementEventHandle(ReadAttachmentFilePath);
            UIEngineConfig.OnUpdateAttachment = new UpdateAttachementEventHandle(UpdateAttachmentInfo);
            UIEngineConfig.OnDeleteAttachment = new DeleteAttachmentEventHandle(DeleteAttachmentInfo);
        }
        /// <summary>
        /// 属性只有并入到动态看板里才会生效，具体操作请参见类 BDynamicFormManage注入信息处
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterAttribute(string systemId, ReadAttributeEventHandle myMethod)
        {
            // Every Register method checks the same two things before forwarding: a non-empty
            // source system id and a non-null handler. Either failure throws CysaRelException of
            // type SystemBusinessError and leaves the manager untouched.
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入控件属性错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入控件属性错误:方法句柄为空");
            // Attributes go to the control manager, not the source manager; the engine reaches
            // them through ReadControlAttributes.
            m_ControlManager.RegisterAttribute(systemId, myMethod);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DeleteAttachmentInfo(string templateName, string pickupCode)
        {
            // Deletion goes by pickup code alone; an empty code throws before storage is touched,
            // and templateName is not passed on.
            if (string.IsNullOrEmpty(pickupCode)) throw new CysaRelException(ExceptionType.SystemBusinessError, "删除附件时发生错误:取货码不能为空");           
            // Reached only through OnDeleteAttachment.
            m_AttachmentManager.DeleteFile(pickupCode);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string UpdateAttachmentInfo(MAttachment sender)
        {
            // PrimaryId, FileName and Body are passed to storage as they stand, and the string
            // SaveFile returns goes back to the engine as the hook result.
            var res = m_AttachmentManager.SaveFile(sender.PrimaryId, sender.FileName,sender.Body);
            return res;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadAttachmentFilePath(MAttachment sender)
        {
            // The path is looked up by pickup code and file name, and whatever GetFilePath
            // returns, including null or empty, goes back to the engine unchanged.
            var path = m_AttachmentManager.GetFilePath(sender.PickupCode, sender.FileName);
            return path;
        }
        /// <summary>
        /// 获取表格下拉框数据源(注：创建界面前加载此函数，请确保在已登陆所访问数据库)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterGridComboBoxSource(string systemId, GridStyleEventHandle myMethod)
        {
            // Registration must precede building the form, since the engine asks for grid combo
            // sources through OnReadComboboxGridSource while the form is created.
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入表格下拉数据源错误:来源系统id不允许为空");
            if(myMethod==null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入表格下拉数据源错误:方法句柄为空");
            // Stored in the same source manager object that serves OnReadComboboxGridSource.
            m_SourceManager.RegisterGridComboBoxSource(systemId, myMethod);
        }
        /// <summary>
        /// 注册下拉框数据源读取方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterComboBoxSource(string systemId, TableEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入下拉数据源错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入下拉数据源错误:方法句柄为空");
            // Stored in the manager that serves OnReadComboboxSource.
            m_SourceManager.RegisterComboBoxSource(systemId, myMethod);
        }
        /// <summary>
        /// 注册表格联动下拉框数据源读取方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterLinkageGridComboBoxSource(string systemId, LinkageGridSourceEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入表格联动下拉数据源错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入表格联动下拉数据源错误:方法句柄为空");
            // Stored in the manager that serves OnReadLinkageGridSource.
            m_SourceManager.RegisterLinkageGridComboBoxSource(systemId, myMethod);
        }
        /// <summary>
        /// 注册联动下拉框数据源读取方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterLinkageComboBoxSource(string systemId, LinkageSourceEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入表格联动下拉数据源错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入表格联动下拉数据源错误:方法句柄为空");
            // Stored in the manager that serves OnReadLinkageSource; the two linkage methods
            // differ only in delegate type and target registry.
            m_SourceManager.RegisterLinkageComboBoxSource(systemId, myMethod);
        }
        /// <summary>
        /// 注册文本对话框数据源读取方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterTextDialogSource(string systemId, TextDialogSourceEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入文帮对话框据源错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入文帮对话框数据源错误:方法句柄为空");
            // Stored in the manager that serves OnReadDialogSource.
            m_SourceManager.RegisterTextDialogSource(systemId, myMethod);
        }
        /// <summary>
        /// 注册单据状态下拉框数据源读取方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterStateSource(string systemId, TableEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入单据状态下拉数据源错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入单据状态下拉数据源错误:方法句柄为空");
            // Uses the same TableEventHandle type as RegisterComboBoxSource but a separate
            // registry, read through OnReadStateSource, so a handler registered here is not used
            // for plain combo boxes.
            m_SourceManager.RegisterStateSource(systemId, myMethod);
        }

        /// <summary>
        /// 注册设置源窗口调用方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterSettingSourceForm(string systemId, SourceEventHandler myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入设置源窗口错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入设置源窗口错误:方法句柄为空");
            // Stored in the manager that serves OnShowSourceDialogForm.
            m_SourceManager.RegisterSettingSourceForm(systemId, myMethod);
        }
        /// <summary>
        /// 注册树形下拉框数据源读取方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterTreeComboBoxSource(string systemId, TreeComboBoxSourceEventHandler myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入树形下拉数据源错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入树形下拉数据源错误:方法句柄为空");
            // Stored in the manager that serves OnReadTreeComboBoxSource.
            m_SourceManager.RegisterTreeComboBoxSource(systemId, myMethod);
        }

        /// <summary>
        /// 注册下拉表格值更替事件处理方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterSelectComboBoxGridValue(string systemId, ValueChangedEventHandler myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入下拉表格值处理方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入下拉表格值处理方法错误:方法句柄为空");
            // Stored in the manager that serves OnComboBoxGridValueChanged.
            m_SourceManager.RegisterSelectComboBoxGridValue(systemId, myMethod);
        }

        /// <summary>
        /// 注册界面控件数据的验证事件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterValidate(string systemId, DataCheckEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入控件值数据验证事件错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入控件值数据验证事件错误:方法句柄为空");
            // Stored in the control manager that serves OnBizDataCheck.
            m_ControlManager.RegisterValidate(systemId, myMethod);
        }
        /// <summary>
        /// 注册获取加载数据前的验证事件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterBeforeLoadBillValidate(string systemId, BizValidateEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入加载数据前验证事件错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入加载数据前验证事件错误:方法句柄为空");
            // Goes to m_BizDataManager, the object whose BeforeLoadBillsValidate serves
            // BeforeLoadDataValidate.
            m_BizDataManager.RegisterBeforeLoadBillsValidate(systemId, myMethod);
        }
        /// <summary>
        /// 注册重置控件信息调用事件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterResetControlConfig(string systemId, ControlConfigEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入重置控件信息调用错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入重置控件信息错误:方法句柄为空");
            // Stored in the control manager that serves ResetControlConfig.
            m_ControlManager.RegisterResetControlConfig(systemId, myMethod);
        }
        /// <summary>
        /// 注册动态界面保存前的自定义方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterBeforeSave(string systemId, DataSavingEventHandler myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态界面保存前的自定义方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态界面保存前的自定义方法错误:方法句柄为空");
            // Stored in the data manager that serves BeforeSaveData.
            m_BizDataManager.RegisterBeforeSave(systemId, myMethod);
        }
        /// <summary>
        /// 注册保存后的自定义方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterAfterSave(string systemId, SaveComplateEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态界面保存后的自定义方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态界面保存后的自定义方法时发生错误:方法句柄为空");
            // Stored in the data manager that serves AfterSaveData.
            m_BizDataManager.RegisterAfterSave(systemId, myMethod);
        }
        /// <summary>
        /// 注册单据被加载前的自定义方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterDefaultValue(string systemId, DataEventHandler myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入单据初始化前调用方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入单据加载初始化前调用方法时发生错误:方法句柄为空");
            // Goes to the data manager that serves BeforeAddData.
            m_BizDataManager.RegisterDefaultValue(systemId, myMethod);
        }
        /// <summary>
        /// 注册删除单据前的自定义方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterBeforeDelete(string systemId, DataSavingEventHandler myMethod)
        {
            // The error texts here are the same as in RegisterBeforeSave, so a failure message
            // alone does not show which of the two methods threw.
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态界面保存前的自定义方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态界面保存前的自定义方法错误:方法句柄为空");
            // Stored in the data manager that serves BeforeDeleteData.
            m_BizDataManager.RegisterBeforeDelete(systemId, myMethod);
        }
        /// <summary>
        /// 注册复制加载数据前的自定义方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterBeforeLoadCopyData(string systemId, DataEventHandler myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态界面复制数据前的自定义方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态界面复制数据前的自定义方法错误:方法句柄为空");
            // Stored in the data manager that serves BeforeLoadCopyData.
            m_BizDataManager.RegisterBeforeLoadCopyData(systemId, myMethod);
        }
        /// <summary>
        /// 注册删除单据后的自定义方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterAfterDelete(string systemId, DataEventHandler myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入单据被删除后调用方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入单据被删除后调用方法时发生错误:方法句柄为空");
            // Stored in the data manager that serves AfterDeleteData.
            m_BizDataManager.RegisterAfterDelete(systemId, myMethod);
        }
        /// <summary>
        /// 注入发送访问函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterSend(string systemId, ReportCommEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入功能调用发送方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入功能调用发送方法时发生错误:方法句柄为空");
            // Send, receive and receipt handlers share ReportCommEventHandle, so the register
            // method chosen, not the delegate type, decides which role a handler fills.
            m_FunctionManager.RegisterSend(systemId, myMethod);
        }
        /// <summary>
        /// 注入接收访问函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterReceive(string systemId, ReportCommEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入功能接收调用方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入功能接收调用方法时发生错误:方法句柄为空");
            // Stored in the function manager as the receive handler for this system id.
            m_FunctionManager.RegisterReceive(systemId, myMethod);
        }
        /// <summary>
        /// 注入回执查询访问函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterReceipt(string systemId, ReportCommEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入功能回执查询调用方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入功能回执查询调用方法时发生错误:方法句柄为空");
            // Stored in the function manager as the receipt-query handler for this system id.
            m_FunctionManager.RegisterReceipt(systemId, myMethod);
        }
        /// <summary>
        /// 注入通信按钮启用函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterCommValidate(string systemId, EnableValidateEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入通信功能启用检验方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入通信功能启用检验方法时发生错误:方法句柄为空");
            // Stored in the function manager as the check that decides whether communication
            // buttons are enabled.
            m_FunctionManager.RegisterCommValidate(systemId, myMethod);
        }
        /// <summary>
        /// 注入插件，用于扩展自定义条件           
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterExtendManager(string systemId, ExtendFunctionBase myManager)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入功能组件错误:来源系统id不允许为空");
            if (myManager == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入功能组件错误:方法句柄为空");
            // Unlike the other Register methods this takes an ExtendFunctionBase object rather
            // than a delegate; the null check is the same.
            m_FunctionManager.RegisterExtendManager(systemId, myManager);
        }
        /// <summary>
        /// 注入动态看板模板读取处理函数        
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterFunTemplateReader(string systemId, ReadTemplateNameEventHandle myManager)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态看板组件读取处理方法错误:来源系统id不允许为空");
            if (myManager == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入动态看板组件读取处理方法错误:方法句柄为空");
            // Stored in the function manager, whose ReadDynamicFunTemplateName serves the engine's
            // ReadFunTemplateName hook.
            m_FunctionManager.RegisterFunTemplateReader(systemId, myManager);
        }
        /// <summary>
        /// 注入按钮启用控制           
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterCustomButtonEnable(string systemId, ButtonEnableEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入自定义按钮启用检验方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入自定义按钮启用检验方法时发生错误:方法句柄为空");
            // Stored in the function manager as the enable check for custom buttons.
            m_FunctionManager.RegisterCustomButtonEnable(systemId, myMethod);
        }
        /// <summary>
        /// 注入保存盒上按钮状态管理           
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterSaveBoxButtonManager(string systemId, ButtonStateEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入保存盒按钮状态管理方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入保存盒按钮状态管理方法时发生错误:方法句柄为空");
            // Stored in the function manager, which ReadSavaBoxButtonState below queries.
            m_FunctionManager.RegisterSaveBoxButtonManager(systemId, myMethod);
        }
        /// <summary>
        /// 读取保存盒上按钮状态           
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ButtonStates ReadSavaBoxButtonState(string templateName, string buttonName)
        {
            // Only templateName is checked; buttonName is passed on even when null or empty.
            if (string.IsNullOrEmpty(templateName)) throw new CysaRelException(ExceptionType.SystemBusinessError, "读取保存盒按钮状态错误:模板名为空");
            // Whatever state the function manager returns is handed back as-is.
            var buttonState = m_FunctionManager.ReadSavaBoxButtonState(templateName, buttonName);  
            return buttonState;
        }
        /// <summary>
        /// 注入查询界面的初始状态查询方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterQueryFormConfig(string systemId, ReadQueryFormConfig myMethod)
        {
            if (string.IsNullOrEmpty(systemId)) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入查询界面的初始状态查询方法错误:来源系统id不允许为空");
            if (myMethod == null) throw new CysaRelException(ExceptionType.SystemBusinessError, "注入查询界面的初始状态查询方法错误:方法句柄为空");
            // Stored in the control manager, whose GetQueryFormConfig serves the engine's
            // ReadQueryFormConfig hook.
            m_ControlManager.RegisterQueryFormConfig(systemId, myMethod);
        }
    }
}
