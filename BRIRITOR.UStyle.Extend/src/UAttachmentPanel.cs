/*
 * Composite WinForms control that pairs an attachment list box with an add button label and keeps
 * its height at 20 pixels. Adding runs the click handler, then a count limit check, then
 * AddNewttachmentFile (a custom handler or a file dialog), then ValidateFileInfo, then the
 * BeforeAddAttachment veto, and finally the add on the inner box before AfterAddAttachment is
 * raised. Delete, read and open requests from the inner box reach this panel's public events
 * through private forwarders wired in InitControlStyle. Each attachment's state is tracked in
 * AttachType (New, UnChanged, Delete), which GetChanges reads and AcceptChanges resets. A static
 * skin event subscription refreshes the add image and is removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BRIRITOR.UStyle.AttachmentEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Properties;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 附件控件的附件容器组件(文件上传组件)
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class UAttachmentPanel : UUserControl, IUStyleEntering, IUStyleList, IUStyle
    {
        #region ***** 构造函数/内存释放 *****

        /// <summary>
        /// 附件容器组件构造函数
        /// </summary>
        public UAttachmentPanel()
        {
            // Defaults are set before InitControlStyle runs, because that method copies ReadOnly
            // and AllowExportAttachment into the inner box; a MaxAttachmentNum of 0 means there is
            // no count limit.
            m_AttachMaxSize = 500;
            m_AttachFilter = ResourcesEx.H_053;
            m_ReadOnly = false;
            m_AllowExport = true;
            m_MaxAttachmentNum = 0;

            // InitializeComponent must run first, since InitControlStyle uses t_atb_Attachment and
            // t_lbl_Add, which are created here.
            InitializeComponent();
            InitControlStyle();
        }
        #endregion;

        #region ***** 属性 *****

        /// <summary>
        /// Created lazily on the first failed required check and bound to the inner box, so the
        /// hint shows on the list box rather than the panel.
        /// </summary>
        private UMessageHit m_EmptyHitInstance;

        /// <summary>
        /// 必输验证失败时的提示组件
        /// </summary>
        private UMessageHit EmptyHitInstance
        {
            get
            {
                if (null == m_EmptyHitInstance)
                    m_EmptyHitInstance = new UMessageHit(t_atb_Attachment);
                return m_EmptyHitInstance;
            }
        } //property EmptyHitInstance end...

        /// <summary>
        /// 定义当前组件的类型
        /// </summary>
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        [Browsable(false)]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UAttachmentPanel; }
        } //property ControlType end...

        /// <summary>
        /// Size limit in KB; ValidateFileInfo multiplies it by 1024 and compares it with the file
        /// length in bytes, so 500 allows up to 512000 bytes.
        /// </summary>
        private int m_AttachMaxSize;

        /// <summary>
        /// 定义附件容器支持添加的最大附件大小(KB)
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("定义附件容器支持添加的最大附件大小(KB)")]
        [DefaultValue(500)]
        public int AttachMaxSize
        {
            get
            {
                return m_AttachMaxSize;
            }
            set
            {
                m_AttachMaxSize = value;
            }
        }

        /// <summary>
        /// Passed unchanged to OpenFileDialog.Filter; it has no effect when a CustomAddAttachment
        /// handler supplies the file instead.
        /// </summary>
        private string m_AttachFilter;

        /// <summary>
        /// 定义附件容器支持添加的附件类型
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("定义附件容器支持添加的附件类型")]
        public string AttachFilter
        {
            get
            {
                return m_AttachFilter;
            }
            set
            {
                m_AttachFilter = value;
            }
        }

        private bool m_ReadOnly;

        /// <summary>
        /// 定义当前控件的内容值是否为只读
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("定义当前控件的内容值是否为只读")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                // Returning early on an unchanged value keeps ReadOnlyChanged from firing when
                // nothing changed.
                if (m_ReadOnly == value) return;
                m_ReadOnly = value;
                // Disabling the add label blocks new files, while the inner box receives the same
                // flag for its own buttons.
                t_lbl_Add.Enabled = !value;
                t_atb_Attachment.ReadOnly = value;
                if (null != ReadOnlyChanged) //触发事件.
                {
                    ReadOnlyChanged(this, EventArgs.Empty);
                }
            }
        } //property ReadOnly end...

        /// <summary>
        /// 定义当前控件只读状态下的颜色
        /// </summary>
        [Localizable(true)]
        [DefaultValue(ReadOnlyColors.Standard)]
        [Description("定义当前控件只读状态下的颜色")]
        [Category("UStyle控件集")]
        public ReadOnlyColors ReadOnlyColor
        {
            get { return t_atb_Attachment.ReadOnlyColor; }
            set { t_atb_Attachment.ReadOnlyColor = value; }
        } //property ReadOnlyColor end...

        private bool m_MustInput;

        /// <summary>
        /// 定义当前控件是否进行必输操作和验证
        /// </summary>
        [Localizable(true)]
        [DefaultValue(false)]
        [Category("UStyle控件集")]
        [Description("定义当前控件是否进行必输操作和验证")]
        public bool MustInput
        {
            get { return m_MustInput; }
            set
            {
                if (m_MustInput == value) return;
                // The inner box gets the flag as well; IsEmptyValue on this panel is still what
                // performs the required check.
                t_atb_Attachment.MustInput = value;
                m_MustInput = value;
                if (null != MustInputChanged) //触发事件.
                {
                    MustInputChanged(this, EventArgs.Empty);
                }
            }
        } //property MustInput end...

        /// <summary>
        /// 定义当前控件是否根据回车键光标跳转到下一个控件上
        /// </summary>
        [Localizable(true)]
        [DefaultValue(false)]
        [Category("UStyle控件集")]
        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        public bool GoToNextControlByEnter
        {
            get { return t_atb_Attachment.GoToNextControlByEnter; }
            set { t_atb_Attachment.GoToNextControlByEnter = value; }
        } //property GoToNextControlByEnter end...

        /// <summary>
        /// Upper bound on attachments that are not marked Delete; 0 disables the check in both
        /// AddAttachment and the add click.
        /// </summary>
        private int m_MaxAttachmentNum;

        /// <summary>
        /// 定义附件控件最多允许附件数量
        /// </summary>
        [Localizable(true)]
        [DefaultValue(0)]
        [Category("UStyle控件集")]
        [Description("定义附件控件最多允许附件数量")]
        public int MaxAttachmentNum
        {
            get { return m_MaxAttachmentNum; }
            set { m_MaxAttachmentNum = value; }
        } //property MaxAttachmentNum end...

        /// <summary>
        /// 定义附件控件超出最大值的提示信息
        /// </summary>
        [Localizable(true)]
        [Browsable(true)]
        [Category("UStyle控件集")]
        [Description("定义附件控件超出最大值的提示信息")]
        public string MaxAttachmentHint { get; set; }

        private bool m_AllowExport;

        /// <summary>
        /// 定义附件控件是否允许导出附件操作
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [DefaultValue(true)]
        [Description("定义附件控件是否允许导出附件操作")]
        public bool AllowExportAttachment
        {
            get { return m_AllowExport; }
            set
            {
                // Skips the assignment to the inner box when the value is unchanged.
                if (m_AllowExport == value) return;
                m_AllowExport = value;
                t_atb_Attachment.AllowExportAttachment = value;
            }
        } //property AllowExportAttachment end...

        /// <summary>
        /// 定义附件容器的附件列表
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义附件容器的附件列表")]
        public List<UAttachment> Items
        {
            get
            {
                // Other members check this list for null before using it, and callers should do
                // the same.
                return t_atb_Attachment.Items;
            }
        } //property Items end...
        #endregion

        #region ***** 事件 *****

        /// <summary>
        /// 在删除一条附件数据前发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在删除一条附件数据前发生")]
        public event BeforeAttachmentEventHandle BeforeDeleteAttachment;

        /// <summary>
        /// 在删除一条附件数据后发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在删除一条附件数据后发生")]
        public event AttachmentEventHandle AfterDeleteAttachment;

        /// <summary>
        ///在添加一条附件数据前发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在添加一条附件数据前发生")]
        public event BeforeAttachmentEventHandle BeforeAddAttachment;

        /// <summary>
        ///在添加一条附件数据后发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在添加一条附件数据后发生")]
        public event AttachmentEventHandle AfterAddAttachment;

        /// <summary>
        ///在读取一条附件内容时发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在读取一条附件内容时发生")]
        public event ReadAttachmentFileEventHandle OnReadAttachmentBody;

        /// <summary>
        ///在打开一条附件时发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在打开一条附件时发生")]
        public event AttachmentEventHandle OnOpenAttachment;

        /// <summary>
        ///在自定义添加一条附件数据时发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在自定义添加一条附件数据时发生")]
        public event CustomAddAttachmentEventHandle CustomAddAttachment;

        /// <summary>
        /// 在 ReadOnly 属性更改后发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在 ReadOnly 属性更改后发生")]
        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// 在 MustInput 属性更改后发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在 MustInput 属性更改后发生")]
        public event EventHandler MustInputChanged;
        #endregion

        #region ***** 方法 *****

        /// <summary>
        /// 验证当前控件中绑定的内容是否与必输属性要求的一致, 如果验证失败(内容为空)则返回True, 否则返回False
        /// </summary>
        /// <param name="includeHide">验证已经隐藏的控件的时候是否强制验证, 默认为False, 不强制验证</param>
        /// <returns>如果验证失败(内容为空)则返回True, 否则返回False</returns>
        public bool IsEmptyValue(bool includeHide = false)
        {
            // A disabled, read-only or non-required control never counts as failing, so the method
            // returns false without checking the items.
            if (!this.Enabled || this.ReadOnly || !this.MustInput) return false;
            // Hidden controls are skipped unless includeHide forces the check.
            if (!this.Visible && !includeHide) return false;
            bool isEmp = false;
            // A null list counts as empty; items marked Delete still count as present, so a list
            // holding only deleted items passes.
            if (null == t_atb_Attachment.Items || t_atb_Attachment.Items.Count == 0) isEmp = true;
            // At design time the result is still returned, but focus and the hint popup are
            // suppressed.
            if (!DesignMode && isEmp)
            {
                this.Focus();
                EmptyHitInstance.ShowHit();
            }
            return isEmp;
        } //method IsEmptyValue end...

        /// <summary>
        /// 设置当前控件的矩形界面, 高度固定为20
        /// </summary>
        /// <param name="x">控件左侧在控件容器客户区坐标中的位置</param>
        /// <param name="y">控件上沿在控件容器客户区坐标中的位置.</param>
        /// <param name="width">组件的宽度.</param>
        /// <param name="height">组件的高度.</param>
        /// <param name="specified">位掩码，用于确定传递给SetBoundsCore的值中的哪个是指定为组件的新界限的值.</param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The requested height is always replaced, so resizing to 40 in the designer still
            // yields 20; x, y and width pass through unchanged.
            height = 20;
            base.SetBoundsCore(x, y, width, height, specified);
        } //method SetBoundsCore end...

        /// <summary>
        /// 添加一个已有附件(适用于界面展示时, 更新附件组件的方法)
        /// </summary>
        /// <param name="myModel"></param>
        public void AddAttachment(UAttachment myModel)
        {
            // Uses the same limit as the add click but throws UStyleException carrying
            // MaxAttachmentHint instead of showing a message box. For example, with a limit of 3,
            // two active items and one marked Delete give a count of 2, so the add proceeds.
            if (MaxAttachmentNum != 0 && null != t_atb_Attachment.Items)
            {
                List<UAttachment> tAttachments = t_atb_Attachment.Items.FindAll(mySub => mySub.AttachType != AttachTypes.Delete);
                if (tAttachments.Count >= MaxAttachmentNum)
                    throw new UStyleException(MaxAttachmentHint, BRIRITOR.Common.ExceptionType.Waring);
            }
            // Goes to AddExistAttachment with no file validation and no Before/After add events,
            // unlike the add click path.
            t_atb_Attachment.AddExistAttachment(myModel);
        } //method AddAttachment end...

        /// <summary>
        /// 提交 附件容器组件 中发生的更改。
        /// </summary>
        public void AcceptChanges()
        {
            if (null == t_atb_Attachment.Items) return;
            foreach (UAttachment mySub in t_atb_Attachment.Items)
            {
                // Items marked Delete keep that state and every other item becomes UnChanged, so a
                // following GetChanges returns an empty list.
                if (mySub.AttachType == AttachTypes.Delete) continue;
                mySub.AttachType = AttachTypes.UnChanged;
            }
        } //method AcceptChanges end...

        /// <summary>
        /// 获取当前附件容器组件具有 状态属性值 为 AttachTypes.New 的所有附件
        /// </summary>
        public List<UAttachment> GetChanges()
        {
            // Returns an empty list rather than null when the inner list is null.
            List<UAttachment> tResult = new List<UAttachment>();
            if (null == t_atb_Attachment.Items) return tResult;
            // Only New items are returned; items marked Delete are not included here.
            tResult = t_atb_Attachment.Items.FindAll(mySub => mySub.AttachType == AttachTypes.New);
            return tResult;
        } //method GetChanges end...

        /// <summary>
        /// 清空当前附件容器组件绑定的附件列表值
        /// </summary>
        public void Clear()
        {
            t_atb_Attachment.Clear();
        } //method Clear end...

        #endregion

        #region ***** 子(私有)方法 *****
      
        private void InitControlStyle()
        {
            // The default hint comes from resources, and callers can replace it after
            // construction.
            MaxAttachmentHint = ResourcesEx.H_068;
            // Plain assignment replaces any delegate already set on the inner box with these
            // forwarders, which relay to this panel's public events.
            t_atb_Attachment.BeforeDeleteAttachment = BeforeDeleteAttachmentFile;
            t_atb_Attachment.AfterDeleteAttachment = AfterDelateAttachmentFile;
            t_atb_Attachment.OnReadAttachmentBody = ReadAttachmentBody;
            t_atb_Attachment.OnOpenAttachment = OpenAttachmentFile;
            // Copies the defaults set in the constructor into the inner box.
            t_atb_Attachment.ReadOnly = ReadOnly;
            t_atb_Attachment.AllowExportAttachment = AllowExportAttachment;
            t_atb_Attachment.ReadOnlyColor = ReadOnlyColors.Unchanged;
            // Sets the initial add image from the current skin; the mouse and skin handlers below
            // swap it later.
            t_lbl_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
            // Static event subscription; Dispose removes it so the skin manager does not keep
            // calling into a disposed control.
            SkinStyleManage.AfterStyleModeChanged += SkinStyleManage_AfterStyleModeChanged;
        } //method InitControlStyle end...

        private void t_lbl_Add_MouseEnter(object sender, EventArgs e)
        {
            // The image is read from the current skin on every enter, so a skin change takes
            // effect at the next hover.
            t_lbl_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Hover);
        } //method t_lbl_Add_MouseEnter end...

        private void t_lbl_Add_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
        } //method t_lbl_Add_MouseLeave end...

        private void t_lbl_Add_Click(object sender, EventArgs e)
        {
            // Counts only items not marked Delete. With a limit of 2 and two active items, a
            // message is shown and nothing is added.
            if (MaxAttachmentNum != 0 && null != t_atb_Attachment.Items)
            {
                List<UAttachment> tAttachments = t_atb_Attachment.Items.FindAll(mySub => mySub.AttachType != AttachTypes.Delete);
                if (tAttachments.Count >= MaxAttachmentNum)
                {
                    UMessageBox.Enter(MaxAttachmentHint);
                    return;
                }
            }
            // A null result covers a cancelled dialog, a custom handler that returned null, and a
            // file that failed validation.
            UAttachment tMyModel = AddNewttachmentFile();
            if (null == tMyModel) return;
            bool tContinue = true;
            // With no handler the add always proceeds; a handler that returns false discards the
            // new model.
            if (null != BeforeAddAttachment) tContinue = BeforeAddAttachment(tMyModel);
            if (!tContinue) return;
            // The inner box's AddAttachment is used here, while the public AddAttachment uses
            // AddExistAttachment.
            t_atb_Attachment.AddAttachment(tMyModel);
            if (null != AfterAddAttachment) AfterAddAttachment(tMyModel);
        } //method t_lbl_Add_Click end...

        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            // Resets to the normal image even if the pointer is over the label, until the next
            // MouseEnter.
            t_lbl_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
        } //method SkinStyleManage_AfterStyleModeChanged end...

        /// <summary>
        /// 添加一个新的附件文件
        /// </summary>
        private UAttachment AddNewttachmentFile()
        {
            UAttachment tMyModel = null;
            // When a custom handler exists the file dialog is not shown; the handler's AttachPath
            // is still checked, and AttachType is forced to New.
            if (null != CustomAddAttachment)
            {
                tMyModel = CustomAddAttachment();
                if (null == tMyModel) return null;
                bool tValid = ValidateFileInfo(tMyModel.AttachPath); //验证一次
                if (!tValid) return null;
                tMyModel.AttachType = AttachTypes.New;
                // An AttachId supplied by the handler is kept; only an empty one is replaced.
                if (string.IsNullOrEmpty(tMyModel.AttachId))
                    tMyModel.AttachId = Guid.NewGuid().ToString("N"); //如果用户没有指定Id, 则附件自动生成一个Id
            }
            else
            {
                // RestoreDirectory puts the process current directory back after the dialog
                // closes.
                OpenFileDialog tOpenFileDialog = new OpenFileDialog();
                tOpenFileDialog.RestoreDirectory = true;
                tOpenFileDialog.Filter = AttachFilter;
                if (tOpenFileDialog.ShowDialog() != DialogResult.OK) return null;
                bool tValid = ValidateFileInfo(tOpenFileDialog.FileName);
                if (!tValid)
                    return null;
                tMyModel = new UAttachment();
                tMyModel.AttachType = AttachTypes.New;
                tMyModel.AttachPath = tOpenFileDialog.FileName;
                // SafeFileName is the file name without its directory, while AttachPath keeps the
                // full path.
                tMyModel.AttachName = tOpenFileDialog.SafeFileName;
                // Format "N" gives 32 hex digits without hyphens.
                tMyModel.AttachId = Guid.NewGuid().ToString("N"); //附件自动生成一个Id
            }
            return tMyModel;
        } //method AddNewttachmentFile end...

        private void AfterDelateAttachmentFile(UAttachment myModel)
        {
            // The inner box calls this after a deletion; with no subscriber it does nothing.
            if (null != AfterDeleteAttachment) AfterDeleteAttachment(myModel);
        } //method AfterDelateAttachmentFile end...

        private bool BeforeDeleteAttachmentFile(UAttachment myModel)
        {
            // With no subscriber, deletion is allowed.
            if (null != BeforeDeleteAttachment) return BeforeDeleteAttachment(myModel);
            return true;
        } //method BeforeDeleteAttachmentFile end...

        private byte[] ReadAttachmentBody(UAttachment myModel)
        {
            // With no subscriber, no body is returned and the inner box receives null.
            if (null != OnReadAttachmentBody) return OnReadAttachmentBody(myModel);
            return null;
        } //method ReadAttachmentBody end...

        private void OpenAttachmentFile(UAttachment myModel)
        {
            // The inner box calls this to open an item; with no subscriber, opening does nothing.
            if (null != OnOpenAttachment) OnOpenAttachment(myModel);
        } //method OpenAttachmentFile end...

        /// <summary>
        /// 验证附件参数
        /// </summary>
        public bool ValidateFileInfo(string filePath)
        {
            // FileInfo.Length throws FileNotFoundException for a missing file, and a null path
            // throws from the constructor; neither is caught here.
            System.IO.FileInfo tFileInfo = new System.IO.FileInfo(filePath);
            // The limit is computed in int arithmetic. With AttachMaxSize 500 it is 512000, so a
            // file of 512000 bytes passes and one of 512001 bytes is rejected.
            if (tFileInfo.Length > AttachMaxSize * 1024)
            {
                // The resource format string receives the limit in KB.
                UMessageBox.Enter(string.Format(ResourcesEx.H_058, AttachMaxSize));
                return false;
            }
            //验证附件是否已经打开
            bool isOccupiey = BRIRITOR.Common.IO.FileInfo.IsFileOpened(filePath);
            // When the helper reports the file as opened, the user is warned and the file is
            // rejected; the size check runs before this one.
            if (isOccupiey)
            {
                UMessageBox.Waring(ResourcesEx.H_070);
                return false;
            }
            return true;
        } //method ValidateFileInfo end...

        #endregion

        #region ***** 自动生成 *****

        #region ***** 初始化 *****
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Removes the static skin subscription added in InitControlStyle before the components
            // are disposed.
            if (disposing)
            {
                SkinStyleManage.AfterStyleModeChanged -= SkinStyleManage_AfterStyleModeChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Container that owns the label and box created in InitializeComponent; Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BRIRITOR.UStyle.AttachmentEx.UAttachmentBox t_atb_Attachment;
        private ULabel t_lbl_Add;

        /// <summary>
        /// The label sits at x 157 anchored right and the box is 154 wide anchored left and right,
        /// filling the 177 by 20 panel; the delegate properties start null until InitControlStyle
        /// wires them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_Add = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_atb_Attachment = new BRIRITOR.UStyle.AttachmentEx.UAttachmentBox(this.components);
            this.SuspendLayout();
            // 
            // t_lbl_Add
            // 
            this.t_lbl_Add.Anchor = AnchorStyles.Right;
            this.t_lbl_Add.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Add.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lbl_Add.Location = new System.Drawing.Point(157, 0);
            this.t_lbl_Add.Name = "t_lbl_Add";
            this.t_lbl_Add.Size = new System.Drawing.Size(20, 20);
            this.t_lbl_Add.TabIndex = 0;
            this.t_lbl_Add.Click += new System.EventHandler(this.t_lbl_Add_Click);
            this.t_lbl_Add.MouseEnter += new System.EventHandler(this.t_lbl_Add_MouseEnter);
            this.t_lbl_Add.MouseLeave += new System.EventHandler(this.t_lbl_Add_MouseLeave);
            // 
            // t_atb_Attachment
            // 
            this.t_atb_Attachment.AfterAddAttachment = null;
            this.t_atb_Attachment.AfterDeleteAttachment = null;
            this.t_atb_Attachment.Anchor = AnchorStyles.Right | AnchorStyles.Left;
            this.t_atb_Attachment.AutoHideButton = false;
            this.t_atb_Attachment.BackColor = System.Drawing.Color.White;
            this.t_atb_Attachment.BeforeDeleteAttachment = null;
            this.t_atb_Attachment.FormattingEnabled = true;
            this.t_atb_Attachment.Items = null;
            this.t_atb_Attachment.Location = new System.Drawing.Point(0, 0);
            this.t_atb_Attachment.MaxLength = 32767;
            this.t_atb_Attachment.Name = "t_atb_Attachment";
            this.t_atb_Attachment.OnOpenAttachment = null;
            this.t_atb_Attachment.OnReadAttachmentBody = null;
            this.t_atb_Attachment.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Unchanged;
            this.t_atb_Attachment.ReadOnlyType = BRIRITOR.UStyle.Model.ReadOnlyTypes.ButtonExc;
            this.t_atb_Attachment.Size = new System.Drawing.Size(154, 20);
            this.t_atb_Attachment.TabIndex = 1;
            this.t_atb_Attachment.TextDisplayFormat = null;
            this.t_atb_Attachment.TextSearchFormat = null;
            this.t_atb_Attachment.ValidateRecord = false;
            // 
            // UAttachmentPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.t_lbl_Add);
            this.Controls.Add(this.t_atb_Attachment);
            this.Name = "UAttachmentPanel";
            this.Size = new System.Drawing.Size(177, 20);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
