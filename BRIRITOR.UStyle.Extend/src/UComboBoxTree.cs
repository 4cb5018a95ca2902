/*
 * A text box with a drop-down tree: the user types text or picks tree nodes, and the control keeps
 * the chosen text, value and record in its own fields. The tree sits in the Tag of the drop-down
 * panel, and the read-only DataSource is taken from that tree's bound source, so BindDropTreeStyle
 * has to bind a source before any lookup can succeed. Typed text is resolved on Enter, and
 * assigned values are resolved through the SelectedText and SelectedValue setters. Both paths find
 * or check nodes and then go through SetSelectedValue. That method reads the display and value
 * members from each node's Tag, writes the value back to the first data binding, records a pick in
 * m_LastOperate and raises AfterSelectedRecord. OnEnter and OnLeave swap the box between the raw
 * selected text while editing and the formatted text while the control is not focused.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using BRIRITOR.UStyle.BaseControl;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.BaseForm;
using BRIRITOR.UStyle.GridEx;
using System.Data;
using System.Drawing;
using System.Linq;
using BRIRITOR.Common.Text;
using BRIRITOR.UStyle.Properties;
using System.ComponentModel;
using System.Reflection;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 绑定树形列表的文本框
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class UComboBoxTree : UComboBoxBase
    {
        #region 重写属性
        /// <summary>
        /// 当前节点下绑定树形列表的文本框类型
        /// </summary>
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        [Browsable(false)]
        public override ControlTypes ControlType
        {
            // Fixed kind reported to the base class. It does not change with MultiSelect or with
            // binding.
            get
            { return ControlTypes.UComboBoxTree; }
        }

        /// <summary>
        /// 是否需要绑定数据源,当DataSource为空才检查
        /// </summary>
        protected internal override bool IsNeedBindDataSource
        {
            get
            {
                // True until the tree has a bound source, so the base class sees that binding is
                // still outstanding.
                return DataSource != null ? false : true;
            }
        }

        /// <summary>
        /// 是否显示下拉列表
        /// </summary>
        protected internal override bool IsDiaplayDropMenu
        {
            //为UTreeView数据源才检查
            get
            {
                // A bound tree always allows the drop-down. Without a source it opens only when a
                // drop-down button type has been configured.
                if (DataSource != null) return true;

                if (DropMenuSetType != DropMenuSetTypes.None) return true;

                return false;
            }
        }
        #endregion

        #region 自定义事件

        /// <summary>
        /// 单选中记录后发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("单选中记录后发生")]
        public event EventHandler AfterSelectedRecord;

        /// <summary>
        /// 当格式化节点项显示值时发生
        /// </summary>
        [Localizable(true)]
        [Description("当格式化节点项显示值时发生")]
        [Category("UStyle控件集")]
        [Browsable(true)]
        public event ForamtSelectedTextEventHandler OnForamtSelectedText;

        #endregion

        #region 自定义变量
        /// <summary>
        /// Grid layout for the dialog that resolves ambiguous text. It is built lazily by
        /// ResultGridStyle.
        /// </summary>
        private DataGridViewStyleConfig m_ResultGridStyle;
        Control m_ExtendContainer;//下拉菜单的扩展容器
        ExContainerLocations m_ExContainerLocation;//下拉菜单的扩展容器相对主容器的位置
        /// <summary>
        /// In single-select mode this holds the DataRowView or the bound object taken from the
        /// picked node's Tag. The multi-select paths never set it.
        /// </summary>
        object m_SelectedRecoed;
        string m_SelectedText;
        /// <summary>
        /// In single-select mode this holds the picked node's ValueMember value. After a
        /// multi-select commit it holds a List&lt;object&gt; of the checked nodes' values.
        /// </summary>
        object m_SelectedValue;
        string m_DisplayMember;
        string m_ValueMember;
        /// <summary>
        /// Text shown while the control is not focused. OnEnter saves it and OnLeave puts it back
        /// into Text.
        /// </summary>
        string m_FormatShowText;//格式化后展示文本
        /// <summary>
        /// Set by a click on the tree and consumed by the tree's AfterSelect handler. Because of
        /// this, keyboard moves inside the tree never commit a selection on their own.
        /// </summary>
        bool m_MouseClick;
        /// <summary>
        /// 0 after construction or binding, 1 after any text change (OnTextChanged), 2 after a
        /// commit (SetSelectedValue). Checks against 2 let OnKeyEnter and OnLeave skip the lookup
        /// or clearing when the text already came from a pick.
        /// </summary>
        int m_LastOperate;//保持最后操作类型 1：键入;2:选中
        #endregion
        #region 自定义属性
        #region 绑定属性

        UTreeView BindTreeView
        {
            get
            {
                // CreateBindControl stores the tree in the host panel's Tag. The "as" cast yields
                // null if the host control's Tag holds anything else.
                return DropHostContainer.Control.Tag as UTreeView;
            }
        }

        DataGridViewStyleConfig ResultGridStyle
        {
            get
            {
                // Built once. Its columns Key and Value match the KeyValuePair items that
                // ShowMoreRecordDialog fills with node Name and node Text.
                if (m_ResultGridStyle == null)
                {
                    m_ResultGridStyle = new DataGridViewStyleConfig();
                    m_ResultGridStyle.EndColumnAutoSize = true;
                    m_ResultGridStyle.EnableSort = false;
                    m_ResultGridStyle.Add("Key", "代码值", 100);
                    m_ResultGridStyle.Add("Value", "显示文本", 150);
                }
                return m_ResultGridStyle;
            }
        }
        #endregion


        #region SelectedRecord 当前组合框选定记录对应的集合
        /// <summary>
        /// 当前组合框选定记录对应的集合
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组合框选定记录对应的集合")]
        [Localizable(true)]
        [Browsable(false)]
        public override object SelectedRecord
        {
            get
            {
                return m_SelectedRecoed;
            }
        }
        #endregion

        #region SelectedText 当前组合框选定记录对应显示文本
        /// <summary>
        /// 当前组合框选定记录对应表示的文本
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组合框选定记录在控件上显示的内容")]
        [Localizable(true)]
        [Browsable(false)]
        public string SelectedText
        {
            get
            {
                return m_SelectedText;
            }
            set
            {
                // Null or empty text clears the tree selection, all selection fields and Text. It
                // does not keep an empty selection.
                if (string.IsNullOrEmpty(value))
                {
                    ClearSelection();
                    return;
                }

                // The text is stored before any lookup. When nothing is bound it stays as free
                // text with no value.
                this.Text = value;
                m_SelectedText = value;

                if (this.DataSource == null) return;

                // In multi-select mode the text is split into labels that decide which nodes are
                // checked. In single-select mode one node is looked up.
                if (MultiSelect)
                    SearchRowOfMoreText(value);
                else
                    SearchRowOfOneText(value);
            }
        }
        #endregion
        #region SelectedValue 当前组合框选中的记录对应的绑定列ValueMember的值集合
        /// <summary>
        /// 当前组合框选中的记录对应的绑定列ValueMember的值
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组合框选中的记录对应的绑定列ValueMember的值集合")]
        [Localizable(true)]
        [Browsable(false)]
        public object SelectedValue
        {
            get
            {
                return m_SelectedValue;
            }
            set
            {
                // Null, DBNull and anything whose string form is empty all clear the selection.
                // OnLeave relies on this by assigning string.Empty.
                if (value == null || value is DBNull || string.IsNullOrEmpty(value.ToString()))
                {
                    ClearSelection();
                    return;
                }

                m_SelectedValue = value;

                if (this.DataSource == null) return;

                // The multi-select lookup only accepts a List<string> of values. Any other type
                // returns without touching the check marks. The single-select lookup compares the
                // value's string form with each node's value.
                if (MultiSelect)
                    SearchRowOfMoreValue(value);
                else
                    SearchRowOfOneValue(value.ToString());
            }
        }
        #endregion
        #region DisplayMember 数据绑定时显示的列

        /// <summary>
        /// 数据绑定时显示的列(时间日期列DataTime类型，则如：VDatetime)
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义绑定的在控件上显示的列名")]
        [Localizable(true)]
        [DefaultValue("")]
        public string DisplayMember
        {
            get
            {
                return m_DisplayMember;
            }
            set
            {
                // Stored only. It is read when a node is committed or looked up, and
                // SetSelectedValue does nothing while it is null.
                this.m_DisplayMember = value;
            }
        }
        #endregion
        #region ValueMember 数据绑定时获取的值的列

        /// <summary>
        /// 数据绑定时获取的值的列
        /// </summary>
        /// 
        [Category("UStyle控件集")]
        [Description("定义绑定的在控件上的值对应的列名")]
        [Localizable(true)]
        [DefaultValue("")]
        public string ValueMember
        {
            get
            {
                return this.m_ValueMember;
            }
            set
            {
                this.m_ValueMember = value;
            }
        }


        #endregion
        #region DataSource 绑定的数据源

        /// <summary>
        /// 绑定的数据源(只读)
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义绑定的数据源")]
        [Localizable(true)]
        public object DataSource
        {
            get
            {
                // Reaches the tree through the drop-down host on every read. It returns null until
                // a source has been bound with BindDropTreeStyle.
                if (BindTreeView.DataSource != null)
                    return BindTreeView.DataSource.BindSource;
                else
                    return null;
            }
        }

        #endregion

        #region ExContainer 下拉菜单扩展容器
        /// <summary>
        /// 下拉菜单的扩展容器
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义下拉菜单的扩展容器")]
        [Browsable(false)]
        [Localizable(true)]
        public Control ExtendContainer
        {
            get
            {
                return m_ExtendContainer;
            }
            set
            {
                // A null assignment is ignored, so once a container is set it can only be
                // replaced, never removed.
                if (value == null)//当并非空时不能清空容器，只能控制位置
                    return;

                // Only read when BindDropTreeStyle passes it to the panel's InitInterface. A
                // change made after binding takes effect on the next bind.
                m_ExtendContainer = value;
            }
        }
        #endregion

        #region ExContainerLocation 扩展容器位置
        /// <summary>
        /// 下拉菜单的扩展容器相对主容器的位置
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义下拉菜单的扩展容器相对主容器的位置")]
        [Browsable(false)]
        [Localizable(true)]
        public ExContainerLocations ExContainerLocation
        {
            get
            {
                return m_ExContainerLocation;
            }
            set
            {
                if (value == m_ExContainerLocation)
                    return;

                m_ExContainerLocation = value;
            }
        }
        #endregion

        #region AutoCheckNode 是否自动选中子节点
        /// <summary>
        /// 是否自动选中子节点
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义当前控件在多选模式下是否自动选中子节点")]
        [DefaultValue(false)]
        public bool AutoCheckNode { get; set; }
        #endregion

        #endregion


        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        IContainer components;

        /// <summary>
        /// 实例化UComboBoxTree控件
        /// </summary>
        public UComboBoxTree()
        {
            //设置容器位置
            m_ExContainerLocation = ExContainerLocations.Right;

            // Starts with no pending tree click and no recorded operation.
            m_MouseClick = false;
            m_LastOperate = 0;
            components = null;
            InitializeComponent();
        }
        /// <summary>
        /// 以容器对象实例化UComboBoxTree控件
        /// </summary>
        /// <param name="container"></param>
        public UComboBoxTree(IContainer container)
        {
            //设置容器位置
            m_ExContainerLocation = ExContainerLocations.Right;

            m_MouseClick = false;
            m_LastOperate = 0;
            components = null;
            // Windows.Forms class composition designer support 
            container.Add(this);

            InitializeComponent();
        }

        #region 重写父类方法

        /// <summary>
        /// 创建树
        /// </summary>
        /// <returns></returns>
        protected override Control CreateBindControl()
        {
            // The base class calls this to build the drop-down content. The returned panel carries
            // the tree in its Tag, and the tree's events are wired to commit selections.
            UComboBoxPanel panel = new UComboBoxPanel();

            UTreeView bindTree = new UTreeView();
            // AfterSelect and Click together commit mouse picks, and KeyDown handles Enter and the
            // arrow keys that move focus out of the tree.
            bindTree.AfterSelect += bindTree_AfterSelect;
            bindTree.Click += bindTree_Click;
            bindTree.KeyDown += bindTree_KeyDown;

            //设置窗口宽度
            if (MinimumMenuWidth == 0)
                bindTree.Width = this.Width;
            else
                bindTree.Width = MinimumMenuWidth;

            //设置树是否可多选
            if (MultiSelect)
            {
                // Multi-select shows check boxes and passes the AutoCheckNode setting to the tree.
                bindTree.CheckBoxes = true;
                bindTree.AutoCheckNode = this.AutoCheckNode;
            }


            //设置为住容器的Tag(便于显示时的重用)
            panel.Tag = bindTree;

            // The panel comes back without InitInterface. BindDropTreeStyle performs that step
            // with the width, extension container and location.
            return panel;
        }

        /// <summary>
        /// Runs when typed text is confirmed. In the validating branches e.Cancel is set to the
        /// inverse of the lookup result, so a failed lookup cancels the entry.
        /// </summary>
        protected override void OnKeyEnter(string text, CancelEventArgs e)
        {
            base.OnKeyEnter(text, e);

            // Blank text that did not come from a pick clears the fields and unselects or unchecks
            // the tree. The box text itself is left as it is.
            if (string.IsNullOrEmpty(this.Text.Trim()) && m_LastOperate != 2)
            {
                m_SelectedRecoed = null;

                m_SelectedValue = null;
                m_SelectedText = string.Empty;

                SelectNoneRecord();
            }
            else
            {
                //1:未绑定的情况
                if (this.BindTreeView.DataSource == null)
                {
                    // With no bound tree the typed text becomes the selected text and the value
                    // stays null.
                    m_SelectedValue = null;
                    
                    m_SelectedText = text;
                }
                else
                {
                    //如果在下拉菜单访问过则不需要再重新查询定位
                    if (  m_LastOperate == 2)
                        return;

                    //2:是否校验真实值
                    if (ValidateRecord == false)
                    {
                        m_SelectedValue = text;

                        m_SelectedText = text;     
                    }
                    else
                    {
                        //3:校验真实值
                        if (MultiSelect)
                        {
                            bool result = SearchRowOfMoreText(text);

                            if (e != null)
                                e.Cancel = !result;

                        }
                        else
                        {
                            // Only single-select passes the text through
                            // TextDisplayFormat.GetQueryKeyText first. Multi-select matches the
                            // raw text against node texts.
                            var myDispText = TextDisplayFormat.GetQueryKeyText(text);//获取查询的文本

                            bool result = SearchRowOfOneText(myDispText);

                            if (e != null)
                                e.Cancel = !result;
                        }
                    }
                }
            }
        }

        protected override void OnMultiSelectChanged(bool isMultiSelected)
        {
            // Ignored before the handle exists. CreateBindControl reads MultiSelect itself when it
            // builds the tree.
            if (!this.Created)
                return;

            BindTreeView.CheckBoxes = isMultiSelected;

            //控制显示下拉菜单按钮
            if (isMultiSelected)
                DropMenuSetType = DropMenuSetTypes.Button;
        }
        #endregion





        /// <summary>
        /// The Enter link commits the current selection or check marks, and passes e so
        /// multi-select closes the menu only when nothing cancelled it. Cancel is always allowed.
        /// </summary>
        protected override void BeforeClickLink(SetClickTypes linkType, CancelEventArgs e)
        {
            if (linkType == SetClickTypes.Enter)
            {
                SetSelectedValue(e);
            }
            else if (linkType == SetClickTypes.Cancel)
            {
                e.Cancel = false;
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // Read-only and multi-select controls keep their displayed text on focus.
            if (this.ReadOnly || this.MultiSelect)
                return;

            // The formatted text is saved before Text changes. Assigning Text raises OnTextChanged
            // when the text differs, and that handler overwrites m_FormatShowText with the raw
            // text. Restoring the saved value afterwards keeps the formatted form for OnLeave.
            string myFormatText = this.Text;

            this.Text = SelectedText;

            m_FormatShowText = myFormatText;

            // The caret moves to the end and then all text is selected, so typing replaces the
            // whole entry.
            this.SelectionStart = this.Text.Length;

            this.SelectAll();
        }

        protected override void OnLeave(EventArgs e)
        {
            // Mirrors OnEnter. It puts back the formatted text, which is kept current by
            // OnTextChanged or by a commit.
            base.OnLeave(e);

            if (this.ReadOnly || this.MultiSelect)
                return;

            //最终回复成格式化后文本
            this.Text = m_FormatShowText;


            //如果已离开并且文本为空则情况
            if (string.IsNullOrEmpty(this.Text) && m_LastOperate != 2)
            {
                this.SelectedValue = string.Empty;

                if (AfterSelectedRecord != null)
                    AfterSelectedRecord(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Every text change, including assignments made by this class, counts as typing.
        /// SetSelectedValue sets the pick marker only after its own Text assignments, so a commit
        /// still ends with a value of 2.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            //1: 标记为键入
            m_LastOperate = 1;

            m_FormatShowText = this.Text;
        }


        #region TreeView事件
        /// <summary>
        /// 绑定树形列表行改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void bindTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Ignores selection changes caused by keyboard navigation or code. Only a preceding
            // click commits here.
            if (!m_MouseClick)
                return;

            //多选状态不执行
            if (this.MultiSelect) return;

            // Cleared before committing, so the next AfterSelect needs a new click.
            m_MouseClick = false;

            var myTree = this.BindTreeView;

            if (myTree.SelectedNode == null) return;

            //选项赋值
            SelectedRecordValue();

            //需触发离开事件，否则赋值后Leave不会执行
            AnonymityEventHandle newCall = () =>
            {
                this.Focus();
            };
            // Invoke runs the focus call on the control's UI thread and waits for it to finish.
            this.Invoke(newCall);
        }

        void bindTree_Click(object sender, EventArgs e)
        {
            //因为点击根节点不会触发AfterSelect，故这里将进入Click，比较后离开
            m_MouseClick = true;

            // GetNodeCount(true) counts nodes at every level. With exactly one node, clicking it
            // cannot change the selection, so the commit happens here instead.
            if (this.BindTreeView.GetNodeCount(true) == 1)
            {
                SelectedRecordValue();
            }
        }

        void bindTree_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                //选中
                case Keys.Return:

                    // SuppressKeyPress stops Enter from reaching the tree as a key press after it
                    // commits.
                    e.SuppressKeyPress = true;

                    //选项赋值
                    SelectedRecordValue();

                    break;
                //向下跳
                case Keys.Down:

                    // With nothing selected, Down selects the first root.
                    if (this.BindTreeView.SelectedNode == null && this.BindTreeView.Nodes.Count > 0)
                    {
                        this.BindTreeView.SelectedNode = this.BindTreeView.Nodes[0];
                    }
                    else if (this.BindTreeView.SelectedNode != null)
                    {
                        //如果最后节点为叶节点
                        if (this.BindTreeView.SelectedNode.Index == this.BindTreeView.Nodes.Count - 1)
                        {
                            TreeNode myLast = GetLastNode(this.BindTreeView.Nodes[this.BindTreeView.Nodes.Count - 1]);

                            if (this.BindTreeView.SelectedNode == myLast)
                            {
                                this.DropSetContainer.Focus();
                            }
                        }
                    }

                    break;
                //向上跳
                case Keys.Up:

                    // Up on the first root moves focus back to the text box.
                    if (this.BindTreeView.Nodes.Count > 0 && this.BindTreeView.SelectedNode == this.BindTreeView.Nodes[0])
                    {
                        //滑动到上面的文本框
                        this.Focus();
                    }

                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 公开方法

        /// <summary>
        /// 绑定下拉树的显示格式
        /// </summary>
        /// <param name="mySource">一个ComboBoxSource对象</param>
        public void BindDropTreeStyle(UTreeViewSource mySource)
        {
            //设置扩展容器及容器相对位置
            UComboBoxPanel myPanel = DropHostContainer.Control as UComboBoxPanel;

            if (myPanel != null)
            {
                UTreeView myDropTree = myPanel.Tag as UTreeView;

                myPanel.InitInterface(myDropTree, GetTreeWidth(), ExtendContainer, ExContainerLocation);
            }

            //绑定菜单项
            BindTreeView.BindTreeView(mySource);

            //设置最后操作类型
            m_LastOperate = 0;

            DropMenu.Close();
        }

        /// <summary>
        /// The same as the non-generic overload, except the tree binds the source with the type
        /// argument T.
        /// </summary>
        public void BindDropTreeStyle<T>(UTreeViewSource mySource) where T : class
        {
            //设置扩展容器及容器相对位置
            UComboBoxPanel myPanel = DropHostContainer.Control as UComboBoxPanel;

            if (myPanel != null)
            {
                UTreeView myDropTree = myPanel.Tag as UTreeView;

                myPanel.InitInterface(myDropTree, GetTreeWidth(), ExtendContainer, ExContainerLocation);
            }

            //绑定菜单项
            BindTreeView.BindTreeView<T>(mySource);

            //设置最后操作类型
            m_LastOperate = 0;

            DropMenu.Close();
        }

        /// <summary>
        /// 清除选中的数据
        /// </summary>
        public void ClearSelection()
        {
            // Clears the tree selection, every selection field and Text. In multi-select mode the
            // check marks are left as they are.
            this.BindTreeView.SelectedNode = null;
            m_SelectedText = string.Empty;
            m_SelectedValue = null;
            m_SelectedRecoed = null;
            this.Text = string.Empty;
            //原在尝试选择后无数据，二次SelectedValue可继续处理,现为错误校验时直出后不校验
            this.IsValidatePass = true;
        }
        #endregion

        #region 内部函数

        /// <summary>
        /// 选中的记录值到控件
        /// </summary>
        private void SelectedRecordValue()
        {
            //收缩菜单
            DropMenu.Close();

            SetSelectedValue(null);
        }

        /// <summary>
        /// The single commit path. It takes text and value from the node Tags, writes back to the
        /// data binding, marks the pick and notifies listeners. e is null except when called from
        /// BeforeClickLink.
        /// </summary>
        private void SetSelectedValue(CancelEventArgs e)
        {
            //尚未绑定好的不赋值
            if (this.DisplayMember == null || this.ValueMember == null)
                return;

            if (this.MultiSelect)
            {
                // DataTable sources read DataRowView columns, and every other source type reads
                // object properties through FormatText.
                if(this.BindTreeView.DataType == BindDataTypes.DataTable)
                    SetSelectedValueOfDataTableMore(e);
                else
                    SetSelectedValueOfListTMore(e);
                
                //收缩菜单(多选的收缩在此处)
                if (e != null && e.Cancel == false)
                    DropMenu.Close(ToolStripDropDownCloseReason.ItemClicked);
            }
            else
            {
                // In single-select mode with no selected node, nothing is committed and no event
                // is raised.
                if (this.BindTreeView.SelectedNode == null)
                    return;
                
                if(this.BindTreeView.DataType == BindDataTypes.DataTable)
                    SetSelectedValueOfDataTable();
                else
                    SetSelectedValueOfListT();
            }
            //1: 设置数据绑定列值
            SetDataBindingValue(false);

            //标记为选中选项
            m_LastOperate = 2;

            //2: 触发改变事件
            if (AfterSelectedRecord != null && !DropMenu.Visible)
                AfterSelectedRecord(this, EventArgs.Empty);
        }

        /// <summary>
        /// 根据真实值查找节点
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private TreeNode FindNodeByDataTable(string value)
        {
            // Scans every node in NodeNameCollect and returns the first whose ValueMember value
            // has the given string form. For example, "12" matches an int column holding 12. Null
            // and DBNull values are skipped.
            foreach (var node in this.BindTreeView.NodeNameCollect.Values)
            {
                DataRowView myRow = node.Tag as DataRowView;

                if (myRow == null)
                    continue;

                if (myRow[this.ValueMember] == DBNull.Value || myRow[this.ValueMember] == null)
                {
                    continue;
                }

                if (myRow[this.ValueMember].ToString() == value)
                    return node;
            }

            return null;
        }

        /// <summary>
        /// 根据真实值查找节点
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private TreeNode FindNodeByListT(string value)
        {
            foreach (var node in this.BindTreeView.NodeNameCollect.Values)
            {
                // Reads the ValueMember property from the node's Tag object through FormatText.
                // Nodes whose value is null are skipped.
                var myValue = FormatText.Instance.GetAttributeValue<object>(node.Tag, this.ValueMember);

                if (myValue == null)
                    continue;

                if (myValue.ToString() == value)
                    return node;
            }

            return null;
        }

        /// <summary>
        /// 获取子节点的最后项
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        private TreeNode GetLastNode(TreeNode parentNode)
        {
            // Recurses through the last child at each level. A node with no children is its own
            // last node.
            if (parentNode.Nodes.Count == 0)
                return parentNode;

            return GetLastNode(parentNode.Nodes[parentNode.Nodes.Count - 1]);
        }

        /// <summary>
        /// 按文本查找节点
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private TreeNode FindNodeByText(string text)
        {
            // Resolves display text to a single node. One match is used directly. Among several,
            // an exact Text match wins, and otherwise the user chooses one in a dialog. A
            // cancelled dialog or a negative index gives null.
            TreeNode myNode = null;

            TreeNode[] myNodesByDisp = this.BindTreeView.FindNodeByDisplayValue(text);

            //只有一个则直接选中
            if (myNodesByDisp.Length == 1)
            {
                myNode = myNodesByDisp[0];
            }
            else if (myNodesByDisp.Length > 1)
            {
                //先查找显示文本相同的数据行
                myNode = FindSame(myNodesByDisp, text);

                if (myNode == null)
                {
                    DialogResult myResult = ShowMoreRecordDialog(myNodesByDisp);

                    if (myResult == DialogResult.OK)
                    {
                        // The dialog rows were added in the same order as myNodesByDisp, so the
                        // selected index maps straight back to the node.
                        int mySelectedIndex = UMultiSelectForm.Instance.SelectedIndex;
                        if (mySelectedIndex >= 0)
                        {
                            myNode = myNodesByDisp[mySelectedIndex];
                        }
                    }
                }
            }

            return myNode;
        }

        /// <summary>
        /// 查找相同的值
        /// </summary>
        /// <param name="myNodesByDisp"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private TreeNode FindSame(TreeNode[] myNodesByDisp, string text)
        {
            // Returns the first node, in array order, whose Text equals the given text exactly,
            // including case.
            for (int j = 0; j < myNodesByDisp.Length; j++)
            {
                if (myNodesByDisp[j].Text == text)
                {
                    return myNodesByDisp[j];
                }
            }
            return null;
        }

        /// <summary>
        /// 显示选择多个记录的窗体
        /// </summary>
        /// <param name="myNodesByDisp"></param>
        /// <returns></returns>
        private DialogResult ShowMoreRecordDialog(TreeNode[] myNodesByDisp)
        {
            List<KeyValuePair<string, string>> myList = new List<KeyValuePair<string, string>>();

            for (int i = 0; i < myNodesByDisp.Length; i++)
            {
                // Each row pairs the node Name (its key) with the node Text for the user to choose
                // from.
                KeyValuePair<string, string> tmpItem = new KeyValuePair<string, string>(myNodesByDisp[i].Name, myNodesByDisp[i].Text);
                myList.Add(tmpItem);
            }

            // The shared dialog instance is given the shared layout and the new rows before being
            // shown modally.
            ResultGridStyle.BindSource = myList;

            //重置表格列格
            UMultiSelectForm.Instance.GridStyle = ResultGridStyle;

            //获取选中的项

            DialogResult myResult = UMultiSelectForm.Instance.ShowDialog();

            return myResult;
        }
        /// <summary>
        /// 获取树菜单的宽度
        /// </summary>
        /// <returns></returns>
        private int GetTreeWidth()
        {
            // The base is the control width, or MinimumMenuWidth when that is non-zero. With a
            // drop-down button type set it is raised to at least 160. For example, a width of 120
            // with no minimum gives 160 with a button type and 120 without.
            int myWidth = 0;

            if (MinimumMenuWidth == 0)
                myWidth = this.Width;
            else
                myWidth = MinimumMenuWidth;

            if (DropMenuSetType != DropMenuSetTypes.None)
            {
                if (myWidth < 160)
                    myWidth = 160;
            }

            return myWidth;
        }

        void SetSelectedValueOfDataTable()
        {
            // A Tag that is not a DataRowView leaves every field unchanged.
            var myRow = this.BindTreeView.SelectedNode.Tag as DataRowView;

            //未绑定数据表行退出
            if (myRow == null)
                return;

            // A successful pick clears any failed-validation state left by an earlier text lookup.
            IsValidatePass = true;

            // The "as string" cast yields null when the DisplayMember column is not a string.
            m_SelectedText = myRow[this.DisplayMember] as string;

            //赋值选中行
            m_SelectedRecoed = myRow;

            // Without a format string the raw display text is shown. Otherwise the row is
            // formatted with TextDisplayFormat.FormatString.
            if (string.IsNullOrEmpty(TextDisplayFormat.FormatString))
                m_FormatShowText = m_SelectedText;
            else
                m_FormatShowText = FormatText.Instance.GetFormatText(myRow, TextDisplayFormat.FormatString);

            // This assignment goes through OnTextChanged, which stores the same text as the
            // formatted text.
            this.Text = m_FormatShowText;

            m_SelectedValue = myRow[this.ValueMember];
        }

        void SetSelectedValueOfDataTableMore(CancelEventArgs e)
        {
            StringBuilder myDisplay = new StringBuilder();

            //保存值数组
            List<object> myValueList = new List<object>();
            //保存行数组
            List<object> myRowDataList = new List<object>();

            //遍历所有节点，获取标记节点
            foreach (var myNode in this.BindTreeView.NodeNameCollect.Values)
            {
                // Collects checked nodes in NodeNameCollect order, and that order sets the order
                // of the values and display texts.
                if (!myNode.Checked)
                    continue;

                var myRow = myNode.Tag as DataRowView;

                //中断退出
                if (myRow == null)
                    return;

                #region 组合值

                //显示值赋值
                object myValue = myRow[this.ValueMember];

                myValueList.Add(myValue);

                // Convert.ToString turns DBNull into an empty string. Such rows add their value
                // but nothing to the display text.
                string myRowText = Convert.ToString(myRow[this.DisplayMember]);

                //格式化示值
                if (OnForamtSelectedText != null)
                {
                    // The handler gets the row text and value and returns the text to display. An
                    // empty return leaves the row out of the display but keeps its value.
                    myRowText = OnForamtSelectedText(myRowText, myValue);
                }

                if (!string.IsNullOrEmpty(myRowText))
                {
                    myDisplay.Append(myRowText);
                    myDisplay.Append(MultiSplitChar);
                }

                #endregion
                //数据行赋值
                myRowDataList.Add(myRow);
            }


            // Trim removes the trailing separator. For example, with ',' the builder holds "A,B,"
            // and Text becomes "A,B".
            this.Text = myDisplay.ToString().Trim(MultiSplitChar);

            m_SelectedValue = myValueList;
            m_SelectedText = this.Text;
            // The caret is placed after the joined text.
            this.SelectionStart = this.Text.Length;
        }
        void SetSelectedValueOfListT()
        {
            // The node's Tag is the bound object itself. A null Tag leaves every field unchanged.
            object myRow = this.BindTreeView.SelectedNode.Tag;

            //中断退出
            if (myRow == null)
                return;

            IsValidatePass = true;

            // The display property is read through FormatText. A value that is not a string
            // becomes null through the "as" cast.
            m_SelectedText = FormatText.Instance.GetAttributeValue<object>(myRow, this.DisplayMember) as string;
            //赋值选中行
            m_SelectedRecoed = myRow;

            if (string.IsNullOrEmpty(TextDisplayFormat.FormatString))
                m_FormatShowText = m_SelectedText;
            else
                m_FormatShowText = FormatText.Instance.GetFormatText<object>(myRow, TextDisplayFormat.FormatString);

            this.Text = m_FormatShowText;

            // The value keeps the property's own type, such as an int, without converting it to a
            // string.
            m_SelectedValue = FormatText.Instance.GetAttributeValue<object>(myRow, this.ValueMember);
        }

        void SetSelectedValueOfListTMore(CancelEventArgs e)
        {
            StringBuilder myDisplay = new StringBuilder();

            //保存值数组
            List<object> myValueList = new List<object>();
            //保存行数组
            List<object> myRowDataList = new List<object>();

            //遍历所有节点，获取标记节点
            foreach (var myNode in this.BindTreeView.NodeNameCollect.Values)
            {
                // Same flow as the DataTable multi-select commit, but the members are read through
                // FormatText. A checked node with a null Tag stops the commit.
                if (!myNode.Checked)
                    continue;

                //选中行
                object myRow = myNode.Tag;

                //中断退出
                if (myRow == null)
                    return;

                #region 组合值

                //显示值赋值
                object myValue = FormatText.Instance.GetAttributeValue<object>(myRow, this.ValueMember);

                myValueList.Add(myValue);

                object myRowObject = FormatText.Instance.GetAttributeValue<object>(myRow, this.DisplayMember);

                // A null display property leaves the row out of the text, and its value has
                // already been added to the list.
                if (myRowObject != null)
                {
                    string myRowText = myRowObject.ToString();

                    //格式化示值
                    if (OnForamtSelectedText != null)
                    {
                        myRowText = OnForamtSelectedText(myRowText, myValue);
                    }

                    if (!string.IsNullOrEmpty(myRowText))
                    {
                        myDisplay.Append(myRowText);
                        myDisplay.Append(MultiSplitChar);
                    }
                }


                #endregion
                //数据行赋值
                myRowDataList.Add(myRow);

            }

            this.Text = myDisplay.ToString().Trim(MultiSplitChar);

            m_SelectedValue = myValueList;
            m_SelectedText = this.Text;
            this.SelectionStart = this.Text.Length;
        }

        /// <summary>
        /// 单个选中的实现
        /// </summary>
        /// <param name="text"></param>
        private bool SearchRowOfOneText(string text)
        {
            //查找键 
            TreeNode[] myNodes = this.BindTreeView.Nodes.Find(text, true);

            TreeNode myNode = null;

            //文本序列里找不到则查找显示序列
            if (myNodes.Length == 0)
                myNode = FindNodeByText(text);
            else if (myNodes.Length >= 1)
                myNode = myNodes[0];

            if (myNode != null)
            {
                //自动滚动选项
                this.BindTreeView.SelectedNode = myNode;

                // Commits the node, closes the menu and raises AfterSelectedRecord.
                SelectedRecordValue();

                return true;
            }
            else
            {
                // Non-empty text with no match marks validation as failed and shows a hint. The
                // previous selection fields stay as they were. Empty text clears the value,
                // selected text and Text.
                if (!string.IsNullOrEmpty(text))
                {
                    IsValidatePass = false;

                    //不报错信息
                    EmptyHitInstance.ShowHit(ResourcesEx.H_051);
                }
                else
                {
                    m_SelectedValue = string.Empty;
                    m_SelectedText = string.Empty;

                    Text = string.Empty;
                }

                return false;
            }
        }

        /// <summary>
        /// 多项选择查找
        /// </summary>
        private bool SearchRowOfMoreText(string text)
        {
            // Each node is checked exactly when its Text equals one of the split parts. The parts
            // are not trimmed, so "A, B" split on ',' yields " B", which matches only a node whose
            // text is " B".
            var labels = text.Split(MultiSplitChar).ToList();

            if (labels == null || labels.Count == 0)
                return false;

            // The check marks are set here, then SelectedValue and the display text are recomputed.
            foreach (var node in this.BindTreeView.NodeNameCollect.Values)
            {
                if (labels.Contains(node.Text))
                    node.Checked = true;
                else
                    node.Checked = false;
            }

            // Recomputes Text and SelectedValue from the new check marks. A null e means the menu
            // is not closed here.
            SetSelectedValue(null);

            return true;
        }

        /// <summary>
        /// 查找值
        /// </summary>
        private bool SearchRowOfOneValue(string value)
        {
            TreeNode myNode = null;
            // Picks the finder that matches the bound data type. Any other type leaves myNode
            // null, which clears the selection.
            switch (this.BindTreeView.DataType)
            {
                case BindDataTypes.DataTable:
                    myNode = FindNodeByDataTable(value);
                    break;
                case BindDataTypes.ListT:
                case BindDataTypes.BindingListT:
                    myNode = FindNodeByListT(value);
                    break;
            }

            if (myNode != null)
            {
                this.BindTreeView.SelectedNode = myNode;

                SelectedRecordValue();

                return true;
            }
            else
            {
                // A value that is not found clears everything, unlike a failed text lookup, which
                // keeps the old selection and flags validation.
                ClearSelection();

                return false;
            }

        }

        /// <summary>
        /// 多选查找值
        /// </summary>
        /// <param name="value"></param>
        private bool SearchRowOfMoreValue(object value)
        {
            // The values must be a List<string>. A null, other type or empty list returns false
            // without changing any check marks.
            var labels = value as List<string>;

            if (labels == null || labels.Count == 0)
                return false;

            foreach (var node in this.BindTreeView.NodeNameCollect.Values)
            {
                if (this.BindTreeView.DataType == BindDataTypes.DataTable)
                {
                    DataRowView myRow = node.Tag as DataRowView;

                    if (myRow == null)
                        continue;

                    // Nodes whose value is null or DBNull keep their current check state.
                    if (myRow[this.ValueMember] == DBNull.Value || myRow[this.ValueMember] == null)
                    {
                        continue;
                    }

                    if (labels.Contains(myRow[this.ValueMember].ToString()))
                        node.Checked = true;
                    else
                        node.Checked = false;
                }
                else
                {
                    var myValue = FormatText.Instance.GetAttributeValue<object>(node.Tag, this.ValueMember);
                    if (myValue == null)
                        continue;

                    // Values are compared by string form, so an int value 5 matches the string
                    // "5".
                    if (labels.Contains(myValue.ToString()))
                        node.Checked = true;
                    else
                        node.Checked = false;
                }
            }

            //重新赋值SelectValue
            SetSelectedValue(null);

            return true;
        }
        /// <summary>
        /// 取消树中选中项
        /// </summary>
        private void SelectNoneRecord()
        {
            // Multi-select unchecks every node through the tree. Single-select only drops the
            // selected node.
            if (MultiSelect)
                BindTreeView.SetCheckStatus(NodeCheckTypes.SelectNone);
            else
            {
                //D: 如果树形列表中有选中项取消选择

                //取消选择
                BindTreeView.SelectedNode = null;

            }
        }

        /// <summary>
        /// 获取数据绑定字段的值
        /// </summary>
        private void SetDataBindingValue(bool forciblyEmpty)
        {
            // Only the first data binding is written. A DataView source goes to the row path, a
            // BindingSource goes to the object path, and any other source is left unchanged.
            if (this.DataBindings == null || this.DataBindings.Count == 0)
                return;

            //1:DataTable绑定的情况
            DataView myBindDataView = this.DataBindings[0].DataSource as DataView;

            if (myBindDataView != null)
            {
                SetDataTableBindValue(myBindDataView, forciblyEmpty);
            }
            else
            {
                //2:对象类型绑定值情况
                BindingSource myBindSource = this.DataBindings[0].DataSource as BindingSource;
                if (myBindSource != null)
                {
                    SetObjectBindValue(myBindSource, forciblyEmpty);
                }
            }
        }

        /// <summary>
        /// DataTable类型绑定值
        /// </summary>
        private void SetDataTableBindValue(DataView mySource, bool forciblyEmpty)
        {
            // An empty view, a binding without a field name or a tree with no selected node writes
            // nothing. The last case includes multi-select, where no node may be selected.
            if (mySource == null || mySource.Count == 0)
                return;

            string myFieldName = this.DataBindings[0].BindingMemberInfo.BindingField;

            //选中的值
            if (string.IsNullOrEmpty(myFieldName))
                return;

            //未选中退出
            if (BindTreeView.SelectedNode == null)
                return;


            //获取保留选中项值
            object myFieldNewValue = null;

            // forciblyEmpty true skips reading the node, so null is written. False copies the
            // selected row's ValueMember.
            if (!forciblyEmpty)
            {
                DataRowView mySelectedRow = this.BindTreeView.SelectedNode.Tag as DataRowView;
                if (mySelectedRow == null)
                    return;

                myFieldNewValue = mySelectedRow[this.ValueMember];
            }


            //给数据源填值
            DataRowView myNewRow = this.DataBindings[0].BindingManagerBase.Current as DataRowView;
            if (myNewRow == null)
                return;

            //不等则保留值
            if (!myNewRow[myFieldName].Equals(myFieldNewValue))
            {
                myNewRow[myFieldName] = myFieldNewValue;
                myNewRow.EndEdit();
            }
        }

        /// <summary>
        /// 对象类型绑定值
        /// </summary>
        private void SetObjectBindValue(BindingSource mySource, bool forciblyEmpty)
        {
            // Needs a current object at a valid position. Otherwise nothing is written.
            if (mySource == null || mySource.Count == 0 || mySource.Position < 0 || mySource.Current == null)
                return;

            Type objType = mySource.Current.GetType();

            string myFieldName = this.DataBindings[0].BindingMemberInfo.BindingField;

            //选中的值
            if (string.IsNullOrEmpty(myFieldName))
                return;

            //未选中退出
            if (this.BindTreeView.SelectedNode == null)
                return;

            //获取保留选中项值
            object myFieldNewValue = null;

            if (!forciblyEmpty)
            {
                // The value is read from a DataRowView, or from the node's object for list binding.
                object mySelectedTag = this.BindTreeView.SelectedNode.Tag;
                // The selected node's Tag may be a DataRowView or a plain object, so the value is
                // read in whichever way fits. A null Tag writes nothing.
                DataRowView mySelectedRow = mySelectedTag as DataRowView;
                if (mySelectedRow != null)
                    myFieldNewValue = mySelectedRow[this.ValueMember];
                else if (mySelectedTag != null)
                    myFieldNewValue = FormatText.Instance.GetAttributeValue<object>(mySelectedTag, this.ValueMember);
                else
                    return;
            }

            // Looks up the public property named by the binding field on the current object. A
            // missing property writes nothing.
            PropertyInfo memberObjInfo = objType.GetProperty(myFieldName);

            if (memberObjInfo == null)
                return;

            //扩展设置指定对象的属性为值
            memberObjInfo.SetValue(mySource.Current, myFieldNewValue, null);

            // Commits the pending edit on the BindingSource after the property is set.
            mySource.EndEdit();
        }
        #endregion

        #region Dispose方法
        protected override void Dispose(bool disposing)
        {
            // Releases the components container before the base control is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Designer generated code


        /// <summary>
        /// Only creates the components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
