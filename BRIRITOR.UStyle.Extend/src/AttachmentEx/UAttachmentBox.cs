/*
 * A combo-box style control holds a list of attachments. Its text shows the names of attachments
 * not marked Delete, and its drop-down is a one-column table with one UAttachmentDetail row per
 * attachment. Items is the shared state. AddAttachment and AddExistAttachment append to it and,
 * once the table exists, add a row and resize the drop-down. Each row's delete request is routed
 * to DeleteAttachment, which asks BeforeDeleteAttachment, removes the attachment or marks it
 * Delete, moves later rows up, then refreshes the text and height. ReadOnly and
 * AllowExportAttachment are pushed to rows that already exist and copied onto each new row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle.AttachmentEx
{
    //附件容器
    [ToolboxBitmap(typeof(ComboBox))]
    class UAttachmentBox : UComboBoxExclude
    {
        //当前附件列容器
        private UTableLayoutPanel m_CurrentPanel = null;

        //附件临时目录
        private string m_TempFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\TempFiles";

        /// <summary>
        ///定义当前控件的内容值是否为只读
        /// </summary>
        private bool m_ReadOnly = false;

        private bool m_AllowExport = true;

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components = null;

        public UAttachmentBox()
        {
            InitializeComponent();
            // InitControlStyle runs after InitializeComponent. It gives Items an empty list and
            // puts the base box into read-only mode with ReadOnlyTypes.ButtonExc.
            InitControlStyle();
        }

        public UAttachmentBox(IContainer container)
        {
            // Registering with the container lets the owning container dispose this control along
            // with its other components.
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
        }

        /// <summary>
        /// 删除前准备事件
        /// </summary>
        public BeforeAttachmentEventHandle BeforeDeleteAttachment { get; set; }

        /// <summary>
        /// 删除后事件
        /// </summary>
        public AttachmentEventHandle AfterDeleteAttachment { get; set; }
        /// <summary>
        /// 附加后事件
        /// </summary>
        public AttachmentEventHandle AfterAddAttachment { get; set; }

        /// <summary>
        /// 打开附件之前事件
        /// </summary>
        public AttachmentEventHandle OnOpenAttachment { get; set; }

        /// <summary>
        /// 文件读取附件实体时
        /// </summary>
        public ReadAttachmentFileEventHandle OnReadAttachmentBody { get; set; }

        /// <summary>
        /// 附件具体附件列表
        /// </summary>
        private List<UAttachment> m_Items = null;

        /// <summary>
        /// 附件具体附件列表
        /// </summary>
        [Category("UStyle控件集"), Browsable(false), Localizable(true),
            Description("定义附件容器的附件列表")]
        public List<UAttachment> Items
        {
            get { return m_Items; }

            set
            {
                // The setter only swaps the reference. Text and any rows already built are not
                // refreshed here, and a null value is replaced by a new list on the next
                // AddAttachment or AddExistAttachment.
                m_Items = value;
            }

        }

        /// <summary>
        /// 定义当前控件的内容值是否为只读
        /// </summary>
        [Category("UStyle控件集"), DefaultValue(false), Localizable(true),
           Description("定义当前控件的内容值是否为只读")]
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }

            set
            {
                // Skipping an unchanged value avoids walking every row for nothing.
                if (m_ReadOnly == value)
                    return;
                // This reaches only rows already built. Rows created later take the current value
                // in CreateAttachPanel.
                m_ReadOnly = value;
                //重置控件只读性
                ReSetControlReadOnly();
            }
        }

        /// <summary>
        /// 定义附件控件是否允许导出附件操作
        /// </summary>
        [Category("UStyle控件集"), DefaultValue(true), Localizable(true),
            Description("定义附件控件是否允许导出附件操作")]
        public bool AllowExportAttachment
        {
            get
            {
                return m_AllowExport;
            }

            set
            {
                if (m_AllowExport == value)
                    return;
                // As with ReadOnly, existing rows are updated here and later rows copy the flag
                // when created.
                m_AllowExport = value;
                //重置控件是否允许导出
                ReSetControlAllowExport();
            }
        }

        /// <summary>
        /// 是否显示下拉附件列表
        /// </summary>
        protected internal override bool IsDiaplayDropMenu
        {
            get
            {
                if (Items == null)
                    return false;
                // Attachments marked Delete stay in Items but are hidden. For example, with two
                // items where one is marked Delete, the count is 1 and the drop-down is shown.
                List<UAttachment> list = Items.FindAll(mySub => mySub.AttachType != AttachTypes.Delete);
                return list.Count == 0 ? false : true;
            }
        }

        /// <summary>
        /// 创建控件（初始化时显示容器内的控件）
        /// </summary>
        protected override Control CreateBindControl()
        {
            // The table is rebuilt from Items with one row per list entry at its list position.
            // Height is 27 pixels per row, so three items give 81, and the width is fixed at 297.
            m_CurrentPanel = new UTableLayoutPanel();
            //初始化控件样式
            m_CurrentPanel.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
            m_CurrentPanel.ColumnCount = 1;
            m_CurrentPanel.RowCount = Items.Count;
            this.DropMenuHeight = m_CurrentPanel.RowCount * 27;
            m_CurrentPanel.Width = 297;
            //初始化列表
            int index = 0;
            foreach (UAttachment myModel in Items)
            {
                CreateAttachPanel(myModel, index);
                index++;
            }
            return m_CurrentPanel;
        }

        /// <summary>
        /// 初始化完成
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // m_EditHandle is zero until the inner edit window exists. When it exists, the edit
            // window itself is set read-only so typed text cannot change it.
            if (this.m_EditHandle == IntPtr.Zero)
                return;
            WindowsAPI.SetControlReadOnly(m_EditHandle, true);
        }

        /// <summary>
        /// 获取焦点后重置目标输入框选中项
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            //此处实现文本框的文字禁止选择
            this.SelectionStart = 0;
            this.SelectionLength = 0;
        }

        /// <summary>
        /// 添加单个附件
        /// </summary>
        /// <param name="myModel"></param>
        internal void AddAttachment(UAttachment myModel)
        {
            // The list is created lazily because the Items setter can leave it null.
            if (this.Items == null)
                this.Items = new List<UAttachment>();
            this.Items.Add(myModel);
            // ReSetCounter rebuilds Text from every non-deleted item, including the new one.
            ReSetCounter();
            // The row index is the non-deleted count minus one, so the new row follows the visible
            // rows. With two visible items, the count becomes 3 and the row goes at index 2. If
            // the table is not built yet, CreateBindControl creates all rows later.
            if (this.m_CurrentPanel != null)
            {
                //添加附件列表
                this.CreateAttachPanel(myModel, this.Items.FindAll(mySub => mySub.AttachType != AttachTypes.Delete).Count - 1);
                //重置附件列表容器尺寸
                ReSetContainerHeight();
            }
        }

        /// <summary>
        /// 附加存在的附件
        /// </summary>
        /// <param name="myModel"></param>
        internal void AddExistAttachment(UAttachment myModel)
        {
            if (this.Items == null)
                this.Items = new List<UAttachment>();
            this.Items.Add(myModel);
            // Unlike AddAttachment, only this attachment's formatted name is appended to the
            // current Text, using the same H_052 format, rather than rebuilding Text from the
            // whole list.
            this.Text += string.Format(ResourcesEx.H_052, myModel.AttachName);
            if (this.m_CurrentPanel != null)
            {
                //添加附件列表
                this.CreateAttachPanel(myModel, this.Items.FindAll(mySub => mySub.AttachType != AttachTypes.Delete).Count - 1);
                //重置附件列表容器尺寸
                ReSetContainerHeight();
            }
        }

        /// <summary>
        /// 清除附件
        /// </summary>
        internal void Clear()
        {
            // With a null list the method returns early, so Text and the table are left as they
            // are.
            if (this.Items == null)
                return;
            this.Items.Clear();
            if (this.m_CurrentPanel != null)
                this.m_CurrentPanel.Controls.Clear();
            // After the list is emptied, ReSetCounter sets Text to empty and ReSetContainerHeight
            // sets the height to 0.
            ReSetCounter();
            ReSetContainerHeight();
        }

        #region 私有方法

        /// <summary>
        /// 初始化控件样式（只读等等）
        /// </summary>
        private void InitControlStyle()
        {
            // Any exception thrown by the base property setters is swallowed, so construction
            // always completes.
            try
            {
                if (this.Items == null)
                    this.Items = new List<UAttachment>();
                base.AutoHideButton = false;
                base.ReadOnly = true;
                base.ReadOnlyType = ReadOnlyTypes.ButtonExc;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 方法名称:初始化计数器
        /// 功能说明:初始化计数器的数字
        /// 参数说明:无
        /// 返回值:无
        /// </summary>
        private void ReSetCounter()
        {
            // Null or empty Items clears the text. Otherwise each non-deleted name is formatted
            // with H_052 and concatenated in list order.
            if (this.Items == null || this.Items.Count == 0)
            {
                this.Text = string.Empty;
                return;
            }
            string fileNames = string.Empty;
            foreach (UAttachment mySub in this.Items)
            {
                if (mySub.AttachType == AttachTypes.Delete)
                    continue;
                fileNames += string.Format(ResourcesEx.H_052, mySub.AttachName);
            }
            this.Text = fileNames;
        }

        /// <summary>
        /// 方法名称:重置附件控件容器的高度
        /// 功能说明:根据附件的数量重置容器的高度
        /// 参数说明:无
        /// 返回值:无
        /// </summary>
        private void ReSetContainerHeight()
        {
            // Height is the visible count times 27, so four visible attachments give 108. It is
            // also applied to DropHostContainer so an open drop-down resizes at once.
            List<UAttachment> list = this.Items.FindAll(mySub => mySub.AttachType != AttachTypes.Delete);
            this.DropMenuHeight = list.Count * 27;
            this.DropHostContainer.Height = this.DropMenuHeight;
        }

        /// <summary>
        /// 方法名称:重置控件只读性
        /// 功能说明:重置控件只读性
        /// 参数说明:无
        /// 返回值:无
        /// </summary>
        private void ReSetControlReadOnly()
        {
            // No table has been built yet, so there are no rows to update.
            if (m_CurrentPanel == null)
                return;
            foreach (Control mySub in m_CurrentPanel.Controls)
            {
                UAttachmentDetail myDetail = mySub as UAttachmentDetail;
                if (myDetail == null)
                    continue;
                myDetail.ReadOnly = ReadOnly;
            }
        }

        /// <summary>
        /// 方法名称:重置附件控件是否允许导出附件操作
        /// 功能说明:重置附件控件是否允许导出附件操作
        /// 参数说明:无
        /// 返回值:无
        /// </summary>
        private void ReSetControlAllowExport()
        {
            if (m_CurrentPanel == null)
                return;
            foreach (Control mySub in m_CurrentPanel.Controls)
            {
                UAttachmentDetail myDetail = mySub as UAttachmentDetail;
                if (myDetail == null)
                    continue;
                myDetail.AllowExportAttachment = AllowExportAttachment;
            }
        }

        /// <summary>
        /// 方法名称:判断是否可以删除该附件
        /// 功能说明:删除该附件之前先调用外部事件判断
        /// 参数说明:无
        /// 返回值:无
        /// </summary>
        private bool JudgeEnableDeleteAttachment(UAttachment myModel)
        {
            // The handler's return value means "proceed", so true allows the delete despite the
            // variable name. With no handler, deletion is always allowed.
            if (this.BeforeDeleteAttachment == null)
                return true;
            bool myCancel = this.BeforeDeleteAttachment(myModel);
            return myCancel;
        }

        #endregion

        #region 生成控件
        /// <summary>
        /// 创建附件显示Panel
        /// </summary>
        /// <param name="myModel"></param>
        private void CreateAttachPanel(UAttachment myModel, int rowIndex)
        {
            // Each row gets the current handler references at creation. Handlers assigned to this
            // box later do not reach rows already built.
            UAttachmentDetail myDetail = new UAttachmentDetail();
            myDetail.Dock = DockStyle.Fill;
            //活动模型
            myDetail.CurrentAttachment = myModel;
            //定义事件
            myDetail.OnOpenAttachment = OnOpenAttachment;
            // Every row's delete request comes back to DeleteAttachment, which owns the list and
            // table bookkeeping.
            myDetail.OnDeleteAttachment = new DeleteAttachmentControlEventHandle(DeleteAttachment);
            myDetail.OnReadAttachmentBody = OnReadAttachmentBody;
            myDetail.ReadOnly = ReadOnly;
            myDetail.AllowExportAttachment = AllowExportAttachment;
            this.m_CurrentPanel.Controls.Add(myDetail, 0, rowIndex);
        }

        #region 删除时如何将后面的控件上移

        /// <summary>
        /// 删除附件列表项
        /// </summary>
        /// <param name="sender"></param>
        private void DeleteAttachment(UAttachmentDetail sender)
        {
            UAttachment myAttach = sender.CurrentAttachment;
            //判断是否允许删除
            bool myCancel = JudgeEnableDeleteAttachment(myAttach);
            if (!myCancel)
                return;
            //删除当前列表项控件记录
            int rowIndex = this.m_CurrentPanel.GetRow(sender);
            this.m_CurrentPanel.Controls.Remove(sender);
            //删除列表项数据记录
            if (myAttach.AttachType == AttachTypes.New)
            {
                myAttach.AttachType = AttachTypes.Detached;
                this.Items.Remove(myAttach);
            }
            else
            {
                //标记为删除状态
                myAttach.AttachType = AttachTypes.Delete;
            }
            //排序列表
            List<UAttachment> list = this.Items.FindAll(mySub => mySub.AttachType != AttachTypes.Delete);
            // Each later row moves up by one. Example: rows 0, 1 and 2 with row 1 deleted leave 2
            // visible items, so x runs only at 1 and moves the control at row 2 to row 1.
            for (int x = rowIndex; x < list.Count; x++)
            {
                Control myControl = this.m_CurrentPanel.GetControlFromPosition(0, x + 1);
                //排序当前记录之后的列表
                if (myControl == null)
                    continue;
                this.m_CurrentPanel.SetRow(myControl, x);
            }
            //重置列表
            this.ReSetCounter();
            //重置容器高度
            ReSetContainerHeight();
            //父窗口获取焦点
            this.Focus();
            //触发事件
            if (this.AfterDeleteAttachment != null)
                this.AfterDeleteAttachment(myAttach);
        }
        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

    }
}
