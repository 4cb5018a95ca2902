/*
 * Provides a WinForms base form for entering one business document (a bill). A subclass calls
 * InitBizForm with an MBillsConfig, assigns SaveManager and ReadManager, and overrides hooks such
 * as CreateNewBizBills, CopyModel and SubmitControlData. On Load the form sizes itself and builds
 * its toolbar from the config, leaving out any names passed to RemoveFunction. It then loads
 * plugins and creates, opens or copies a document according to the constructor's init type. Every
 * path that shows a model goes through LoadBillsData, which moves EnterManager.DataState from Init
 * to EndInit around the plugin and control callbacks, and JudgeIsChanged counts any state other
 * than Normal as unsaved. Status values read from the model set the status label and the temp-save
 * menu, and decide whether the UI is locked with a red caption banner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.DynamicUI;
using BRIRITOR.CysaRel.Forms.BizBills;
using BRIRITOR.CysaRel.Forms.BizBills.BizFunction;
using BRIRITOR.CysaRel.Forms.BizPlugin;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.CysaRel.AuthInfo;

namespace BRIRITOR.CysaRel.Forms
{
    /// <summary>
    /// 业务表单的登记界面的基础父类，提供了对业务表单操作的所有封装函数。
    /// </summary>
    public class BizCertBase : UBaseForm, IBillsForm, IBizForm
    {

        #region - 初始化对象 -

        /// <summary>
        /// 创建登记界面，默认以新建单据的方式初始化
        /// </summary>
        public BizCertBase()
        {
            // InitializeComponent must run first, because EnterManager, InitBizForm and the layout
            // wiring all reference designer fields such as t_ntp_Info and t_ts_Operator.
            InitializeComponent();
            m_InitType = BillsInitTypes.New;
            // The list exists from construction on, so a subclass constructor can call
            // RemoveFunction before Load builds the toolbar from it.
            m_RemoveFunctionNames = new List<ButtonNames>();
            // This default is copied into LayoutManager by InitFormLayout, so a subclass that
            // wants another height must set FixedMaxHeight before calling InitBizForm.
            FixedMaxHeight = SystemInformation.WorkingArea.Height;
        }
        /// <summary>
        /// 根据外部传递的主键和初始化方式创建登记界面
        /// </summary>
        /// <param name="primaryId">业务单据的主键</param>
        /// <param name="myInitType">当前表单需要进行的初始化操作</param>
        /// <exception cref="CysaRelException"></exception>
        public BizCertBase(string primaryId, BillsInitTypes myInitType = BillsInitTypes.New)
            : this()
        {
            // Open and Copy later read this key through OpenBizBills in InitOrLoadBills, so for
            // them an empty key fails here, at construction, rather than at Load. New ignores the
            // key.
            m_PrimaryId = primaryId;
            m_InitType = myInitType;
            if ((myInitType == BillsInitTypes.Copy || myInitType == BillsInitTypes.Open) && string.IsNullOrEmpty(primaryId))
                throw new CysaRelException(ExceptionType.BUGReport, "primaryId");
        }

        /// <summary>
        /// 初始化时，必须指定当前业务表单的MBillsForm，此对象决定业务窗体的登记界面呈现形式，以及后续操作逻辑
        /// </summary>
        /// <param name="model">当前业务表单的配置参数对象</param>
        /// <exception cref="CysaRelException"></exception>
        protected void InitBizForm(MBillsConfig model)
        {
            // The config is stored before InitFormLayout because the CurrentConfig getter throws a
            // ConfigError while the field is null.
            if (model == null) throw new CysaRelException(ExceptionType.BUGReport, "model");
            m_CurrentConfig = model;
            // The save prompt parameters get the form's LocalCodeTitle, so the prompt uses the
            // same title as the form.
            if (m_CurrentConfig.SaveHintParam != null)
                m_CurrentConfig.SaveHintParam.LocalCodeTitle = model.LocalCodeTitle;

            // Layout is built during InitBizForm, which is normally called from the subclass
            // constructor. Page-building overrides reached from here can see only subclass fields
            // that were set before that call.
            InitFormLayout();
            IsUpdateData = false;
            // Only the manager is created here; BizBillsBase_Load later loads the plugins for
            // CurrentConfig.ModuleId into it.
            m_PluginManager = new BBizEnterPlugin();
            // Clears the designer's placeholder text from the status label until
            // ShowBillsStateName fills it.
            t_tsl_StateText.Text = string.Empty;
        }
        /// <summary>
        /// 初始化登记界面保存和打印类
        /// </summary>
        private void InitSaveManager()
        {
            // Runs on every SaveManager assignment. It reads CurrentConfig and
            // EnterManager.BindControls, so SaveManager must be assigned after InitBizForm. The
            // SubmitControlData delegate lets the saver pull on-screen values into the model
            // before saving.
            m_SaveManager.CurrentForm = this;
            m_SaveManager.CurrentConfig = CurrentConfig;
            m_SaveManager.BindControls = EnterManager.BindControls;
            m_SaveManager.SubmitControlData = SubmitCurrentBillsData;
        }
        /// <summary>
        /// 根据当前业务表单的布局格式，创建新的业务表单
        /// </summary>
        private void InitFormLayout()
        {
            if (CurrentConfig == null) return;
            // 初始化上下文控件的信息
            EnterManager.InitControlInfo(CurrentConfig.ModuleId, null);
            // 初始化模块或业务的自动排版对象
            LayoutManager = new BFormLayout();
            // 初始化自动排版对象
            LayoutManager.BizContainer = t_pnl_BizContainer;
            // The layout manager gets the form's panel, hint bar, menus and state manager so that
            // it can build and resize the entry area itself.
            LayoutManager.CurrentForm = this;
            LayoutManager.EnteringHintBar = t_ntp_Info;
            LayoutManager.EnterManager = EnterManager;
            LayoutManager.HintControlMenu = t_tsm_Hint;
            LayoutManager.HintSepLine = t_sep_More1;
            LayoutManager.OperateMenu = t_ts_Operator;
            // This copies the int value once; later changes to FixedMaxHeight on the form do not
            // reach LayoutManager.
            LayoutManager.FixedMaxHeight = this.FixedMaxHeight;
            // The handlers are subscribed before CreateBizInterface, so any page-building
            // callbacks it raises reach the overrides below.
            LayoutManager.OnLoadOnePageControl += new AddBizPanelEventHandle(CreateOnePageControls);
            LayoutManager.OnLoadMorePageControl += new AddBizPanelEventHandle(CreateMorePageControls);
            LayoutManager.OnTabControlSelected += new TabControlEventHandler(AfterTabPageSelected);
            // SupportStyleChange selects the dynamic, group-based interface. Submit, load and
            // after-load then work through IBizGroup controls instead of the direct-binding
            // overrides.
            LayoutManager.CreateBizInterface(CurrentConfig.ModuleId, CurrentConfig.SupportStyleChange);
        }

        /// <summary>
        /// 在单页情况下，用户自定义添加控件到登记界面上，动态模式下的方式
        /// </summary>
        protected virtual void CreateOnePageControls(BFormLayout myManager)
        {
            // In dynamic mode the base version throws a warning exception, which forces subclasses
            // to override it. In non-dynamic mode it does nothing.
            if (CurrentConfig != null && CurrentConfig.SupportStyleChange)
                throw new CysaRelException(Resources.H_2077 + "重载此方法 CreateOnePageControls ", ExceptionType.WarnningHint);
        }
        /// <summary>
        /// 在多页情况下，用户自定义添加控件到登记界面上，动态模式下的方式
        /// </summary>
        protected virtual void CreateMorePageControls(BFormLayout myManager)
        {
            // Follows the same rule as CreateOnePageControls, for multi-page layouts.
            if (CurrentConfig != null && CurrentConfig.SupportStyleChange)
                throw new CysaRelException(Resources.H_2077 + "重载此方法 CreateMorePageControls ", ExceptionType.WarnningHint);
        }
        /// <summary>
        /// 表单非动态模式下，最老式的直接绑定数据源的方式
        /// </summary>
        protected virtual void BindBizDataOnDirect()
        { }
        /// <summary>
        /// 多页情况下，选中某一页之后的操作
        /// </summary>
        protected virtual void AfterTabPageSelected(object sender, TabControlEventArgs e)
        { }

        #endregion

        #region - 公开函数 -

        /// <summary>
        /// 从外部事件（如列表多行选择时）加载数据到当前登记界面
        /// </summary>
        /// <param name="mySource"></param>
        /// <exception cref="CysaRelException"></exception>
        public void LoadOuterData(object mySource)
        {
            // Accepts either a ready model or a DataSet. Any other object, including null, ends at
            // the warning below and leaves the current document on screen.
            IModelOperate model = mySource as IModelOperate;
            // 修改这个方法的人，自己处理事件，捕获异常和输出警告
            if (model == null)
            {
                DataSet ds = mySource as DataSet;
                // A DataSet is converted by CreateImportObject, which throws unless the subclass
                // overrides it.
                if (ds != null) model = CreateImportObject(ds);
            }
            if (model == null)
            {
                UMessageBox.Waring(Resources.HP_013);
            }
            else
            {
                // After loading, the state is forced to Normal so that the imported data counts as
                // unchanged, and any open save prompt is dismissed.
                LoadBillsData(model);
                EnterManager.DataState = DataStates.Normal;
                m_SaveManager.CloseTipBox();
            }
        }
        /// <summary>
        /// 当外部的数据需要统一进行打开单据的时候，必须由开发人员重写这个函数
        /// </summary>
        /// <param name="mySource">外部传递过来的非实体类对象，通常是一个关联容器，如Hash数组诸如的，里面有主键，就可以打开</param>
        /// <returns></returns>
        protected virtual IModelOperate CreateImportObject(DataSet mySource)
        {
            // Base version always throws a warning exception; only LoadOuterData calls it, and
            // only for DataSet input.
            throw new CysaRelException(Resources.H_2077 + "CreateImportObject", ExceptionType.WarnningHint);
        }
        /// <summary>
        /// 重新排版登记表单的大小
        /// </summary>
        public void ResetFormSize()
        {
            // Throws a NullReferenceException if called before InitBizForm has created
            // LayoutManager.
            LayoutManager.ReSetFormSize();
        }
        /// <summary>
        /// 创建打印预览的管理类，支持打印的业务表单必须重写这个函数
        /// </summary>
        /// <returns>打印预览的管理类</returns>
        protected virtual BillsPrintBase CreatePrintManager()
        {
            // Called only from CreatePrintMenu, which runs when SupportPrint is set and Print has
            // not been removed. The returned object must not be null.
            throw new CysaRelException(Resources.H_2077 + "CreatePrintManager", ExceptionType.WarnningHint);
        }
        #endregion

        #region - 私有对象 -

        /// <summary>
        /// Backing field for FixedMaxHeight, set to the screen working-area height in the
        /// constructor.
        /// </summary>
        private int m_FixedMaxHeight;
        // 当前表单使用的配置参数
        private MBillsConfig m_CurrentConfig;
        // 当前对象所封装的数据源
        private IModelOperate m_CurrentModel;
        // 当前绑定业务单据的主键，这么做是为了防止插件可能修改了主键值（在软插件的所有事件中，登记表单调用主插件进行事件分发）
        private string m_CurrentBillsPrimaryValue;
        // 保存业务数据的控制类
        private BillsSaveBase m_SaveManager;
        // 进入登记界面状态管理器
        private BEnterManage m_EnterManager;
        // 动态UI界面引擎
        private InterfaceEngine m_BizUIEngine;
        // 读取业务字段数据的类
        private IReadManage m_ReadManager;
        // 数据通过外部传递过来的主键ID
        private string m_PrimaryId;
        // 当前表单需要进行的初始化操作
        private BillsInitTypes m_InitType;
        // 是否是强制进行退出当前表单，这个主要用于断点测试调用
        private bool m_ForceToExit;
        // 锁定信息提示
        private string m_LockInfo;
        // 锁定信息的大小
        private SizeF m_LockInfoSize;
        // 暂存单据按钮
        private ToolStripMenuItem m_TempSaveButton;
        // 新单据按钮
        private ToolStripSplitButton m_NewBillsButton;
        // 保存单据按钮
        private ToolStripSplitButton m_SaveBillsButton;
        // 单据模板菜单的管理类
        private BCreateTemplateMenu m_TemplateMenuCreator;
        // 插件的管理类
        private BBizEnterPlugin m_PluginManager;
        // 打印预览的管理类
        private BillsPrintBase m_PrintManager;
        // 需要移除的功能按钮
        private List<ButtonNames> m_RemoveFunctionNames;

        #endregion

        #region - 公开访问的属性 -

        /// <summary>
        /// 登记界面的布局格式配置信息，大多数核心进行自动排版的参数，都在这里面。
        /// 并且排版代码的时候，需要依赖这里进行自动排版。
        /// 这个对象如果为空，将检测出异常。
        /// </summary>
        [Browsable(false)]
        public MBillsConfig CurrentConfig
        {
            get
            {
                // Every toolbar, load and save path reads CurrentConfig, so none of them can run
                // before InitBizForm.
                if (m_CurrentConfig == null) throw new CysaRelException(Resources.H_2140, ExceptionType.ConfigError);
                return m_CurrentConfig;
            }
        }
        /// <summary>
        /// 登记界面操作的单据数据源。
        /// 在这里，业务表单没有对应的数据封装对象或是数据封装对象为空，系统将检测出异常。
        /// </summary>
        [Browsable(false)]
        public IModelOperate CurrentModel
        {
            get
            {
                // Reading the property before the first LoadBillsData or other assignment throws
                // instead of returning null.
                if (m_CurrentModel == null) throw new CysaRelException("HP_023", "这个可能是LoadBillsData忘了调用导致或接口处理不当导致！");
                return m_CurrentModel;
            }
            private set
            {
                // Assigning a non-null model refreshes the cached primary key. Assigning null
                // keeps the previous key. A key that is not a string is cached as null.
                m_CurrentModel = value;
                if (m_CurrentModel != null)
                    m_CurrentBillsPrimaryValue = m_CurrentModel.ModelInstance.GetPrimaryValue() as string;
            }
        }
        /// <summary>
        /// 业务单据当前是否是暂存状态，暂存状态下，意味着可以修改。
        /// </summary>
        [Browsable(false)]
        public bool IsTempSave
        {
            get
            {
                // Reads the stored original status through JudgeTempSaveState, so edits to the
                // status field that are not yet saved do not change the result.
                bool isTemp = JudgeTempSaveState();
                return isTemp;
            }
        }
        /// <summary>
        /// 界面引擎对象，打开另外一个业务窗体等场合里，都需要使用此对象
        /// </summary>
        [Browsable(false)]
        public InterfaceEngine BizUIEngine
        {
            get
            {
                // Created on first access from the bills template file under the assist directory.
                // A subclass can supply its own engine through the protected setter.
                if (m_BizUIEngine == null)
                {
                    string templatePath = FrameRunConfig.SoftwareDefine.AssistDirectroy + @"\Modules\UIRes\UITemplate\BillsTemplate.xml";
                    m_BizUIEngine = new InterfaceEngine(templatePath, string.Empty);
                }
                return m_BizUIEngine;
            }
            protected set { m_BizUIEngine = value; }
        }
        /// <summary>
        /// 业务表单读取数据源的管理类。
        /// 当这个对象为空的时候，将检测出异常。
        /// </summary>
        [Browsable(false)]
        public IReadManage ReadManager
        {
            get
            {
                // The subclass must assign a reader before any open, reload, copy-from-template or
                // ReadModelFormDataSet call.
                if (m_ReadManager == null) throw new CysaRelException("HP_023", "ReadManager");
                return m_ReadManager;
            }
            protected set
            {
                // The setter pushes CurrentConfig into the reader, so a reader can be assigned
                // only after InitBizForm.
                m_ReadManager = value;
                m_ReadManager.CurrentConfig = CurrentConfig;
            }
        }
        /// <summary>
        /// 业务表单保存相关数据源的管理类
        /// 当这个对象为空的时候，将检测出异常
        /// </summary>
        [Browsable(false)]
        public BillsSaveBase SaveManager
        {
            get
            {
                // The subclass must assign a saver before any load, because LoadBillsData and
                // CloseTipBox calls use the saver field directly.
                if (m_SaveManager == null) throw new CysaRelException("HP_023", "SaveManager");
                return m_SaveManager;
            }
            protected set
            {
                // A null saver is rejected. Each assignment rewires the new saver to this form
                // through InitSaveManager.
                if (value == null) throw new CysaRelException(ExceptionType.BUGReport, "SaveManager");
                m_SaveManager = value;
                InitSaveManager();
            }
        }
        /// <summary>
        /// 外部调用本业务表单之后，业务数据是否修改过标志；当打开本业务表单之后，是否进行过保存等操作。
        /// </summary>
        [Browsable(false)]
        public bool IsUpdateData { get; protected set; }

        #region - 提示信息 -
        /// <summary>
        /// 锁定提示－如果不为空，则当前对话框是锁定的，锁定的提示信息
        /// 当返回的对象为empty or null时，则表示未锁定
        /// 当这个属性被修改时，将计算出显示的尺寸
        /// </summary>
        protected string LockInfo
        {
            // An empty or null value means the form is not locked.
            get { return m_LockInfo; }
            set
            {
                m_LockInfo = value;
                // The text size is measured once with the caption font so that OnPaint can center
                // the banner without measuring again.
                m_LockInfoSize = CreateGraphics().MeasureString(value, this.CaptionTextFont);
            }
        }
        #endregion
        /// <summary>
        /// 当前窗体上，菜单条对象，目前主要是给切换菜单的时候，切换工具条上的icon用
        /// </summary>
        [Browsable(false)]
        public ToolStrip BindToolStrip
        {
            // Gives callers the same toolbar that CreatToolBarMenu fills.
            get { return t_ts_Operator; }
        }
        /// <summary>
        /// 控制登记表单，自动进行排版的管理类
        /// </summary>
        [Browsable(false)]
        public BFormLayout LayoutManager
        {
            // Null until InitFormLayout assigns it, so ResetFormSize and the focus calls in the
            // save paths need InitBizForm to have run.
            get;
            private set;
        }
        /// <summary>
        /// 当前固定的窗体最大高度，默认是屏幕工作区的高度
        /// </summary>
        [Browsable(false)]
        public int FixedMaxHeight
        {
            // The value is read once in InitFormLayout; see the constructor note.
            get { return m_FixedMaxHeight; }
            set { m_FixedMaxHeight = value; }
        }
        /// <summary>
        /// 进入登记界面状态管理器
        /// </summary>
        private BEnterManage EnterManager
        {
            get
            {
                // Created on first use, which is normally EnterManager.InitControlInfo in
                // InitFormLayout. The hint bar is attached so state messages appear in it.
                if (m_EnterManager == null)
                {
                    m_EnterManager = new BEnterManage();
                    m_EnterManager.HintBar = t_ntp_Info;
                }
                return m_EnterManager;
            }
        }
        /// <summary>
        /// 当前登记界面的状态
        /// </summary>
        [Browsable(false)]
        public DataStates DataState
        {
            // All state checks in this form go through EnterManager.DataState, which is the single
            // shared state value.
            get { return EnterManager.DataState; }
        }
        /// <summary>
        /// 当前登记界面是否是锁定模式
        /// </summary>
        [Browsable(false)]
        public bool IsLockMode
        {
            // Set through LockUI, from EnterManager.SetReadOnlyState. OnPaint and
            // AfterRefreshInterfaceState both read it.
            get { return EnterManager.IsLock; }
        }
        /// <summary>
        /// 所有绑定的控件集合（双向过滤器）
        /// </summary>
        [Browsable(false)]
        public List<Control> BindControls
        {
            get { return EnterManager.BindControls; }
        }

        #endregion

        #region - 转储相关：检测、刷新 -

        /// <summary>
        /// 当前登记界面的数据是否发生过变化
        /// </summary>
        public bool JudgeIsChanged()
        {
            // Any state other than Normal counts as changed, including Init and EndInit while a
            // load is running; a copied document left in Modify also counts.
            bool isChanged = DataState != DataStates.Normal;
            return isChanged;
        }

        public void SetModify()
        {
            // Marking the document Modify makes New, Open and template creation ask before
            // discarding, and makes closing offer to save.
            EnterManager.DataState = DataStates.Modify;
        }

        #endregion

        #region - 外部自定义方法 -

        /// <summary>
        /// 提供外部表单能够避开强类型的硬性交互，提供一扇供外部交互的窗口。
        /// 比如Wrok节点，能够变动阶段状态等。
        /// 业务表单需要继承这里进行自身的扩展。
        /// 目前系统提供如下调用方式的支持："ModifyStage"，修改阶段状态。
        /// </summary>
        /// <param name="bizName">自定义的调用名称</param>
        /// <param name="myParams">使用此接口的自定义参数</param>
        /// <returns>接口返回的数据</returns>
        public virtual object ExecuteCustomMethod(string bizName, object myParams)
        {
            // The base version returns null for every name. Subclasses override it to answer names
            // such as the one listed above.
            return null;
        }

        #endregion

        #region - 内部业务逻辑 -

        /// <summary>
        /// 设置当前控件的状态，一般没啥额外的用处，除非本界面在登记的时候，进行控件的状态转换（包括了对展开区域里的控件）
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="groupId"></param>
        protected void SetControlStatus(string moduleId, string groupId = null)
        {
            // The control information is first reloaded for the given module and optional group,
            // then that status is applied to every bound control.
            EnterManager.InitControlInfo(moduleId, groupId);
            EnterManager.SetControlStatus(EnterManager.BindControls);
        }
        /// <summary>
        /// 强制加载当前单据，重新读取当前表单的数据源重新给制界面，一般用在保存时的创建新单据按钮上
        /// </summary>
        protected void ReLoadBills()
        {
            // New (Add) records are skipped because no stored copy exists to re-read.
            if (CurrentModel == null || CurrentModel.ModelInstance.State == RecordStates.Add) return;
            string primaryId = CurrentModel.ModelInstance.GetPrimaryValue() as string;
            // If the reader returns null, the screen keeps the current document unchanged.
            IModelOperate model = ReadManager.ReadBizBills(primaryId);
            if (model == null) return;
            // Ends like the other load paths: reloaded data counts as unchanged and any save
            // prompt is closed.
            LoadBillsData(model);
            EnterManager.DataState = DataStates.Normal;
            m_SaveManager.CloseTipBox();
        }
        /// <summary>
        /// 解除底部菜单的功能按钮
        /// </summary>
        /// <param name="myType">功能性按钮类型</param>
        /// <param name="enable">是否打开可用的方式</param>
        protected void SetFunctionState(FunctionNames myType, bool enable)
        {
            // Only Save is handled; any other name does nothing. It also does nothing when the
            // save button was removed and is therefore null.
            if (myType == FunctionNames.Save && m_SaveBillsButton != null)
                m_SaveBillsButton.Enabled = enable;
        }
        /// <summary>
        /// 进行保存框的动态参数配置
        /// </summary>
        private void SetSaveBoxParams()
        {
            // Removing New or Copy from the toolbar also hides those choices in the save prompt,
            // so the prompt cannot offer an operation the form has dropped.
            if (CurrentConfig.SaveHintParam == null || m_RemoveFunctionNames == null) return;

            if (m_RemoveFunctionNames.Contains(ButtonNames.New))
                CurrentConfig.SaveHintParam.DisplayNewButton = false;
            if (m_RemoveFunctionNames.Contains(ButtonNames.Copy))
                CurrentConfig.SaveHintParam.DisplayCopyButton = false;
        }

        /// <summary>
        /// 创建ToolBar
        /// </summary>
        private void CreatToolBarMenu()
        {
            // Runs before any button is created, so the save prompt parameters are set before the
            // save button is built.
            SetSaveBoxParams();
            // 减少BarMenu的渲染的操作，【注意：调用 ResumeLayout 后，在下个参数赋值的位置，一定不要赋值事件等操作到元素上了】
            t_ts_Operator.SuspendLayout();

            // Items are appended in this order: New, Copy, Save, Print, the subclass main items
            // and the plugin menu. The designer's More and Quit are added afterwards so they sit
            // to the right of all of them.
            ToolStripItem item = null;
            // 重新设计模式，按钮都是可配置的方式
            // 创建新单据的按钮
            item = CreateNewBillsButton();
            if (item != null) t_ts_Operator.Items.Add(item);
            // 创建复制单据的按钮
            item = CreateCopyBillsButton();
            if (item != null) t_ts_Operator.Items.Add(item);
            // 创建保存按钮
            item = CreateSaveBillsButton();
            if (item != null) t_ts_Operator.Items.Add(item);
            // 创建打印预览
            if (CurrentConfig.SupportPrint)
            {
                item = CreatePrintMenu();
                if (item != null) t_ts_Operator.Items.Add(item);
            }

            // 添加动态的主模块功能菜单
            AddMainItems();
            // 创建插件目录
            CreatePlugInMenu();
            // 恢复功能按钮：更多按钮
            t_ts_Operator.Items.Add(t_tsb_More);
            // 恢复结束按钮
            t_ts_Operator.Items.Add(t_tsb_Quit);
            // 创建单据模板功能的菜单
            CreateBillsTemplateMenu();

            // The layout is resumed without an immediate pass, then a single PerformLayout lays
            // out the whole filled toolbar at once.
            t_ts_Operator.ResumeLayout(false);
            t_ts_Operator.PerformLayout();
        }
        /// <summary>
        /// 创建Print并放到toolbar操作栏中
        /// </summary>
        /// <returns>打印预览所创建的对应按钮</returns>
        private ToolStripItem CreatePrintMenu()
        {
            // Returns null when Print was removed; CreatToolBarMenu skips null items.
            bool isRemove = m_RemoveFunctionNames.Contains(ButtonNames.Print);
            if (isRemove) return null;

            m_PrintManager = CreatePrintManager();
            // The delegate reads CurrentModel when printing happens, so printing always uses
            // whichever document is on screen at that time.
            m_PrintManager.OnReadCurrentData = () => { return CurrentModel; };
            m_PrintManager.SubmitInterfaceData = () =>
                {
                    // On-screen data is pushed into the model before printing only when something
                    // may differ from the stored copy: the state is not Normal, or the record is
                    // new.
                    if (DataState != DataStates.Normal || CurrentModel.ModelInstance.State == RecordStates.Add)
                        SubmitCurrentBillsData();
                };
            ToolStripItem item = m_PrintManager.CreateButton(CurrentConfig, t_ts_Operator);

            return item;
        }
        /// <summary>
        /// 当状态发生变化之后，刷新工具条上的按钮状态（包括锁定的过滤等）
        /// </summary>
        protected virtual void AfterRefreshInterfaceState()
        {
            // Items are matched by Name against the ButtonNames member name. A matching item is
            // disabled while the form is locked. Subclasses override this to refresh more items.
            foreach (ToolStripItem item in t_ts_Operator.Items)
            {
                if (item.Name == ButtonNames.Quit.ToString())
                    item.Enabled = !IsLockMode;
            }
        }

        /// <summary>
        /// 将某一个功能名称移除
        /// </summary>
        protected void RemoveFunction(ButtonNames myName)
        {
            // Only Contains checks read this list, so adding a name twice has no extra effect.
            // Names added after Load are ignored because the toolbar is already built.
            m_RemoveFunctionNames.Add(myName);
        }

        /// <summary>
        /// 监控关键字：ESC直接关闭表单
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape goes to the Quit handler and is not passed to the base class. Closing then
            // runs the usual FormClosing plugin check and save prompt.
            Keys mKey = e.KeyData;
            switch (mKey)
            {
                case Keys.Escape:
                    t_tsb_Quit_Click(null, null);
                    return;
            }
            // All other keys keep the base form's handling.
            base.OnKeyDown(e);
        }

        #region - 单据模板部分 -

        /// <summary>
        /// 创建基于单据模板的新建按钮和保存按钮右边的下拉菜单
        /// </summary>
        private void CreateBillsTemplateMenu()
        {
            // The template menu hangs off the save button, so there is no template menu when Save
            // was removed.
            if (!CurrentConfig.SupportBillsTemlate || m_SaveBillsButton == null) return;

            m_TemplateMenuCreator = new BCreateTemplateMenu();
            // The creator gets this form, a callback for new-from-template and the submit
            // delegate, then attaches its drop-downs to the New, Save and More buttons.
            m_TemplateMenuCreator.Owner = this;
            m_TemplateMenuCreator.OnClickNewBillsFromTemplate += new CreateFromTemplateEventHandle(CreateBillsFromTemplate);
            m_TemplateMenuCreator.SubmitBizData = SubmitCurrentBillsData;
            m_TemplateMenuCreator.InitTemplateMenu(m_NewBillsButton, m_SaveBillsButton, t_tsb_More);
        }

        /// <summary>
        /// 将当前单据对象中的数据更新到界面上(目前界面是动态的)
        /// </summary>
        internal void SubmitCurrentBillsData()
        {
            // Dynamic mode: each IBizGroup among the bound controls writes its values into the
            // model, and other controls are skipped. Otherwise the subclass's SubmitControlData
            // override does the work.
            if (CurrentConfig.SupportStyleChange)
            {
                for (int i = 0; i < BindControls.Count; i++)
                {
                    IBizGroup group = BindControls[i] as IBizGroup;
                    if (group == null) continue;
                    group.UpdateData();
                }
            }
            else
            {
                SubmitControlData();
            }
        }
        /// <summary>
        /// 根据用户选定的单据模板ID创建一个新单据
        /// </summary>
        /// <param name="templateId">单据模板ID</param>
        /// <param name="templateTitle">单据模板名称</param>
        private void CreateBillsFromTemplate(string templateId, string templateTitle)
        {
            // Moving focus to the hidden button takes focus away from the current editor before
            // the state is checked.
            t_btn_Focus.Focus();
            // Unsaved changes are discarded only after the user answers Yes.
            if (DataState == DataStates.Modify)
            {
                DialogResult drResult = UMessageBox.Ask(Resources.H_2063);
                if (drResult != DialogResult.Yes) return;
            }
            // A template that yields no model produces a warning naming the template, and the
            // current document stays.
            DataSet dsModel = m_TemplateMenuCreator.GetTemplateSource(templateId);
            IModelOperate myModel = ReadModelFormDataSet(dsModel);
            if (myModel == null)
            {
                UMessageBox.Waring(string.Format(Resources.H_2145, templateTitle));
            }
            else
            {   // 在调用 AfterLoadDataFromTemplate()之前，把CurrentModel所指向对象变为ReadModelFormDataSet方法中构造的对象
                CurrentModel = myModel;
                // Template data is shown as unchanged (Normal) even though it is a new record.
                // Temp save is enabled for it.
                CurrentModel.ModelInstance.SetAdd();    // 按照单据模板数据源创建新单据，还需要设置一下数据源的状态为增加
                LoadBillsData(CurrentModel);
                AfterLoadDataFromTemplate();
                EnterManager.DataState = DataStates.Normal;
                SetTempSaveState(true);
                m_SaveManager.CloseTipBox();
            }
        }
        /// <summary>
        /// 在从单据模板获取数据成功后，继续添加对业务单据相关的操作
        /// </summary>
        protected virtual void AfterLoadDataFromTemplate()
        { }
        /// <summary>
        /// 由单据模板中的数据得到业务单据的数据对象
        /// </summary>
        /// <param name="myDataSet">掉用服务端接口（GetBillsCopyTable），获取的数据集合</param>
        /// <returns>业务单据的数据对象</returns>
        protected virtual IModelOperate ReadModelFormDataSet(DataSet myDataSet)
        {
            // The base version relies on ReadManager, so the reader must be assigned before any
            // template is used.
            IModelOperate model = ReadManager.ReadBizBillsFormDataSet(myDataSet);
            return model;
        }
        #endregion


        /// <summary>
        /// 创建新单据按钮
        /// </summary>
        private ToolStripItem CreateNewBillsButton()
        {
            // Returns null when New was removed. The split button is kept for the template menu;
            // it stays null if the creator returns another item type.
            bool isRemove = m_RemoveFunctionNames.Contains(ButtonNames.New);
            if (isRemove) return null;

            BCreateNewButton creator = new BCreateNewButton(CurrentConfig);
            creator.OnClickBillsButton += new ClickMenuItemEvent(BeginCreateNewBills);
            ToolStripItem retItem = creator.CreateButton();
            m_NewBillsButton = retItem as ToolStripSplitButton;

            return retItem;
        }
        /// <summary>
        /// 创建一张新单据
        /// </summary>
        private void BeginCreateNewBills(ToolStripItem sender)
        {
            // Plugins can veto creating a new document before any prompt appears.
            bool isContinue = m_PluginManager.BeforeGroovyFunction(BizOperateType.NewBills);
            if (!isContinue) return;
            t_btn_Focus.Focus();
            OnCreateNewBizBills();
        }
        /// <summary>
        /// 设置暂存菜单是否能操作
        /// </summary>
        private void SetTempSaveState(bool isAllow)
        {
            // Has no effect when the save button, and therefore the temp-save item, was never
            // created.
            if (m_TempSaveButton != null) m_TempSaveButton.Enabled = isAllow;
        }

        /// <summary>
        /// 创建新业务功能的具体实现
        /// </summary>
        private void OnCreateNewBizBills()
        {
            // A document in Modify needs confirmation before it is replaced. Other states are
            // replaced without asking.
            if (DataState == DataStates.Modify)
            {
                DialogResult drResult = UMessageBox.Ask(Resources.H_2063);
                if (drResult != DialogResult.Yes) return;
            }

            // The state is Init before the subclass builds the new model. LoadBillsData then runs
            // its own Init to EndInit cycle, and the state ends at Normal.
            EnterManager.DataState = DataStates.Init;
            CurrentModel = CreateNewBizBills();
            // The Add state is what JudgeTempSaveState, ReLoadBills, ShowBillsStateName and the
            // print submit check use to recognise a document that was never saved.
            CurrentModel.ModelInstance.SetAdd();    // 设置数据源部分是增加的状态  
            LoadBillsData(CurrentModel);
            EnterManager.DataState = DataStates.Normal;
            SetTempSaveState(true);     // 默认新建出来的单据都是可修改的
            m_SaveManager.CloseTipBox();
        }

        /// <summary>
        /// 创建一个新的业务单据数据源，业务表单必须重写这个函数
        /// </summary>
        /// <returns>新的业务单据数据源</returns>
        protected virtual IModelOperate CreateNewBizBills()
        {
            // Base version always throws a warning exception, so every subclass that can be shown
            // must override it; New mode and deletion both call it.
            throw new CysaRelException(Resources.H_2077 + "CreateNewBizBills", ExceptionType.WarnningHint);
        }

        /// <summary>
        /// 当前业务单据是否暂存状态
        /// </summary>
        /// <returns></returns>
        private bool JudgeTempSaveState()
        {
            // Returns false when the config defines no status attribute and for new records.
            // Otherwise it compares the stored original status with FormConfig.TempSaveStateId.
            if (string.IsNullOrEmpty(CurrentConfig.StateAttributeName)) return false;

            if (CurrentModel.ModelInstance.State == RecordStates.Add) return false;

            string curState = CurrentModel.ModelInstance.GetOriginalAttributeValue(CurrentConfig.StateAttributeName) as string;
            if (curState == FormConfig.TempSaveStateId) return true;

            return false;
        }

        /// <summary>
        /// 加载业务数据到界面
        /// </summary>
        /// <param name="model">业务数据的数据源</param>
        protected void LoadBillsData(IModelOperate model)
        {
            // This is the single load path. Init is set first so that control updates during
            // loading are not taken as user edits.
            EnterManager.DataState = DataStates.Init;
            CurrentModel = model;
            // The plugin data captures the model and the primary key cached by the CurrentModel
            // setter on the line above.
            MEnterData myData = CreateBizDataModel();
            // beforeLoadData 可能导致对象的重建，所以，需要在这个函数完成后，接着赋值
            m_PluginManager.BeforeLoadBizData(myData);
            m_SaveManager.CurrentModel = model;
            // Controls are filled only after the saver holds the same model, so save and display
            // work on one object.
            RefreshBindBizData();
            if (!string.IsNullOrEmpty(CurrentConfig.StateAttributeName))
            {
                string curState = string.Empty;
                // Reads the current attribute value. A status equal to the config's temp-save
                // value enables the temp-save menu; any other value disables it.
                curState = CurrentModel.ModelInstance.GetAttributeValue(CurrentConfig.StateAttributeName) as string;
                // 设置暂存状态下，是否允许修改相关的状态
                bool isTempSave = curState == CurrentConfig.TempSaveStateValue;
                SetTempSaveState(isTempSave);
                // Sets the status label and the lock state from the same value.
                ShowBillsStateName(curState);
            }

            // 给界面上的非动态控件设置弱点的数据
            AfterLoadData();
            // Plugins see the document only after the controls and the after-load groups have run.
            m_PluginManager.AfterLoadBizData(myData);
            // EndInit marks loading as complete. Callers usually set Normal next, and OnShown does
            // so on first display if nobody else has.
            EnterManager.DataState = DataStates.EndInit;
            // 需要在动态界面之后再打开，插件开发人员如果使用 MessageBox，会导致数据不属于业务表单的Owner,
            AfterLoadBillsData();
        }

        /// <summary>
        /// 加载业务单据之后的操作
        /// </summary>
        protected virtual void AfterLoadBillsData()
        { }

        /// <summary>
        /// 业务数据已经加到界面上之后操作
        /// </summary>
        private void AfterLoadData()
        {
            if (CurrentConfig.SupportStyleChange)
            {
                for (int i = 0; i < BindControls.Count; i++)
                {
                    IBizGroup group = BindControls[i] as IBizGroup;
                    if (group == null) continue;
                    group.AfterLoadData();
                }
            }
        }
        /// <summary>
        /// 根据单据状态来显示单据状态盘
        /// </summary>
        /// <param name="stateValue">当前单据状态值</param>
        private void ShowBillsStateName(string stateValue)
        {
            // Only the first character of the status is used, and an empty status falls back to
            // the first character of NewStateValue. For example, a status "20" is looked up as
            // '2'.
            char state;
            if (string.IsNullOrEmpty(stateValue)) state = CurrentConfig.NewStateValue[0];
            else state = stateValue[0];

            // A new record always shows the new-document text, whatever its status value.
            if (CurrentModel.ModelInstance.State == RecordStates.Add)
                t_tsl_StateText.Text = Resources.H_2084;
            else
            {
                // The character is looked up in StateNames. If it is missing, a one-character
                // TempSaveStateValue equal to it shows the temp-save text; otherwise the label is
                // cleared.
                if (CurrentConfig.StateNames.ContainsKey(state))
                    t_tsl_StateText.Text = CurrentConfig.StateNames[state];
                else
                {
                    if (state.ToString() == CurrentConfig.TempSaveStateValue)
                        t_tsl_StateText.Text = Resources.H_2078;
                    else
                        t_tsl_StateText.Text = string.Empty;
                }
            }

            // The lock check receives the one-character string, so DeleteStateValue and the
            // forbidden entries match only single-character values. The toolbar is refreshed after
            // the lock state changes.
            LockInterfaceByState(state.ToString());
            AfterRefreshInterfaceState();
        }
        /// <summary>
        /// 根据某一个状态值锁定界面
        /// </summary>
        private void LockInterfaceByState(string myState)
        {
            // A deleted status locks the form with the delete hint. A forbidden status locks it
            // with its own hint, falling back to the delete hint when none is configured. Any
            // other status unlocks it.
            if (myState == CurrentConfig.DeleteStateValue)
            {
                LockInfo = CurrentConfig.DeleteStateHint;
                LockUI(true);
            }
            else if (CurrentConfig.ForbiddenStateValues != null && CurrentConfig.ForbiddenStateValues.IndexOf(myState) >= 0)
            {
                if (CurrentConfig.ForbiddenStateHints == null || !CurrentConfig.ForbiddenStateHints.ContainsKey(myState))
                    LockInfo = CurrentConfig.DeleteStateHint;
                else
                    LockInfo = CurrentConfig.ForbiddenStateHints[myState];
                LockUI(true);
            }
            else LockUI(false);
        }

        public void RefreshBindBizData()
        {
            // Dynamic mode hands the current model to each IBizGroup among the bound controls.
            // Non-dynamic forms bind through the BindBizDataOnDirect override instead.
            if (CurrentConfig.SupportStyleChange)
            {
                for (int i = 0; i < BindControls.Count; i++)
                {
                    IBizGroup group = BindControls[i] as IBizGroup;
                    if (group == null) continue;
                    group.LoadData(CurrentModel);
                }
            }
            else
            {
                BindBizDataOnDirect();
            }
        }

        /// <summary>
        /// 创建复制单据按钮
        /// </summary>
        private ToolStripItem CreateCopyBillsButton()
        {
            // Returns null when Copy was removed, which also drops the copy button from the
            // toolbar.
            bool isRemove = m_RemoveFunctionNames.Contains(ButtonNames.Copy);
            if (isRemove) return null;

            BCreateCopyButton creator = new BCreateCopyButton(CurrentConfig, t_ts_Operator);
            creator.OnClickBillsButton += new ClickMenuItemEvent(BeginCopyBills);
            ToolStripItem retItem = creator.CreateButton();
            return retItem;
        }

        /// <summary>
        /// 复制业务单据
        /// </summary>
        private void BeginCopyBills(ToolStripItem sender)
        {
            // Plugins can veto copying. The later prompts and checks come from CopyBillsBizData.
            bool isContinue = m_PluginManager.BeforeGroovyFunction(BizOperateType.CopyBills);
            if (!isContinue) return;

            CopyBillsBizData();
        }
        /// <summary>
        /// 业务主表单：复制单据中业务数据的实作
        /// </summary>
        protected virtual void CopyBillsBizData()
        {
            if (CurrentModel == null) return;

            t_btn_Focus.Focus();
            // In normal use a copy is refused while the document has unsaved changes or is new,
            // and it then needs confirmation. Copy init mode, set by the constructor or
            // AfterSaveToCopy, skips both steps.
            if (m_InitType != BillsInitTypes.Copy)
            {
                if (DataState == DataStates.Modify || CurrentModel.ModelInstance.State == RecordStates.Add)
                {
                    UMessageBox.Waring(Resources.H_2064);
                    return;
                }
                DialogResult drResult = UMessageBox.Ask(Resources.H_2071);
                if (drResult != DialogResult.Yes) return;
            }

            // The copy becomes a new record. It is left in Modify, unlike a new document, so
            // closing or replacing it prompts until it is saved.
            CurrentModel = CopyModel(CurrentModel);
            CurrentModel.ModelInstance.SetAdd();    // 设置数据源部分是增加的状态  
            LoadBillsData(CurrentModel);
            EnterManager.DataState = DataStates.Modify;
            SetTempSaveState(true);     // 默认新建出来的单据都是可修改的
            m_SaveManager.CloseTipBox();
        }
        /// <summary>
        /// 当前数据源复制的虚拟接口
        /// </summary>
        /// <param name="sender">要被复制的数据源</param>
        /// <returns>被复制以后的对象</returns>
        protected virtual IModelOperate CopyModel(IModelOperate sender)
        {
            // Base version always throws a warning exception; copy mode and the copy buttons need
            // an override.
            throw new CysaRelException(Resources.H_2077 + "CopyModel", ExceptionType.WarnningHint);
        }

        /// <summary>
        /// 创建保存按钮
        /// </summary>
        private ToolStripItem CreateSaveBillsButton()
        {
            // Returns null when Save was removed. The temp-save item comes from the creator and
            // may be null if the creator provides none.
            bool isRemove = m_RemoveFunctionNames.Contains(ButtonNames.Save);
            if (isRemove) return null;
            BCreateSaveButton creator = new BCreateSaveButton(CurrentConfig, t_ts_Operator);
            creator.OnClickBillsButton += new ClickMenuItemEvent(BeginSaveBills);
            creator.OnClickTempSave += new ClickMenuItemEvent(BeginTempSaveBills);
            ToolStripItem retItem = creator.CreateButton();
            m_SaveBillsButton = retItem as ToolStripSplitButton;
            m_TempSaveButton = creator.TempSaveMenu;
            return retItem;
        }

        /// <summary>
        /// 只暂存数据的功能（保存时候，不判断异常）
        /// </summary>
        private void BeginTempSaveBills(ToolStripItem sender)
        {
            // Temp save passes true to the plugin save hooks. An Error result leaves the state and
            // the label untouched.
            if (m_SaveManager == null) return;
            t_btn_Focus.Focus();
            LayoutManager.SetFocus();
            BillsOperations operate = m_SaveManager.TempSave(
                () => m_PluginManager.BeforeSaveBizData(true),
                () => m_PluginManager.AfterSaveBizData(true));

            if (operate == BillsOperations.Error) return;
            IsUpdateData = true;
            EnterManager.DataState = DataStates.Normal;
            string state = CurrentConfig.TempSaveStateValue;
            // The label shows the temp-save status unless the follow-up switched to a new or
            // copied document; in that case it shows the new status.
            switch (operate)
            {
                case BillsOperations.None:
                    break;
                case BillsOperations.Preview:
                    if (m_PrintManager != null) m_PrintManager.PreviewBills();
                    break;
                case BillsOperations.Create:
                    BeginCreateNewBills(null);
                    state = CurrentConfig.NewStateValue;
                    break;
                case BillsOperations.Copy:
                    BeginCopyBills(null);
                    state = CurrentConfig.NewStateValue;
                    break;
            }
            ShowBillsStateName(state);
            // Subclasses learn that this was a temp save through the true argument.
            AfterSvaeBizBills(true);
        }

        /// <summary>
        /// 保存当前业务数据
        /// </summary>
        private void BeginSaveBills(ToolStripItem sender)
        {
            // Plugins can veto a normal save before focus moves or anything is written.
            bool isContinue = m_PluginManager.BeforeGroovyFunction(BizOperateType.SaveBills);
            if (!isContinue) return;

            t_btn_Focus.Focus();
            LayoutManager.SetFocus();
            // Passing true lets the saver show failure dialogs. Error stops all follow-up steps.
            BillsOperations operate = OnSaveBizData(true);
            if (operate == BillsOperations.Error) return;

            EnterManager.DataState = DataStates.Normal;
            // 普通模式下，保存完毕之后，必须把暂存按钮禁用掉
            SetTempSaveState(false);
            switch (operate)
            {
                case BillsOperations.None:
                    break;
                case BillsOperations.Preview:
                    if (m_PrintManager != null) m_PrintManager.PreviewBills();
                    break;
                case BillsOperations.Create:
                    BeginCreateNewBills(null);
                    break;
                case BillsOperations.Copy:
                    // A copy after saving goes through AfterSaveToCopy, so the usual
                    // unsaved-change check and confirmation for copying are skipped.
                    AfterSaveToCopy();
                    break;
                case BillsOperations.Send:
                    SendBills();
                    break;
            }
            // The status is read after the follow-up step, so the label matches whichever document
            // is now on screen.
            if (!string.IsNullOrEmpty(CurrentConfig.StateAttributeName))
            {
                string curState = CurrentModel.ModelInstance.GetAttributeValue(CurrentConfig.StateAttributeName) as string;
                ShowBillsStateName(curState);
            }
            AfterSvaeBizBills(false);
        }
        /// <summary>
        /// 保存之后接着复制的操作
        /// </summary>
        private void AfterSaveToCopy()
        {
            try
            {
                // Copy mode is switched on only for this one copy and is always reset to None,
                // even if the copy throws, so later copies prompt again.
                m_InitType = BillsInitTypes.Copy;
                BeginCopyBills(null);
            }
            finally
            {
                m_InitType = BillsInitTypes.None;
            }
        }

        /// <summary>
        /// 保存业务数据
        /// </summary>
        /// <param name="showDialog">保存失败是否提示</param>
        private BillsOperations OnSaveBizData(bool showDialog)
        {
            // The false argument tells plugins this is a normal save. Any result except Error sets
            // IsUpdateData, which tells the opener that data was saved.
            BillsOperations result = m_SaveManager.Save(showDialog,
                () => m_PluginManager.BeforeSaveBizData(false),
                () => m_PluginManager.AfterSaveBizData(false));
            if (result != BillsOperations.Error) IsUpdateData = true;
            return result;
        }

        /// <summary>
        /// 将表单上绑定的控件上的数据更新到当前的数据对象内
        /// </summary>
        protected virtual void SubmitControlData()
        {
            // Base version always throws a warning exception. Non-dynamic forms must override it
            // for save, print submit and template submit to work.
            throw new CysaRelException(Resources.H_2077 + "SubmitControlData", ExceptionType.WarnningHint);
        }

        /// <summary>
        /// 保存业务数据之后的操作
        /// </summary>
        /// <param name="isTempSave">是否是暂存的数据</param>
        protected virtual void AfterSvaeBizBills(bool isTempSave)
        { }

        /// <summary>
        /// 发送单据
        /// </summary>
        private void SendBills()
        {
            // After a send that plugins did not veto, the document is reloaded from storage so
            // that its status and lock reflect the send.
            bool isContinue = m_PluginManager.BeforeGroovyFunction(BizOperateType.SendBills);
            if (!isContinue) return;
            OnSendBills();
            ReLoadBills();
        }
        /// <summary>
        /// 发送单据的具体实现
        /// </summary>
        protected virtual void OnSendBills()
        { }

        /// <summary>
        /// 单击打开单据条件查询按钮时的事件响应程序
        /// </summary>
        private void t_tsb_Open_Click(object sender, EventArgs e)
        {
            // Plugin veto and any exception from opening are handled here. Exceptions are shown in
            // a message box instead of escaping the menu click.
            try
            {
                bool isContinue = m_PluginManager.BeforeGroovyFunction(BizOperateType.OpenBills);
                if (!isContinue) return;
                OnClickOpenBill();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 登记界面，单击打开单据的按钮事件（用户可以通过此虚方法，自定义打开单据的行为）
        /// </summary>
        protected virtual void OnClickOpenBill()
        {
            if (BizUIEngine == null) throw new CysaRelException(ExceptionType.BUGReport, "BizUIEngine"); //在BizUIEngine中，如果template为空，会导致BUG
            t_btn_Focus.Focus();

            // The open dialog comes from the config's OpenTemplateName. Cancelling it changes
            // nothing.
            IDynamicForm openDialog = BizUIEngine.CreatedByRJTemplate(CurrentConfig.OpenTemplateName, string.Empty, null);
            openDialog.ShowDialog();

            if (openDialog.DialogResult != DialogResult.OK) return;
            // The user picks a document first, and only then confirms discarding unsaved changes.
            if (DataState == DataStates.Modify)
            {
                DialogResult drResult = UMessageBox.Ask(Resources.H_2063);
                if (drResult != DialogResult.Yes) return;
            }

            // The opened document is shown as unchanged and any save prompt is closed.
            CurrentModel = OpenBizBills(openDialog.SelectedValue);
            LoadBillsData(CurrentModel);
            EnterManager.DataState = DataStates.Normal;
            m_SaveManager.CloseTipBox();
        }
        /// <summary>
        /// 打开业务单据的方法
        /// </summary>
        /// <param name="sender">打开的方式</param>
        /// <returns>打开业务单据的对象</returns>
        protected virtual IModelOperate OpenBizBills(object sender)
        {
            // A DataRowView gives its key from the PrimaryFieldName column, and a string is used
            // as the key directly. Anything else, or an empty key, throws a warning.
            string primaryId = string.Empty;
            DataRowView oForm = sender as DataRowView;
            if (oForm != null) primaryId = oForm[CurrentConfig.PrimaryFieldName].ToString();
            else primaryId = sender as string;
            if (string.IsNullOrEmpty(primaryId)) throw new CysaRelException(Resources.H_2124, ExceptionType.WarnningHint);

            // Whether a null model comes back depends on ReadManager.
            IModelOperate model = ReadManager.ReadBizBills(primaryId);
            return model;
        }
        /// <summary>
        /// 打开业务单据
        /// </summary>
        /// <param name="primaryId">要打开业务单据的主键</param>
        private void OnOpenBizBill(string primaryId)
        {
            // Used only by InitOrLoadBills for Open mode, with the key given to the constructor.
            CurrentModel = OpenBizBills(primaryId);
            LoadBillsData(CurrentModel);
            EnterManager.DataState = DataStates.Normal;
            m_SaveManager.CloseTipBox();
        }


        /// <summary>
        /// 删除当前业务单据的事件响应
        /// </summary>
        private void t_tsb_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // Plugins can veto deletion before the config's confirmation text is shown in a
                // wide dialog.
                bool isContinue = m_PluginManager.BeforeGroovyFunction(BizOperateType.DeleteBills);
                if (!isContinue) return;
                DialogResult drResult = UMessageBox.Ask(CurrentConfig.DeleteAskHint, DialogSizes.Wide);
                if (drResult != DialogResult.Yes) return;
                OnClickDeleteBill();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 登记界面，单击删除单据的按钮事件（用户可以通过此虚方法，自定义删除单据的行为）
        /// </summary>
        protected virtual void OnClickDeleteBill()
        {
            // After a successful delete, a fresh new document replaces the deleted one.
            // IsUpdateData tells the opener that stored data changed.
            bool isDelete = DeleteBizBills(CurrentModel);
            if (isDelete)
            {
                CurrentModel = CreateNewBizBills();
                CurrentModel.ModelInstance.SetAdd();    // 设置数据源部分是增加的状态  
                LoadBillsData(CurrentModel);
                IsUpdateData = true;
                EnterManager.DataState = DataStates.Normal;
                SetTempSaveState(true);     // 默认新建出来的单据都是可修改的
            }
        }

        /// <summary>
        /// 删除业务单据
        /// </summary>
        /// <param name="sender">删除的对象</param>
        /// <returns>是否操作成功</returns>
        protected virtual bool DeleteBizBills(IModelOperate sender)
        {
            // The base version always reports success. Exceptions from the saver reach the catch
            // in t_tsb_Delete_Click.
            m_SaveManager.DeleteBills();
            return true;
        }


        /// <summary>
        /// 是否显示提示区
        /// </summary>
        private void t_tsm_Hint_Click(object sender, EventArgs e)
        {
            try
            {
                // The layout manager toggles the hint bar, using the dynamic-mode flag.
                LayoutManager.SetHintBarState(CurrentConfig.SupportStyleChange);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }


        /// <summary>
        /// 添加业务登记界面的主功能菜单
        /// </summary>
        private void AddMainItems()
        {
            // Subclass items are appended in list order; a null list adds nothing.
            List<ToolStripItem> items = CreateMainItems();
            if (items == null) return;
            for (int i = 0; i < items.Count; i++)
            {
                t_ts_Operator.Items.Add(items[i]);
            }
        }
        /// <summary>
        /// 创建需要在主菜单上显示的功能菜单。
        /// </summary>
        /// <returns>功能条菜单项</returns>
        protected virtual List<ToolStripItem> CreateMainItems()
        {
            // Base version adds no items.
            return null;
        }


        /// <summary>
        /// 添加展现模式下的更多菜单
        /// </summary>
        private void AddExtendMoreSubItems()
        {
            // A null list returns at once; otherwise a separator is appended after the subclass
            // items.
            List<ToolStripItem> items = CreateMoreSubItems();
            if (items == null) return;
            ToolStripSeparator separator = new ToolStripSeparator();
            items.Add(separator);

            // Inserting at index 3 in reverse order keeps the list order. With items A and B:
            // Open, Delete, separator, A, B, new separator, Hint.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                t_tsb_More.DropDownItems.Insert(3, items[i]);
            }

            // The designer separator is removed only when both Open and Delete are gone, since it
            // divides them from the items below.
            bool isRemoveOpen = m_RemoveFunctionNames.Contains(ButtonNames.Open);
            bool isRemoveDelete = m_RemoveFunctionNames.Contains(ButtonNames.Delete);
            if (isRemoveOpen && isRemoveDelete)
                t_tsb_More.DropDownItems.Remove(t_sep_More1);

            if (isRemoveOpen) t_tsb_More.DropDownItems.Remove(t_tsb_Open);
            if (isRemoveDelete) t_tsb_More.DropDownItems.Remove(t_tsb_Delete);

            bool isRemoveHint = m_RemoveFunctionNames.Contains(ButtonNames.InfoBar);
            if (isRemoveHint)
            {
                // Removing the info bar hides the panel and unchecks its menu item, then resizes
                // the form to reclaim the space.
                t_tsm_Hint.Checked = false;
                t_ntp_Info.Visible = false;
                LayoutManager.ReSetFormSize();
                t_tsb_More.DropDownItems.Remove(t_tsm_Hint);
                // 如果这个功能有单据模板，则不移除分隔线
                if (!CurrentConfig.SupportBillsTemlate) t_tsb_More.DropDownItems.Remove(separator);
            }
        }
        /// <summary>
        /// 创建“更多”菜单中，需要扩展的菜单内容
        /// </summary>
        /// <returns>为“更多”菜单所添加的菜单</returns>
        protected virtual List<ToolStripItem> CreateMoreSubItems()
        {
            // Base version adds no items.
            return null;
        }


        /// <summary>
        /// 创建一个实体对象，供界面呈现的使用
        /// </summary>
        /// <returns>供插件使用的参数对象</returns>
        private MEnterData CreateBizDataModel()
        {
            MEnterData myData = new MEnterData();
            // BizDate is the model at creation time. BizStatue reads the status each time a plugin
            // calls it, so it reflects later edits.
            myData.BizDate = CurrentModel;
            myData.BizStatue = () =>
            {
                if (string.IsNullOrEmpty(CurrentConfig.StateAttributeName)) return string.Empty;
                return CurrentModel.ModelInstance.GetAttributeValue(CurrentConfig.StateAttributeName) as string;
            };
            myData.UserId = UserPersonalize.UserInfo.UserId;
            // Uses the key cached when the model was assigned, so plugins see the key of the
            // document as it was loaded.
            myData.PrimaryValue = m_CurrentBillsPrimaryValue;
            return myData;
        }

        /// <summary>
        /// 创建调用PlugIn的目录菜单
        /// </summary>
        private void CreatePlugInMenu()
        {
            // The plugin menu appears only when Plugins was not removed and at least one installed
            // plugin lists this module. It is added here with no sub-items.
            bool isRemove = m_RemoveFunctionNames.Contains(ButtonNames.Plugins);
            if (isRemove) return;

            if (PluginConfig.InstalledPlugins == null) return;
            if (!PluginConfig.InstalledPlugins.Exists((mySub) => mySub.ModuleIds.Contains(CurrentConfig.ModuleId))) return;

            ToolStripDropDownButton pluginMenu = new ToolStripDropDownButton();
            pluginMenu.Name = "PlugIn";
            pluginMenu.Text = Resources.H_2043;
            // The tooltip reuses the menu text with the "(&P)" mnemonic marker removed.
            pluginMenu.ToolTipText = pluginMenu.Text.Replace("(&P)", "");
            pluginMenu.Image = Resources.Appreciation;
            pluginMenu.Margin = new Padding(0, 4, 0, 5);
            t_ts_Operator.Items.Add(pluginMenu);
        }
        #endregion

        #region - 维持界面的显示 -
        /// <summary>
        /// 根据外部条件判断是否锁定界面（包括锁定区域内的具体控件）
        /// </summary>
        /// <param name="isLock">是否锁定当前表单的标志</param>
        protected void LockUI(bool isLock)
        {
            // Controls become read-only or editable. Only the caption strip is invalidated so that
            // OnPaint redraws or clears the banner.
            EnterManager.SetReadOnlyState(isLock);
            Rectangle rect = new Rectangle(0, 0, Width, CaptionHeight);
            this.Invalidate(rect);
        }

        #endregion

        #region - 绘制相对特殊的产品特性 -

        /// <summary>
        /// 绘制窗体的锁定
        /// 绘制窗体的暂存状态
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            //锁定暂存状态下在中间标注
            if (!IsLockMode) return;
            // The banner is centered horizontally over the measured text width. For example, Width
            // 640 and text width 100 give startX 270; caption height 30 and text height 12 give
            // startY 9.
            int startX = (Width - (int)m_LockInfoSize.Width) / 2;
            Rectangle rect = new Rectangle(startX, 1, (int)m_LockInfoSize.Width, CaptionHeight - 2);
            int startY = (CaptionHeight - (int)m_LockInfoSize.Height) / 2;
            e.Graphics.FillRectangle(Brushes.Red, rect);
            e.Graphics.DrawString(LockInfo, CaptionTextFont, Brushes.White, startX + 7, startY);
        }

        #endregion

        #region - 组件生命周期相关 -

        /// <summary>
        /// 系统修改对象后，第一次显示完毕有初始化工作完成
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // On first display a load that ended at EndInit becomes Normal, so an untouched
            // document does not count as changed.
            base.OnShown(e);
            if (DataState == DataStates.EndInit) EnterManager.DataState = DataStates.Normal;
        }

        /// <summary>
        /// 加载当前业务对话框
        /// </summary>
        private void BizBillsBase_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, where no config has been supplied.
            if (DesignMode) return;
            try
            {
                // Order matters: size the form and set the module title, build the toolbar and
                // More menu, load plugins, then load the document so that every button and plugin
                // exists first.
                LayoutManager.ReSetFormSize();
                MModuleDefine moduleInfo = UserPersonalize.ModuleCollection.Find((myItem) => myItem.ModuleId == CurrentConfig.ModuleId);
                if (moduleInfo != null) this.Text = moduleInfo.ModuleName;

                CreatToolBarMenu();     // 放到这里调用，为了防止与builder的对象耦合太紧
                AddExtendMoreSubItems();

                m_PluginManager.LoadBizEnterPlugin(CurrentConfig.ModuleId, this);

                InitOrLoadBills();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 新建及载入业务表单中的单据
        /// </summary>
        private void InitOrLoadBills()
        {
            switch (m_InitType)
            {
                // New builds a blank document, and Open loads the key given to the constructor.
                case BillsInitTypes.New:
                    OnCreateNewBizBills();
                    break;
                case BillsInitTypes.Open:
                    OnOpenBizBill(m_PrimaryId);
                    break;
                case BillsInitTypes.Copy:
                    // Copy loads the source first and throws if it is missing. The copy then runs
                    // in Copy mode without prompts, and the mode is reset to None so later copies
                    // prompt.
                    CurrentModel = OpenBizBills(m_PrimaryId);
                    if (CurrentModel == null) throw new CysaRelException(Resources.H_2126, ExceptionType.WarnningHint);
                    BeginCopyBills(null);
                    m_InitType = BillsInitTypes.None;
                    break;
            }
        }

        /// <summary>
        /// 监控关闭按钮的事件响应程序
        /// </summary>
        private void t_tsb_Quit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, where plugins and the save prompt can still cancel.
            Close();
        }

        /// <summary>
        /// 关闭当前业务对话框
        /// </summary>
        private void BizCertBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A forced exit clears the flag and closes without the plugin check or the save
            // prompt.
            if (m_ForceToExit)
            {
                m_ForceToExit = false;
                return; //端点测试专用
            }
            try
            {
                // Plugins can block closing entirely; otherwise the subclass hook decides through
                // BeforeFormClosing.
                bool isEnable = m_PluginManager.IsEnableCloseForm();
                if (!isEnable) e.Cancel = true;
                else
                    BeforeFormClosing(e);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 关闭窗体之后的操作
        /// </summary>
        private void BizCertBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Guards against a form closed before a saver was assigned.
            if (m_SaveManager == null) return;
            m_SaveManager.CloseTipBox();
        }

        /// <summary>
        /// 关闭表单之前的操作
        /// </summary>
        protected virtual void BeforeFormClosing(FormClosingEventArgs e)
        {
            if (CurrentModel == null) return;

            // Focus moves off the current editor first. A document in Normal state closes without
            // asking.
            t_btn_Focus.Focus();
            if (DataState == DataStates.Normal) return;

            DialogResult drResult = UMessageBox.Select(Resources.H_2066);
            switch (drResult)
            {
                case DialogResult.Yes:
                    // Yes saves without failure dialogs, and a failed save keeps the form open. No
                    // closes and discards changes. Cancel keeps the form open.
                    BillsOperations operation = OnSaveBizData(false);
                    if (operation == BillsOperations.Error) e.Cancel = true;
                    break;
                case DialogResult.No:
                    e.Cancel = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }


        /// <summary>
        /// 强制执行窗口的退出（用于断点测试）
        /// </summary>
        protected void ForceToExit()
        {
            // Sets the flag that FormClosing checks, then closes.
            m_ForceToExit = true;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, before the base
            // class releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region - 窗体设计器生成的代码 -

        /// <summary>
        /// Holds the designer components created with it, such as the panel and the focus button,
        /// for disposal.
        /// </summary>
        private IContainer components = null;
        protected UNotePanel t_ntp_Info;
        /// <summary>
        /// Hidden button that other methods focus to pull focus off the active editor.
        /// </summary>
        protected UButton t_btn_Focus;
        private ToolStrip t_ts_Operator;
        private ToolStripButton t_tsb_Quit;
        private ToolStripDropDownButton t_tsb_More;
        private ToolStripMenuItem t_tsb_Open;
        private ToolStripMenuItem t_tsb_Delete;
        private ToolStripSeparator t_sep_More1;
        private ToolStripMenuItem t_tsm_Hint;
        /// <summary>
        /// Public container into which LayoutManager places the entry controls.
        /// </summary>
        public UPanel t_pnl_BizContainer;
        private ToolStripLabel t_tsl_StateText;

        /// <summary>
        /// The More drop-down order set here (Open, Delete, separator, Hint) is what the fixed
        /// index 3 in AddExtendMoreSubItems depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BizCertBase));
            this.t_ntp_Info = new UNotePanel();
            this.t_pnl_BizContainer = new UPanel(this.components);
            this.t_btn_Focus = new UButton(this.components);
            this.t_ts_Operator = new ToolStrip();
            this.t_tsb_More = new ToolStripDropDownButton();
            this.t_tsb_Open = new ToolStripMenuItem();
            this.t_tsb_Delete = new ToolStripMenuItem();
            this.t_sep_More1 = new ToolStripSeparator();
            this.t_tsm_Hint = new ToolStripMenuItem();
            this.t_tsb_Quit = new ToolStripButton();
            this.t_tsl_StateText = new ToolStripLabel();
            this.t_ts_Operator.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_ntp_Info
            // 
            this.t_ntp_Info.BackColor = Color.FromArgb(255, 255, 225);
            this.t_ntp_Info.BackgroundImage = (Image)resources.GetObject("t_ntp_Info.BackgroundImage");
            this.t_ntp_Info.Dock = DockStyle.Bottom;
            this.t_ntp_Info.Image = (Image)resources.GetObject("t_ntp_Info.Image");
            this.t_ntp_Info.Location = new Point(1, 391);
            this.t_ntp_Info.Name = "t_ntp_Info";
            this.t_ntp_Info.Size = new Size(638, 28);
            this.t_ntp_Info.TabIndex = 2;
            // 
            // t_pnl_BizContainer
            // 
            this.t_pnl_BizContainer.AutoScroll = true;
            this.t_pnl_BizContainer.Location = new Point(12, 68);
            this.t_pnl_BizContainer.Name = "t_pnl_BizContainer";
            this.t_pnl_BizContainer.Size = new Size(616, 322);
            this.t_pnl_BizContainer.TabIndex = 1002;
            // 
            // t_btn_Focus
            // 
            this.t_btn_Focus.BackColor = Color.Transparent;
            this.t_btn_Focus.ImageOffset = new Point(0, 0);
            this.t_btn_Focus.Location = new Point(1, 1);
            this.t_btn_Focus.Name = "t_btn_Focus";
            this.t_btn_Focus.Size = new Size(24, 23);
            this.t_btn_Focus.TabIndex = 1003;
            this.t_btn_Focus.UseVisualStyleBackColor = false;
            this.t_btn_Focus.Visible = false;
            // 
            // t_ts_Operator
            // 
            this.t_ts_Operator.Items.AddRange(new ToolStripItem[] {
            this.t_tsb_More,
            this.t_tsb_Quit,
            this.t_tsl_StateText});
            this.t_ts_Operator.Location = new Point(1, 36);
            this.t_ts_Operator.Name = "t_ts_Operator";
            this.t_ts_Operator.Size = new Size(638, 30);
            this.t_ts_Operator.TabIndex = 1004;
            this.t_ts_Operator.Text = "toolStrip1";
            // 
            // t_tsb_More
            // 
            this.t_tsb_More.DropDownItems.AddRange(new ToolStripItem[] {
            this.t_tsb_Open,
            this.t_tsb_Delete,
            this.t_sep_More1,
            this.t_tsm_Hint});
            this.t_tsb_More.Image = (Image)resources.GetObject("t_tsb_More.Image");
            this.t_tsb_More.ImageTransparentColor = Color.Magenta;
            this.t_tsb_More.Margin = new Padding(0, 4, 0, 5);
            this.t_tsb_More.Name = "t_tsb_More";
            this.t_tsb_More.Size = new Size(105, 21);
            this.t_tsb_More.Text = "更多(&M)";
            this.t_tsb_More.ToolTipText = "更多功能";
            // 
            // t_tsb_Open
            // 
            this.t_tsb_Open.Image = (Image)resources.GetObject("t_tsb_Open.Image");
            this.t_tsb_Open.Name = "t_tsb_Open";
            this.t_tsb_Open.ShortcutKeys = Keys.Control | Keys.O;
            this.t_tsb_Open.Size = new Size(191, 22);
            this.t_tsb_Open.Tag = "Open";
            this.t_tsb_Open.Text = "打开单据(&O)";
            this.t_tsb_Open.Click += new EventHandler(this.t_tsb_Open_Click);
            // 
            // t_tsb_Delete
            // 
            this.t_tsb_Delete.Image = (Image)resources.GetObject("t_tsb_Delete.Image");
            this.t_tsb_Delete.Name = "t_tsb_Delete";
            this.t_tsb_Delete.ShortcutKeys = Keys.Control | Keys.Delete;
            this.t_tsb_Delete.Size = new Size(191, 22);
            this.t_tsb_Delete.Tag = "Delete";
            this.t_tsb_Delete.Text = "删除单据(&D)";
            this.t_tsb_Delete.Click += new EventHandler(this.t_tsb_Delete_Click);
            // 
            // t_sep_More1
            // 
            this.t_sep_More1.Name = "t_sep_More1";
            this.t_sep_More1.Size = new Size(188, 6);
            // 
            // t_tsm_Hint
            // 
            this.t_tsm_Hint.Checked = true;
            this.t_tsm_Hint.CheckState = CheckState.Checked;
            this.t_tsm_Hint.Image = (Image)resources.GetObject("t_tsm_Hint.Image");
            this.t_tsm_Hint.Margin = new Padding(1, 0, 0, 0);
            this.t_tsm_Hint.Name = "t_tsm_Hint";
            this.t_tsm_Hint.ShortcutKeys = Keys.Control | Keys.I;
            this.t_tsm_Hint.Size = new Size(191, 22);
            this.t_tsm_Hint.Text = "提示信息(&I)";
            this.t_tsm_Hint.Click += new EventHandler(this.t_tsm_Hint_Click);
            // 
            // t_tsb_Quit
            // 
            this.t_tsb_Quit.Image = (Image)resources.GetObject("t_tsb_Quit.Image");
            this.t_tsb_Quit.ImageTransparentColor = Color.Magenta;
            this.t_tsb_Quit.Margin = new Padding(0, 4, 0, 5);
            this.t_tsb_Quit.Name = "t_tsb_Quit";
            this.t_tsb_Quit.Size = new Size(70, 21);
            this.t_tsb_Quit.Text = "退出(&X)";
            this.t_tsb_Quit.ToolTipText = "退出(Esc)";
            this.t_tsb_Quit.Click += new EventHandler(this.t_tsb_Quit_Click);
            // 
            // t_tsl_StateText
            // 
            this.t_tsl_StateText.Alignment = ToolStripItemAlignment.Right;
            this.t_tsl_StateText.ForeColor = Color.MediumBlue;
            this.t_tsl_StateText.Margin = new Padding(0, 1, 2, 2);
            this.t_tsl_StateText.Name = "t_tsl_StateText";
            this.t_tsl_StateText.Size = new Size(32, 27);
            this.t_tsl_StateText.Text = "状态";
            // 
            // BizCertBase
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 420);
            this.Controls.Add(this.t_ts_Operator);
            this.Controls.Add(this.t_btn_Focus);
            this.Controls.Add(this.t_ntp_Info);
            this.Controls.Add(this.t_pnl_BizContainer);
            this.MinimizeBox = true;
            this.Name = "BizCertBase";
            this.Padding = new Padding(1, 36, 1, 1);
            this.Text = "业务登记";
            this.FormClosing += new FormClosingEventHandler(this.BizCertBase_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.BizCertBase_FormClosed);
            this.Load += new EventHandler(this.BizBillsBase_Load);
            this.t_ts_Operator.ResumeLayout(false);
            this.t_ts_Operator.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
