/*
 * A Windows Forms base window for editing one bill (a document record) whose body is spread over
 * tab pages that BBizPanelManage builds and fills. The Load handler first turns the derived form's
 * MBillGroupConfig into an MBillsConfig. It then wires the shared BEnterManage, the save manager
 * and the panel manager to each other, adds the print button, and finally creates a new bill or
 * opens the one whose id was passed in. Toolbar clicks for new, copy, save, temp save and quit all
 * go through the DataState kept by BEnterManage, which decides when to prompt and when data counts
 * as changed. Derived forms supply creation, copy, open, print-source and config logic by
 * overriding the virtual methods; most base versions throw NotImplemented.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Forms.BizBills;
using BRIRITOR.CysaRel.Forms.BizBills.BizFunction;
using BRIRITOR.CysaRel.Forms.BizBills.Group;
using BRIRITOR.ReportPrint.Model;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Forms
{
    /// <summary>
    /// 业务单据标准窗体(多业务模块组合分页)
    /// </summary>
    /// <remarks>
    /// 业务单据标准窗体，简称业务单据窗体，在窗体工程架构中为业务窗体的一种类型，
    /// 其定义为从业务处理(新增、修改)的角度反映业务数据的窗体，如售出单、购入单等。
    /// 单据窗体遵循单据的物理结构，从单据状态的角度控制数据的处理流程，其结构由
    /// 单据抬头、单据主体和单据脚注组成，其中单据抬头为单据的主标识数据，单据主体
    /// 是具体的业务数据部分，单据脚注为单据的附属信息及统计数据。
    /// </remarks>
    public class BizCertGroup : UBaseForm, IBillsForm
    {
        #region UI操作的全局数据
        /// <summary>
        /// 业务单据处理对象
        /// </summary>
        private BEnterManage m_EnterManager;
        /// <summary>
        /// 当前单据的模型数据
        /// </summary>
        private IModelOperate m_CurrentModel;
        /// <summary>
        /// 当前单据的ID
        /// </summary>
        private string m_CurrentBillsPrimaryValue;
        /// <summary>
        /// 单据的保存管理器
        /// </summary>
        private BillsSaveBase m_SaveManager;
        #endregion
        /// <summary>
        /// 模块处理对象
        /// </summary>
        private MBillGroupConfig m_FormConfig;
        /// <summary>
        /// 业务模块定位管理对象
        /// </summary>
        private BBizPanelManage m_PanelManager;
        /// <summary>
        /// 保存窗体的ID值
        /// </summary>
        private string m_PrimaryId;
        /// <summary>
        /// 默认窗体的定位处理器
        /// </summary>
        private string m_DefGroupId;
        /// <summary>
        /// 生成打印按钮的对象
        /// </summary>
        private BCreatePrintButton m_PrintMenuCreator;
        #region 构造函数和公共属性
        /// <summary>
        /// 构造函数
        /// </summary>
        public BizCertGroup()
        {
            InitializeComponent();
            // IsUpdateData starts false and is set true only after a successful save, temp save,
            // or save-on-close. Callers can read it after the form closes to learn whether
            // anything was persisted.
            this.IsUpdateData = false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="primaryId">单据的主键id</param>
        public BizCertGroup(string primaryId, string defGroupId = "")
            : this()
        {
            // An empty or null primaryId makes the Load handler create a new bill; otherwise the
            // Load handler opens this id. defGroupId is passed to InitBillPanel as the default
            // page group.
            this.m_PrimaryId = primaryId;
            this.m_DefGroupId = defGroupId;
        }
        /// <summary>
        /// 作业控制管理对象,控制各种数据处理状态和组合采集项目
        /// </summary>
        private BEnterManage EnterManager
        {
            get
            {
                // The manager is created lazily on first access and gets the bottom note panel as
                // its hint bar only once. Every later access, including the one from the panel
                // manager, shares the same instance.
                if (m_EnterManager == null)
                {
                    m_EnterManager = new BEnterManage();
                    m_EnterManager.HintBar = t_ntp_Info;  //设置提示条
                }
                return m_EnterManager;
            }
        }
        /// <summary>
        /// 当前窗体的数据状态
        /// </summary>
        public DataStates DataState
        {
            get
            {
                return this.EnterManager.DataState;
            }
        }
        /// <summary>
        /// 当前单据的配制信息
        /// </summary>
        public MBillsConfig CurrentConfig { get; private set; }
        /// <summary>
        /// 当前单据的模型数据
        /// </summary>
        public IModelOperate CurrentModel
        {
            get
            {
                // Before a bill has been created or opened, reading this property throws. Code
                // that must cope with having no bill, such as the copy handler, FormClosing and
                // the ReadBizObject delegate, reads m_CurrentModel directly instead.
                if (this.m_CurrentModel == null)
                    throw new CysaRelException(ExceptionType.Other, "当前单据没有初始化！");
                return this.m_CurrentModel;
            }
            private set
            {
                this.m_CurrentModel = value;
                // The primary value is cached with an `as string` cast, so a non-string primary
                // key leaves the cached id null.
                if (this.m_CurrentModel != null)
                    this.m_CurrentBillsPrimaryValue = this.m_CurrentModel.ModelInstance.GetPrimaryValue() as string;
            }
        }
        /// <summary>
        /// 当前是否为暂存操作
        /// </summary>
        public bool IsTempSave { get; set; }
        /// <summary>
        /// 数据是否已经更新过
        /// </summary>
        public bool IsUpdateData { get; protected set; }
        /// <summary>
        /// 当前窗体的单据管理器
        /// </summary>
        public BillsSaveBase SaveManager
        {
            get
            {
                if (this.m_SaveManager == null)
                    throw new CysaRelException(ExceptionType.Other, "文件没有初始化！");
                return this.m_SaveManager;
            }
            protected set
            {
                // A null manager is rejected here. The protected setter is the route by which a
                // derived form supplies the manager that InitSaveManager and the save handlers
                // later use through m_SaveManager.
                if (value == null)
                    throw new CysaRelException(ExceptionType.ArgumentNull, "文件不能为空！");
                this.m_SaveManager = value;
            }
        }
        /// <summary>
        /// 菜单所需要绑定的工具条
        /// </summary>
        public ToolStrip BindToolStrip
        {
            get { return t_ts_Operator; }
        }

        /// <summary>
        /// 绑定当前窗体的所有控件
        /// </summary>
        public List<Control> BindControls
        {
            get
            {
                return this.EnterManager.BindControls;
            }
        }
        #endregion

        #region 检查一些数据的有效性和存在性

        /// <summary>
        /// 检查是否存在可以处理的tabpage
        /// </summary>
        /// <param name="isShowSelectForm">是否打开选择面板</param>
        /// <returns></returns>
        private bool IsExistBizPanel(bool isShowSelectForm = false)
        {
            // Any existing tab page is enough for the form to proceed. With no tabs, the flag
            // decides between offering the page-selection dialog and only warning.
            if (t_tc_Group.TabCount > 0)
                return true;
            else
            {
                if (isShowSelectForm)
                {
                    // Only the user's choice in the dialog can add pages. If tabs now exist, the
                    // state is reset to Init and the caller continues. Example: zero tabs, the
                    // user picks two pages and presses OK, so the method returns true; if they
                    // press Cancel, the method returns false.
                    ShowBizPanelSelectedForm();
                    if (t_tc_Group.TabCount == 0)
                        return false;
                    else
                    {
                        this.EnterManager.DataState = DataStates.Init;
                        return true;
                    }
                }
                else
                {
                    UMessageBox.Waring("当前没有可以处理的页面，请先调整页面配制！", DialogSizes.Wide);
                    return false;
                }
            }
        }
        #endregion

        #region 处理单据的新增操作
        /// <summary>
        /// 创建一个新的单据
        /// </summary>
        private void t_tsb_New_Click(object sender, EventArgs e)
        {
            try
            {
                this.t_btn_Focus.Focus();
                var isExistPanel = this.IsExistBizPanel(true);
                if (!isExistPanel)
                    return;
                //创建新单据
                this.OnCreateNewBizBill();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 创建新数据
        /// </summary>
        private void OnCreateNewBizBill()
        {
            // Only the Modify state triggers the question. Answering anything but Yes keeps the
            // current bill untouched.
            if (this.DataState == DataStates.Modify)
            {
                var result = UMessageBox.Ask("数据已被修改,是否继续新增！");
                if (result != DialogResult.Yes)
                    return;
            }
            //当前状态设置为初始化，
            this.EnterManager.DataState = DataStates.Init;
            // CreateNewBizBill is supplied by the derived form. The state stays Init while the
            // model is built and shown, so the panels filling their controls do not count as user
            // edits.
            CurrentModel = CreateNewBizBill();
            // Marking the record as Add is what later stops the copy command from copying a bill
            // that has never been saved.
            CurrentModel.ModelInstance.SetAdd();     //设置当前模型的状态为创建
            // LoadBillData leaves the state at EndInit. The next line then moves it to Normal, so
            // a freshly created bill is not reported as changed.
            this.LoadBillData(CurrentModel);

            //允许编辑
            this.EnterManager.DataState = DataStates.Normal;
            // For a new bill the temp-save button is enabled, and SetTempSaveState also sets
            // IsTempSave to false.
            this.SetTempSaveState(true);       //设置暂存按钮为可用状态
            this.m_SaveManager.CloseTipBox();
        }
        /// <summary>
        /// 创建新的业务数据
        /// </summary>
        /// <returns></returns>
        protected virtual IModelOperate CreateNewBizBill()
        {
            throw new CysaRelException("未实现 CreateNewBizBill 方法！" +
                "请在子窗体中重写方法，实现新建数据的方法。",
                ExceptionType.NotImplemented);
        }

        /// <summary>
        /// 展示单据数据
        /// </summary>
        private void LoadBillData(IModelOperate model)
        {
            //当前状态设置为初始化
            this.EnterManager.DataState = DataStates.Init;
            // The same model object is handed to this form, the save manager and the panel
            // manager, so all three work on one instance. Assigning CurrentModel also refreshes
            // the cached primary id.
            this.CurrentModel = model;
            this.m_SaveManager.CurrentModel = model;
            this.m_PanelManager.RefreshData(model);
            //默认设置暂存按钮为不可用，如果处理暂存模式则根据数据更改
            //UI状态，目前采取数据状态触发UI刷新的方式
            var stateValue = this.CurrentModel.ModelInstance.GetAttributeValue(CurrentConfig.StateAttributeName) as string;
            var isShowTempSave = (stateValue == this.CurrentConfig.TempSaveStateValue);
            this.SetTempSaveState(isShowTempSave);
            ShowBillStateName(stateValue);
            //初始化完成，当数据发生更改的时候
            //需要自动切换到数据修改状态，否则不会修改数据状态
            this.EnterManager.DataState = DataStates.EndInit;
        }
        /// <summary>
        /// 设置暂时保存按钮的状态
        /// </summary>
        /// <param name="isAllow"></param>
        private void SetTempSaveState(bool isAllow)
        {
            // IsTempSave is always set to the inverse of the button state. Example:
            // SetTempSaveState(true) enables the button and sets IsTempSave to false;
            // SetTempSaveState(false) disables it and sets IsTempSave to true.
            if (t_tsb_TempSave != null)
                t_tsb_TempSave.Enabled = isAllow;
            this.IsTempSave = !isAllow;
        }
        /// <summary>
        /// 显示当前单据的状态是什么
        /// </summary>
        /// <param name="stateValue"></param>
        private void ShowBillStateName(string stateValue)
        {
            char state;
            // Only the first character of the state is examined. A null or empty state, as on a
            // new bill, falls back to the first character of NewStateValue.
            if (string.IsNullOrEmpty(stateValue))
                state = CurrentConfig.NewStateValue[0];
            else
                state = stateValue[0];

            // The one-character string is compared with the whole TempSaveStateValue. Example: a
            // state of "T1" with TempSaveStateValue "T" shows the temp-save notice; with
            // TempSaveStateValue "TS" it never matches. The open path, by contrast, compares the
            // full string.
            if (state.ToString() == CurrentConfig.TempSaveStateValue)
                this.t_tsl_StateText.Text = "当前单据为暂存状态！";
            else
                this.t_tsl_StateText.Text = string.Empty;
        }
        #endregion

        #region 拷贝单据操作
        /// <summary>
        /// 拷贝单据
        /// </summary>
        private void t_tsb_Copy_Click(object sender, EventArgs e)
        {
            try
            {
                var isExistPanel = this.IsExistBizPanel(false);
                if (!isExistPanel)
                    return;
                //拷贝单据
                this.OnCopyBizBill(true);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 拷贝新数据
        /// </summary>
        private void OnCopyBizBill(bool isShowHint)
        {
            // With no bill loaded, the copy command does nothing instead of hitting the throwing
            // getter.
            if (this.m_CurrentModel == null)
                return;
            this.t_btn_Focus.Focus();

            //判断是否进行提示
            if (isShowHint)
            {
                // Copying is refused while there are unsaved edits or while the bill is still a
                // new, never-saved record (state Add).
                if (this.DataState == DataStates.Modify
                    || this.CurrentModel.ModelInstance.State == RecordStates.Add)
                {
                    UMessageBox.Waring("当前单据没有保存过，不能拷贝！");
                    return;
                }
                //进行询问
                var result = UMessageBox.Ask("当前正在拷贝单据，是否继续？");
                if (result != DialogResult.Yes)
                    return;
            }
            // The derived CopyNewBizBill receives the current bill, and its result replaces the
            // current bill. That result is marked Add, so the copy is saved as a new record.
            this.CurrentModel = this.CopyNewBizBill(this.CurrentModel);
            this.CurrentModel.ModelInstance.SetAdd();        //设置当前模型的状态为创建
            this.LoadBillData(this.CurrentModel);

            //进行拷贝
            this.EnterManager.DataState = DataStates.Modify;
            this.SetTempSaveState(true);      //设置暂存按钮为可用状态
            this.m_SaveManager.CloseTipBox();
        }
        /// <summary>
        /// 拷贝生成业务对象数据
        /// </summary>
        /// <param name="sender">当前的业务对像</param>
        protected virtual IModelOperate CopyNewBizBill(IModelOperate sender)
        {
            throw new CysaRelException("未实现 CopyNewBizBill 方法！" +
                "请在子窗体中重写方法，实现对数据的拷贝功能。",
                ExceptionType.NotImplemented);
        }
        #endregion

        #region 打开单据并加载单据(业务对像)
        /// <summary>
        /// 打开单据并加载单据
        /// </summary>
        private void OnOpenBizBill(string primaryId)
        {
            // The state is set to Init before the derived OpenBizBill runs, so loading the record
            // does not register as edits.
            this.EnterManager.DataState = DataStates.Init;
            this.CurrentModel = this.OpenBizBill(primaryId);
            if (this.CurrentModel == null)
                throw new CysaRelException("获取数据时，返回类型异常找不到业务对象", ExceptionType.NotImplemented);
            this.LoadBillData(this.CurrentModel);

            //完成状态设置为正常可以处理的状态
            this.EnterManager.DataState = DataStates.Normal;
            var stateValue = this.CurrentModel.ModelInstance.GetAttributeValue(this.CurrentConfig.StateAttributeName) as string;
            if (stateValue == this.CurrentConfig.TempSaveStateValue)
                this.SetTempSaveState(true);
            else
                this.SetTempSaveState(false);
            this.m_SaveManager.CloseTipBox();
        }
        /// <summary>
        /// 打开单据,并返回返回业务对象，
        /// </summary>
        /// <param name="primaryId">选择的业务对象ID</param>
        protected virtual IModelOperate OpenBizBill(string primaryId)
        {
            throw new CysaRelException("未实现 OpenBizBill 方法！" +
                "请在子窗体中重写方法，实现对数据的打开。",
                ExceptionType.NotImplemented);
        }
        #endregion

        #region 单据保存及保存的相关方法
        /// <summary>
        /// 保存按钮
        /// </summary>
        private void t_tsb_Save_Click(object sender, EventArgs e)
        {
            try
            {
                this.SaveBills();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 保存单据
        /// </summary>
        public void SaveBills()
        {
            // Unlike New, saving with no tab pages only warns and stops; the page-selection dialog
            // is not offered.
            var isExistPanel = this.IsExistBizPanel(false);
            if (!isExistPanel)
                return;
            //保存单据
            this.BeginSaveBills();
        }
        /// <summary>
        /// 开始保存单据
        /// </summary>
        private void BeginSaveBills()
        {
            this.t_btn_Focus.Focus();
            // The save manager returns the follow-up action chosen during saving. Error leaves the
            // state, IsUpdateData and the buttons as they were.
            var saveResult = m_SaveManager.Save();
            if (saveResult == BillsOperations.Error)
                return;
            //保存成功，更改数据状态为正常数据状态
            this.EnterManager.DataState = DataStates.Normal;
            this.IsUpdateData = true;
            this.SetTempSaveState(false);

            //保存成功需要进行的操作
            switch (saveResult)
            {
                case BillsOperations.None:
                    break;
                case BillsOperations.Preview:
                    this.OnClickPreview();
                    break;
                case BillsOperations.Create:
                    this.OnCreateNewBizBill();
                    break;
                case BillsOperations.Copy:
                    this.OnCopyBizBill(false);
                    break;
                default:
                    break;
            }
            // The state is read from whatever bill is current after the follow-up. After Create or
            // Copy, the label therefore reflects the new bill rather than the one just saved.
            var stateValue = this.CurrentModel.ModelInstance.GetAttributeValue(this.CurrentConfig.StateAttributeName) as string;
            this.ShowBillStateName(stateValue);

            //调用用户逻辑
            this.AfterSvaeBizBills(false);
        }
        /// <summary>
        /// 保存完成后触发
        /// </summary>
        /// <param name="isTempSave"></param>
        protected virtual void AfterSvaeBizBills(bool isTempSave)
        {
        }
        #endregion

        #region 暂存操作的相关方法
        /// <summary>
        /// 暂存
        /// </summary>
        private void t_tsb_TempSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.BeginTempSaveBills();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 进行暂存单据操作
        /// </summary>
        private void BeginTempSaveBills()
        {
            // This path checks for a missing save manager itself and silently does nothing, while
            // the normal save relies on the SaveManager being set.
            if (m_SaveManager == null)
                return;
            this.t_btn_Focus.Focus();
            // IsTempSave is raised before TempSave runs, so anything reading this form during that
            // call sees temp mode. On Error it stays true.
            this.IsTempSave = true;
            var saveResult = m_SaveManager.TempSave();
            if (saveResult == BillsOperations.Error)
                return;
            // A successful temp save marks data as updated and clears the changed state. The
            // temp-save button is left as it was.
            this.IsUpdateData = true;
            this.EnterManager.DataState = DataStates.Normal;

            //保存成功需要进行的操作
            var stateValue = this.CurrentConfig.TempSaveStateValue;
            switch (saveResult)
            {
                case BillsOperations.None:
                    break;
                case BillsOperations.Preview:
                    this.OnClickPreview();
                    break;
                case BillsOperations.Create:
                    this.OnCreateNewBizBill();
                    stateValue = this.CurrentConfig.NewStateValue;
                    break;
                case BillsOperations.Copy:
                    this.OnCopyBizBill(false);
                    stateValue = this.CurrentConfig.NewStateValue;
                    break;
                default:
                    break;
            }

            this.ShowBillStateName(stateValue);
            //调用用户逻辑
            this.AfterSvaeBizBills(true);
        }
        #endregion

        #region 打印设计的相关方法
        /// <summary>
        /// 创建打印菜单
        /// </summary>
        private void InitPrintMenu()
        {
            // Without SupportPrint, no print button is built and m_PrintMenuCreator stays null,
            // which makes the Preview follow-up a no-op.
            if (!CurrentConfig.SupportPrint)
                return;
            var printButton = CreatePrintBillsButton();
            // Index 4 places the print button after New, Copy, TempSave and Save, and before Quit.
            t_ts_Operator.Items.Insert(4, printButton);
        }
        /// <summary>
        /// 创建打印按钮
        /// </summary>
        /// <returns></returns>
        private ToolStripItem CreatePrintBillsButton()
        {
            m_PrintMenuCreator = new BCreatePrintButton(CurrentConfig, t_ts_Operator);
            // The print source comes from the overridable CreatePrintSource. SubmitBizData first
            // pushes all panel control values into the model, so printing uses what is on screen.
            m_PrintMenuCreator.OnCreatePrintSource = new CreatePrintSourceEventHandle(CreatePrintSource);
            //准备打印数据提交
            m_PrintMenuCreator.SubmitBizData = delegate
            {
                m_PanelManager.SubmitAllData();
            };
            var printButton = m_PrintMenuCreator.CreateButton();
            return printButton;
        }
        /// <summary>
        /// 点击打印时触发
        /// </summary>
        private void OnClickPreview()
        {
            // A missing creator means printing is not configured, so the preview request is
            // ignored.
            if (m_PrintMenuCreator == null)
                return;
            m_PrintMenuCreator.BillsPeview();
        }
        /// <summary>
        /// 创建打印的数据的来源
        /// </summary>
        protected virtual MSourceCollection CreatePrintSource()
        {
            throw new CysaRelException("未实现 CreatePrintSource 方法！请在子窗体中重写方法，" +
             "实现对打印数据的初始化功能。",
             ExceptionType.NotImplemented);
        }
        #endregion

        /// <summary>
        /// 关闭窗体
        /// </summary>
        private void t_tsb_Quit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 窗体关闭后触发
        /// </summary>
        private void BizCertGroup_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The save manager may never have been assigned if loading failed, so the tip box is
            // closed only when it exists.
            if (this.m_SaveManager == null)
                return;
            this.m_SaveManager.CloseTipBox();
        }
        /// <summary>
        /// 窗体关闭前触发
        /// </summary>
        private void BizCertGroup_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // With no bill loaded there is nothing to save, and the close proceeds without a
                // prompt.
                if (this.m_CurrentModel == null)
                    return;
                this.t_btn_Focus.Focus();
                //触发子窗体重写父窗体关闭前的临时事件
                this.BeforeFormClosing(e);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 关闭窗体前触发的临时事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void BeforeFormClosing(FormClosingEventArgs e)
        {
            //正常状态
            if (this.DataState == DataStates.Normal)
                return;

            var result = UMessageBox.Select("数据已发生更改，是否保存？");
            switch (result)
            {
                // Yes saves; on Error the close is cancelled so the edits are not lost. On success
                // the state is cleared and IsUpdateData set, and the close continues.
                case DialogResult.Yes:
                    var saveBack = m_SaveManager.Save(false);
                    if (saveBack == BillsOperations.Error)
                    {
                        e.Cancel = true;
                        break;
                    }
                    this.EnterManager.DataState = DataStates.Normal;
                    this.IsUpdateData = true;
                    break;
                // No closes without saving, Cancel keeps the form open, and any other result
                // leaves e.Cancel as it was.
                case DialogResult.No:
                    e.Cancel = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 窗体显示完成以后发生
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // A bill whose loading stopped after LoadBillData still sits in EndInit. Once the
            // window is shown, it is moved to Normal so it is not treated as changed.
            if (DataState == DataStates.EndInit)
                this.EnterManager.DataState = DataStates.Normal;
        }
        #region 按照配制文件获取单据配制文件
        /// <summary>
        /// 按照配制文件获取单据配制文件
        /// </summary>
        private void BizCertGroup_Load(object sender, EventArgs e)
        {
            // The designer runs the Load handler too, so config and data loading are skipped
            // there.
            if (DesignMode)
                return;
            try
            {
                //读取配制文件
                this.CurrentConfig = this.CreateAndFormateConfig();
                //初始化菜单名称
                var module = UserPersonalize.ModuleCollection.Find(myItem =>
                    myItem.ModuleId == CurrentConfig.ModuleId);
                if (module != null)
                    this.Text = module.ModuleName;

                // Order matters here. InitSaveManager needs the enter manager's bound controls,
                // and its SubmitControlData delegate uses m_PanelManager, which is created one
                // step later; the delegate only reads that field when it runs. Creating or opening
                // the bill at the end needs both managers to be ready.
                this.InitEnteringInfo();        //初始化采集信息
                this.InitSaveManager();         //初始化保存管理器
                this.InitEnteringPanel();       //初始化单据采集界面
                this.InitPrintMenu();           //初始化打印菜单

                //创建新的单据
                if (string.IsNullOrEmpty(m_PrimaryId))
                    this.OnCreateNewBizBill();
                else
                    this.OnOpenBizBill(m_PrimaryId);
            }
            catch (Exception ex)
            {
                // Any failure during loading is shown as a message, and the form stays open in
                // whatever state it reached.
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 创建配制数据并格式化
        /// </summary>
        private MBillsConfig CreateAndFormateConfig()
        {
            // The derived form supplies the config. The base CreateBillsConfig returns null, which
            // makes this step throw.
            this.m_FormConfig = this.CreateBillsConfig();
            if (m_FormConfig == null)
                throw new CysaRelException(ExceptionType.ArgumentNull, "创建配制信息为空！");
            // Without temp-save support, the button is hidden. SetTempSaveState can still change
            // its Enabled flag.
            if (!m_FormConfig.SupportTempSave)
                t_tsb_TempSave.Visible = false;

            //将模块类型转换为基础模块类型准备传入
            MBillsConfig configData = new MBillsConfig();
            configData.CodeCreateType = CodeCreateTypes.Manual;
            configData.BillsTemplateName = string.Empty;
            configData.BizCodeAttributeName = string.Empty;
            configData.CreatorAttributeName = m_FormConfig.CreatorFieldName;
            configData.DeleteAskHint = m_FormConfig.DeleteAskHint;
            configData.DeleteStateHint = m_FormConfig.DeleteStateHint;
            configData.ForbiddenStateHints = null;
            configData.ForbiddenStateValues = string.Empty;
            configData.LocalCodeAttributeName = "Code";
            configData.LocalCodeFieldName = string.Empty;
            configData.MenuName = string.Empty;
            configData.ModuleId = m_FormConfig.ModuleId;
            configData.NewStateValue = m_FormConfig.NewStateValue;
            configData.OpenTemplateName = string.Empty;
            configData.PrimaryFieldName = string.Empty;
            configData.SaveHintParam = m_FormConfig.SaveHintParam;
            configData.StateAttributeName = m_FormConfig.StateAttributeName;
            configData.StateFieldName = m_FormConfig.StateFieldName;
            configData.SupportBillsTemlate = false;
            configData.SupportPrint = m_FormConfig.SupportPrint;
            configData.SupportPrintDesign = m_FormConfig.SupportPrintDesign;
            configData.SupportRuleChecked = false;
            configData.SupportStyleChange = false;
            configData.SupportTempSave = m_FormConfig.SupportTempSave;
            //返回对象
            return configData;
        }
        /// <summary>
        /// 子窗口实现.创建并初始化配制文件对象
        /// </summary>
        protected virtual MBillGroupConfig CreateBillsConfig()
        {
            // A derived form must override this; returning null here stops loading with an
            // ArgumentNull exception.
            return null;
        }
        /// <summary>
        /// 初始化保存管理器
        /// </summary>
        private void InitSaveManager()
        {
            // The save manager shares the enter manager's control list and config, holds this form
            // as CurrentForm, and reaches the panels only through the two delegates assigned
            // below.
            m_SaveManager.BindControls = EnterManager.BindControls;
            m_SaveManager.CurrentConfig = this.CurrentConfig;
            m_SaveManager.CurrentForm = this;
            m_SaveManager.SubmitControlData = delegate { m_PanelManager.SubmitAllData(); };
            // The save manager reads the page list through GetSubModules, which reflects the tabs
            // present at call time.
            m_SaveManager.OnReadGroupConfig = new ReadBillGroupEventHandle(this.GetSubModules);
        }
        #endregion
        #region 加载采集控件和采集业务模块
        /// <summary>
        /// 初始化实体类中的一些内容
        /// </summary>
        private void InitEnteringInfo()
        {
            // The control link data is loaded by the module id of the group config.
            EnterManager.InitControlInfo(m_FormConfig.ModuleId);  //加载控件串联数据
        }
        /// <summary>
        /// 构建业务模块采集面板
        /// </summary>
        private void InitEnteringPanel()
        {
            m_PanelManager = new BBizPanelManage();
            m_PanelManager.BillFormConfig = this.m_FormConfig;
            m_PanelManager.BillsDropMenu = this.t_cm_BillList;
            m_PanelManager.BindContainer = t_tc_Group;
            m_PanelManager.FormModuleId = this.m_FormConfig.ModuleId;
            m_PanelManager.EnterManager = EnterManager;
            // The panel manager reads the bill through this lambda, which returns the field and so
            // yields null instead of throwing before a bill exists.
            m_PanelManager.ReadBizObject = new ReadBizObjectEventHandle(() => this.m_CurrentModel);

            // InitBillPanel receives the default group id given to the constructor, which is empty
            // when none was passed.
            m_PanelManager.InitBillPanel(this.m_DefGroupId);
        }
        #endregion

        /// <summary>
        /// 点击菜单选项目
        /// </summary>
        private void t_tsm_PageSetting_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowBizPanelSelectedForm();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 弹出页面选择面板
        /// </summary>
        private void ShowBizPanelSelectedForm()
        {
            // The dialog edits the panel manager's configuration. Only an OK result applies the
            // chosen ConfigList to the menus and pages.
            FrmPageSetting frm = new FrmPageSetting();
            frm.ConfigManger = m_PanelManager;
            frm.ShowDialog();
            if (frm.DialogResult != System.Windows.Forms.DialogResult.OK)
                return;
            m_PanelManager.RefreshMenus(frm.ConfigList);
        }
        /// <summary>
        /// 重置窗体大小
        /// </summary>
        public void ResetFormSize()
        {
        }

        /// <summary>
        /// 判定当前是否发生更改
        /// </summary>
        /// <returns></returns>
        public bool JudgeIsChanged()
        {
            // Any state other than Normal is reported as changed, including Init and EndInit while
            // loading.
            var isChange = this.DataState == DataStates.Normal ? false : true;
            return isChange;
        }

        /// <summary>
        /// 拆入一个菜单
        /// </summary>
        /// <param name="myItem">菜单对象</param>
        /// <param name="myIndex">更新位置</param>
        protected void AddMainMenu(ToolStripItem myItem, int myIndex = -1)
        {
            // -1 appends the item. A larger index is clamped to the item count. Example: with 6
            // items, an index of 10 becomes 6, so the item is appended.
            if (myIndex == -1)
                t_ts_Operator.Items.Add(myItem);
            else
            {
                if (myIndex > t_ts_Operator.Items.Count)
                    myIndex = t_ts_Operator.Items.Count;
                t_ts_Operator.Items.Insert(myIndex, myItem);
            }
        }
        /// <summary>
        /// 选择当前的Tab页面
        /// </summary>
        protected TabPage GetSelectedPage()
        {
            return t_tc_Group.SelectedTab;
        }
        /// <summary>
        /// 读取子模块的信息
        /// </summary>
        protected List<MLoadConfig> GetSubModules()
        {
            // With no tabs this returns null, not an empty list. Each Tag is cast with `as`, so a
            // tab whose Tag is not an MLoadConfig adds a null entry.
            if (t_tc_Group.TabPages.Count == 0)
                return null;
            var cofigs = new List<MLoadConfig>();
            foreach (TabPage item in t_tc_Group.TabPages)
                cofigs.Add(item.Tag as MLoadConfig);
            return cofigs;
        }
        /// <summary>
        /// 加载业外数据源
        /// </summary>
        /// <param name="mySource"></param>
        public void LoadOuterData(object mySource)
        {
        }


        #region IBillsForm 成员
        void IBillsForm.Activate()
        {
            // The explicit interface member forwards to the Form's own Activate.
            base.Activate();
        }
        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The managers and the print creator are
            // left to their own lifetimes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BizCertGroup));
            this.t_ntp_Info = new BRIRITOR.UStyle.UNotePanel();
            this.t_ts_Operator = new System.Windows.Forms.ToolStrip();
            this.t_tsb_New = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_Copy = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_TempSave = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_Save = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_Quit = new System.Windows.Forms.ToolStripButton();
            this.t_tsl_StateText = new System.Windows.Forms.ToolStripLabel();
            this.t_tc_Group = new BRIRITOR.UStyle.UTabControl(this.components);
            this.t_btn_Focus = new BRIRITOR.UStyle.UButton(this.components);
            this.t_cm_BillList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.t_tsm_PageSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.t_ts_Operator.SuspendLayout();
            this.t_cm_BillList.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_ntp_Info
            // 
            this.t_ntp_Info.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.t_ntp_Info.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("t_ntp_Info.BackgroundImage")));
            this.t_ntp_Info.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.t_ntp_Info.Image = ((System.Drawing.Image)(resources.GetObject("t_ntp_Info.Image")));
            this.t_ntp_Info.Location = new System.Drawing.Point(1, 391);
            this.t_ntp_Info.Name = "t_ntp_Info";
            this.t_ntp_Info.Size = new System.Drawing.Size(638, 28);
            this.t_ntp_Info.TabIndex = 3;
            // 
            // t_ts_Operator
            // 
            this.t_ts_Operator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsb_New,
            this.t_tsb_Copy,
            this.t_tsb_TempSave,
            this.t_tsb_Save,
            this.t_tsb_Quit,
            this.t_tsl_StateText});
            this.t_ts_Operator.Location = new System.Drawing.Point(1, 36);
            this.t_ts_Operator.Name = "t_ts_Operator";
            this.t_ts_Operator.Size = new System.Drawing.Size(638, 30);
            this.t_ts_Operator.TabIndex = 1005;
            this.t_ts_Operator.Text = "操作按钮";
            // 
            // t_tsb_New
            // 
            this.t_tsb_New.Image = global::BRIRITOR.CysaRel.Forms.Properties.Resources.New;
            this.t_tsb_New.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_New.Name = "t_tsb_New";
            this.t_tsb_New.Size = new System.Drawing.Size(70, 27);
            this.t_tsb_New.Text = "新建(&N)";
            this.t_tsb_New.Click += new System.EventHandler(this.t_tsb_New_Click);
            // 
            // t_tsb_Copy
            // 
            this.t_tsb_Copy.Image = global::BRIRITOR.CysaRel.Forms.Properties.Resources.Copy;
            this.t_tsb_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Copy.Name = "t_tsb_Copy";
            this.t_tsb_Copy.Size = new System.Drawing.Size(68, 27);
            this.t_tsb_Copy.Text = "拷贝(&C)";
            this.t_tsb_Copy.Click += new System.EventHandler(this.t_tsb_Copy_Click);
            // 
            // t_tsb_TempSave
            // 
            this.t_tsb_TempSave.Image = global::BRIRITOR.CysaRel.Forms.Properties.Resources.TempSave;
            this.t_tsb_TempSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_TempSave.Name = "t_tsb_TempSave";
            this.t_tsb_TempSave.Size = new System.Drawing.Size(67, 27);
            this.t_tsb_TempSave.Text = "暂存(&T)";
            this.t_tsb_TempSave.Click += new System.EventHandler(this.t_tsb_TempSave_Click);
            // 
            // t_tsb_Save
            // 
            this.t_tsb_Save.Image = global::BRIRITOR.CysaRel.Forms.Properties.Resources.Save;
            this.t_tsb_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Save.Name = "t_tsb_Save";
            this.t_tsb_Save.Size = new System.Drawing.Size(67, 27);
            this.t_tsb_Save.Text = "保存(&S)";
            this.t_tsb_Save.Click += new System.EventHandler(this.t_tsb_Save_Click);
            // 
            // t_tsb_Quit
            // 
            this.t_tsb_Quit.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Quit.Image")));
            this.t_tsb_Quit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Quit.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_tsb_Quit.Name = "t_tsb_Quit";
            this.t_tsb_Quit.Size = new System.Drawing.Size(70, 21);
            this.t_tsb_Quit.Text = "退出(&Q)";
            this.t_tsb_Quit.Click += new System.EventHandler(this.t_tsb_Quit_Click);
            // 
            // t_tsl_StateText
            // 
            this.t_tsl_StateText.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.t_tsl_StateText.ForeColor = System.Drawing.Color.MediumBlue;
            this.t_tsl_StateText.Margin = new System.Windows.Forms.Padding(0, 1, 2, 2);
            this.t_tsl_StateText.Name = "t_tsl_StateText";
            this.t_tsl_StateText.Size = new System.Drawing.Size(32, 27);
            this.t_tsl_StateText.Text = "状态";
            // 
            // t_tc_Group
            // 
            this.t_tc_Group.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_tc_Group.IsShowAddPageButton = true;
            this.t_tc_Group.IsShowClosePageButton = true;
            this.t_tc_Group.Location = new System.Drawing.Point(8, 69);
            this.t_tc_Group.Name = "t_tc_Group";
            this.t_tc_Group.SelectedIndex = 0;
            this.t_tc_Group.Size = new System.Drawing.Size(622, 318);
            this.t_tc_Group.TabIndex = 1006;
            // 
            // t_btn_Focus
            // 
            this.t_btn_Focus.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Focus.Location = new System.Drawing.Point(1, 1);
            this.t_btn_Focus.Name = "t_btn_Focus";
            this.t_btn_Focus.Size = new System.Drawing.Size(24, 23);
            this.t_btn_Focus.TabIndex = 1007;
            this.t_btn_Focus.UseVisualStyleBackColor = false;
            this.t_btn_Focus.Visible = false;
            // 
            // t_cm_BillList
            // 
            this.t_cm_BillList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsm_PageSetting,
            this.toolStripMenuItem1});
            this.t_cm_BillList.Name = "t_cm_BillList";
            this.t_cm_BillList.Size = new System.Drawing.Size(125, 32);
            // 
            // t_tsm_PageSetting
            // 
            this.t_tsm_PageSetting.Name = "t_tsm_PageSetting";
            this.t_tsm_PageSetting.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_PageSetting.Text = "页面设置";
            this.t_tsm_PageSetting.Click += new System.EventHandler(this.t_tsm_PageSetting_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(121, 6);
            // 
            // BizCertGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.Controls.Add(this.t_btn_Focus);
            this.Controls.Add(this.t_tc_Group);
            this.Controls.Add(this.t_ts_Operator);
            this.Controls.Add(this.t_ntp_Info);
            this.Name = "BizCertGroup";
            this.Padding = new System.Windows.Forms.Padding(1, 36, 1, 1);
            this.Text = "BizCertGroup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BizCertGroup_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BizCertGroup_FormClosed);
            this.Load += new System.EventHandler(this.BizCertGroup_Load);
            this.t_ts_Operator.ResumeLayout(false);
            this.t_ts_Operator.PerformLayout();
            this.t_cm_BillList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The note panel is handed to the enter manager as its hint bar the first time
        /// EnterManager is read.
        /// </summary>
        protected BRIRITOR.UStyle.UNotePanel t_ntp_Info;
        /// <summary>
        /// The toolbar is exposed through BindToolStrip. The print button is inserted into it at
        /// index 4, and AddMainMenu adds items to it.
        /// </summary>
        private System.Windows.Forms.ToolStrip t_ts_Operator;
        private System.Windows.Forms.ToolStripButton t_tsb_New;
        private System.Windows.Forms.ToolStripButton t_tsb_Copy;
        private System.Windows.Forms.ToolStripButton t_tsb_Quit;
        /// <summary>
        /// This label shows the temp-save notice or stays empty, as set by ShowBillStateName.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel t_tsl_StateText;
        /// <summary>
        /// The Enabled flag of this button is driven by SetTempSaveState. Its visibility follows
        /// SupportTempSave.
        /// </summary>
        private System.Windows.Forms.ToolStripButton t_tsb_TempSave;
        private System.Windows.Forms.ToolStripButton t_tsb_Save;
        /// <summary>
        /// The tab count decides whether commands may run, and each page's Tag is read as an
        /// MLoadConfig by GetSubModules.
        /// </summary>
        private BRIRITOR.UStyle.UTabControl t_tc_Group;
        /// <summary>
        /// This button is hidden. It receives Focus calls before new, copy, save, temp save and
        /// closing run.
        /// </summary>
        protected BRIRITOR.UStyle.UButton t_btn_Focus;
        private System.Windows.Forms.ContextMenuStrip t_cm_BillList;
        private System.Windows.Forms.ToolStripMenuItem t_tsm_PageSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    }
}
