/*
 * Hosts a query builder in which each row of a three-column table pairs a title label, a
 * UQueryBindPanel that takes the user's input and a delete button, with an add button in the row
 * after the last. Callers first register candidate items through the AddQueryCondition methods,
 * which fill QueryCollection, and then call InitQueryControl, which builds rows for the cache
 * entries it is given and fills a drop-down menu with the items not yet shown. Rows are added from
 * that menu and removed with their delete buttons. Both paths keep the cache list, the panel list,
 * the table rows and the menu in step, and then raise the matching event. GetSimpleQuerySql asks
 * every panel for its script and joins the non-empty ones with AND in simple mode, or end to end
 * in advanced mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle
{
    #region 控件声明
    /// <summary>
    /// UStyle定义的简单查询选择框控件，该控件提供了各种常用的数据类型查询功能项
    /// </summary>
    [ToolboxBitmap(typeof(PrintPreviewDialog))]
    public class USimpleQuery : UUserControl, IUStyle
    #endregion
    {
        #region 变量声明

        //查询区域标题区域宽度
        private int m_TitleWidth = 100;

        //查询区域输入区域宽度
        private int m_ValueWidth = 350;

        //查询项配置对象集合
        ToolStripDropDown m_DropMenu;

        //添加查询项控件
        ULabel m_AddQueryButton;

        //当前控件的查询模式
        UQueryModes m_QueryMode = UQueryModes.Simple;

        //查询区域的字段属性绑定集合
        List<UQueryBindItem> m_QueryCollection;

        //查询区域的可视化界面集合
        List<UQueryBindPanel> m_PanelCollection = new List<UQueryBindPanel>();

        //查询区域的解析缓存集合
        List<UQueryCache> m_CacheCollection;

        #endregion

        #region 组件自动生成代码区域
        /// <summary>
        /// Container that Dispose releases; InitializeComponent passes it to the table panel.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The grid that holds every row: column 0 takes titles, column 1 takes query panels, and
        /// column 2 takes delete buttons plus the add button below the last row.
        /// </summary>
        private UTableLayoutPanel t_MainContainer;
        #endregion

        #region 事件声明
        /// <summary>
        /// 在添加一条查询项后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("在添加一条查询项后发生")]
        public event QueryItemChangeEventHandle AfterAddQueryItem;

        /// <summary>
        /// 在删除一条查询项后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Description("在删除一条查询项后发生")]
        [Localizable(true)]
        public event QueryItemChangeEventHandle AfterRemoveQueryItem;
        #endregion

        #region 属性声明

        /// <summary>
        /// 菜单罗列在简单查询区域添加的查询项
        /// </summary>
        ToolStripDropDown DropMenu
        {
            // The menu is created on first use. The RefreshDropMenu call re-enters this getter,
            // which by then returns the new menu, so the menu is filled straight away. Filling it
            // reads the cache list, so InitQueryControl has to have run first.
            get
            {
                if (m_DropMenu == null)
                {
                    m_DropMenu = new ToolStripDropDown();
                    RefreshDropMenu();
                }
                return m_DropMenu;
            }
        }

        /// <summary>
        /// 添加查询项控件
        /// </summary>
        ULabel AddQueryButton
        {
            // The button is built once and reused. InitInterface puts it in column 2 below the
            // last row, and adding or removing a row only moves it with SetRow.
            get
            {
                //延迟加载，在未打开简单控件时不实例化对象
                if (m_AddQueryButton == null)
                {
                    m_AddQueryButton = new ULabel();
                    m_AddQueryButton.Padding = new Padding(0, 3, 0, 0);
                    m_AddQueryButton.Size = new Size(20, 20);
                    m_AddQueryButton.AutoSize = false;

                    //读取图标资源
                    m_AddQueryButton.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_065);
                    m_AddQueryButton.ImageAlign = ContentAlignment.TopLeft;

                    // The mouse handlers swap its image for the hover and pressed states, and
                    // Click opens the drop-down menu.
                    m_AddQueryButton.MouseEnter += this.AddButton_MouseEnter;
                    m_AddQueryButton.MouseLeave += this.AddButton_MouseLeave;
                    m_AddQueryButton.MouseDown += this.AddButton_MouseDown;
                    m_AddQueryButton.MouseUp += this.AddButton_MouseUp;
                    m_AddQueryButton.Click += this.AddButton_Click;
                }

                return m_AddQueryButton;
            }
        }

        #region IUStyle 成员
        /// <summary>
        /// 控件类型 - 简单查询
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        public ControlTypes ControlType
        {
            // Fixed value that identifies this control through IUStyle.
            get { return ControlTypes.USimpleQuery; }
        }
        #endregion

        /// <summary>
        /// 简单查询区域各查询项标题区域的显示宽度
        /// </summary>
        [Category("UStyle控件集")]
        [DefaultValue(100)]
        [Localizable(true)]
        [Description("定义简单查询控件各查询项标题区域的显示宽度")]
        public int TitleWidth
        {
            // Only read when InitInterface builds the column styles, so a change made after
            // InitQueryControl does not reach the table already laid out.
            get { return m_TitleWidth; }
            set { m_TitleWidth = value; }
        }

        /// <summary>
        /// 简单查询区域各查询项输入区域的显示宽度
        /// </summary>
        [Category("UStyle控件集")]
        [DefaultValue(350)]
        [Localizable(true)]
        [Description("定义简单查询控件各查询项输入区域的显示宽度")]
        public int ValueWidth
        {
            // Like TitleWidth, only read by InitInterface for the width of column 1.
            get { return m_ValueWidth; }
            set { m_ValueWidth = value; }
        }

        /// <summary>
        /// 简单查询控件中的实体查询项集合
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Localizable(true)]
        [Description("定义简单查询控件的查询绑定对象集合")]
        public List<UQueryBindItem> QueryCollection
        {
            // Holds the candidate items, which are matched to cache entries and panels by
            // ValueMember. AddQueryCondition creates the list on demand. InitQueryControl and
            // GetSimpleQuerySql throw while it is null.
            get { return m_QueryCollection; }
            set { m_QueryCollection = value; }
        }

        /// <summary>
        /// 简单查询控件中的脚本集合
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Localizable(true)]
        [Description("定义查询脚本维护类集合")]
        public List<UQueryScript> ScriptCollection
        {
            // Replaced with a new list on each GetSimpleQuerySql call, then filled with the
            // non-empty scripts that CombinationScript joins.
            get;
            set;
        }

        /// <summary>
        /// 用户定义主实体表的别名
        /// </summary>
        public string MainAlias
        {
            // Copied into an item's TableAlisa when its row is created and that alias is empty.
            // The item keeps the value afterwards, so a later change here does not reach items
            // already shown.
            get;
            set;
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 初始化一个简单查询类的实例
        /// </summary>
        public USimpleQuery()
        {
            // Builds the designer layout, then calls the license check before the control is used.
            InitializeComponent();
            BControlSecurity.ValidateLicense();
        }

        #endregion

        #region 公开方法声明

        /// <summary>
        /// 通过查询模式及缓存配置集合呈现简单查询控件
        /// </summary>
        /// <param name="myMode">查询模式对象，用于配置当前查询区域的呈现及解析模式</param>
        /// <param name="myCache">配置控件已选择查询项集合，集合中相应的查询项会显示在查询区域（如果设置为Null,则起始状态查询区域为空）</param>
        public void InitQueryControl(UQueryModes myMode, List<UQueryCache> myCache)
        {
            // Items must be registered before rendering, because building both the rows and the
            // menu looks items up in this list.
            if (QueryCollection == null)
                throw new UStyleException(ResourcesEx.H_022, ExceptionType.Error);

            m_QueryMode = myMode;
            // The list passed in is kept by reference, so rows added or removed later also change
            // the caller's list.
            m_CacheCollection = myCache;

            // A null cache starts with no rows, leaving only the add button in row 0.
            if (m_CacheCollection == null)
                m_CacheCollection = new List<UQueryCache>();

            //初始化界面构架
            InitInterface();
            // Runs once the cache list is set, so the menu lists only the items that have no cache
            // entry.
            RefreshDropMenu();
        }

        /// <summary>
        /// 清空所有查询项
        /// </summary>
        public void ClearQueryControl()
        {
            // Removes every table control, the add button included, and forgets the panels. The
            // cache list, the registered items and the menu are left unchanged.
            t_MainContainer.Controls.Clear();
            m_PanelCollection.Clear();
        }

        /// <summary>
        /// 通过当前查询对象进行查询条件编辑
        /// </summary>
        /// <param name="myType">配置备注数据的数据库类型，用于指定数据库对应的字符格式</param>
        /// <returns>解析后的查询语句</returns>
        public string GetSimpleQuerySql(DatabaseTypes myType = DatabaseTypes.SqlServer)
        {
            if (QueryCollection == null)
                throw new UStyleException(ResourcesEx.H_023, ExceptionType.Error);

            // Starts empty on each call, so scripts from an earlier build are never reused.
            ScriptCollection = new List<UQueryScript>();

            //遍历查询区域各项，按配置对象输出查询脚本
            foreach (UQueryBindPanel sub in m_PanelCollection)
            {
                // Each panel builds its script from its own input for the given database type. A
                // null result stops the whole build: a message is shown and null is returned, and
                // ScriptCollection keeps only the scripts gathered so far.
                UQueryScript myScript = sub.CreateQueryScript(myType);

                if (myScript == null)
                {
                    UMessageBox.Enter(ResourcesEx.H_071);
                    return null;
                }

                //如果不存在查询脚本则不处理
                if (string.IsNullOrEmpty(myScript.QuerySql))
                    continue;

                // Only scripts with text are kept, so a row left blank adds no condition and no
                // stray AND.
                ScriptCollection.Add(myScript);
            }

            //按查询模式的条件组合查询脚本
            string sql = CombinationScript();

            return sql;
        }

        /// <summary>
        /// 移除查询区域中含有指定关联属性名称的对象
        /// </summary>
        /// <param name="itemName">对象的关联属性名称</param>
        public void RemoveQueryItem(string itemName)
        {
            // Find returns the first panel with that ValueMember. An unknown name does nothing.
            UQueryBindPanel myPanel = m_PanelCollection.Find(mySub => mySub.BindItem.ValueMember == itemName);

            if (myPanel == null)
                return;

            RemoveQueryItem(myPanel);
        }

        /// <summary>
        /// 重置当前简单查询区域的文本
        /// </summary>
        public void ResetQueryText()
        {
            // Walks the registered items rather than the rows, so it also clears the bound
            // controls of items not currently shown. Items with no BindControl are skipped; text
            // and date items added by the helpers below have none. Control types with no case
            // below are left alone.
            foreach (UQueryBindItem myItem in QueryCollection)
            {
                if (myItem.BindControl == null)
                    continue;

                // Each case casts BindControl to the control type that matches QueryControlType
                // and puts it into its empty state.
                switch (myItem.QueryControlType)
                {
                    case UQueryControlTypes.TextBox:
                    case UQueryControlTypes.TextBoxOfNest:
                        //清空文本框的值
                        myItem.BindControl.Text = string.Empty;
                        break;
                    case UQueryControlTypes.DateTimePicker:
                        //清空日期选择框的值
                        UDateTimePicker myPicker = myItem.BindControl as UDateTimePicker;
                        myPicker.SetEmptyValue();
                        break;
                    case UQueryControlTypes.ComboBox:
                        //重置下拉框
                        UComboBox myCombo = myItem.BindControl as UComboBox;
                        // SelectedIndex -1 leaves the combo box with nothing selected.
                        myCombo.SelectedIndex = -1;
                        break;
                    case UQueryControlTypes.ComboBoxGrid:
                        //重置下拉框
                        UComboBoxGrid myComboSheet = myItem.BindControl as UComboBoxGrid;
                        myComboSheet.SelectedIndex = -1;
                        break;
                }
            }
        }

        /// <summary>
        /// 添加一个文本输入框的查询实体
        /// </summary>
        /// <param name="displayMember">显示语义 - 显示供用户识别使用的属性标题</param>
        /// <param name="valueMember">查询语义 - 返回约定的查询语句</param>
        public void AddQueryConditionOfText(string displayMember, string valueMember)
        {
            // Passes no bound control, so ResetQueryText never touches this item.
            AddQueryCondition(displayMember, valueMember, UQueryValueTypes.String,
                UQueryControlTypes.TextBox);

        }

        /// <summary>
        /// 添加一个日期选择的查询实体
        /// </summary>
        /// <param name="displayMember">显示语义 - 显示供用户识别使用的属性标题</param>
        /// <param name="valueMember">查询语义 - 返回约定的查询语句</param>
        public void AddQueryConditionOfDate(string displayMember, string valueMember)
        {
            // Like the text helper, this passes no bound control.
            AddQueryCondition(displayMember, valueMember, UQueryValueTypes.DateTime,
                UQueryControlTypes.DateTimePicker);
        }

        /// <summary>
        /// 添加一个下拉选择的查询实体
        /// </summary>
        /// <param name="displayMember">显示语义 - 显示供用户识别使用的属性标题</param>
        /// <param name="valueMember">查询语义 - 返回约定的查询语句</param>
        /// <param name="queryValueType">查询语义对应的数据类型</param>
        /// <param name="bindControl">绑定绑定显示控件</param>
        /// <param name="dataMember">数据值 - 实际需要的值</param>
        public void AddQueryConditionOfComboBox(string displayMember, string valueMember,
            UQueryValueTypes queryValueType, Control bindControl, DataMembers dataMember = DataMembers.SelectedText)
        {
            // The null passes no nest parameters. dataMember picks which value of the bound
            // control is used.
            AddQueryCondition(displayMember, valueMember, queryValueType,
                UQueryControlTypes.ComboBox, bindControl, null, dataMember);
        }

        /// <summary>
        /// 添加一个下拉选择树型的查询实体
        /// </summary>
        /// <param name="displayMember">显示语义 - 显示供用户识别使用的属性标题</param>
        /// <param name="valueMember">查询语义 - 返回约定的查询语句</param>
        /// <param name="queryValueType">查询语义对应的数据类型</param>
        /// <param name="bindControl">绑定绑定显示控件</param>
        /// <param name="dataMember">数据值 - 实际需要的值</param>
        public void AddQueryConditionOfComboBoxGrid(string displayMember, string valueMember,
            UQueryValueTypes queryValueType, Control bindControl, DataMembers dataMember = DataMembers.SelectedText)
        {
            // Same as the combo box helper, but with the grid control type.
            AddQueryCondition(displayMember, valueMember, queryValueType,
                UQueryControlTypes.ComboBoxGrid, bindControl, null, dataMember);
        }

        /// <summary>
        /// 添加一条查询实体项
        /// </summary>
        /// <param name="displayMember">显示语义 - 显示供用户识别使用的属性标题</param>
        /// <param name="valueMember">查询语义 - 返回约定的查询语句</param>
        /// <param name="queryValueType">查询语义对应的数据类型</param>
        /// <param name="queryControlType">查询控件类型，用于绑定查询值</param>
        /// <param name="bindControl">绑定显示控件</param>
        /// <param name="nestQueryParam">回调类型定义的参数集合（保留）</param>
        /// <param name="dataMember">数据值 - 实际需要的值（该属性只在绑定显示控件时有效）</param>
        public void AddQueryCondition(string displayMember, string valueMember, UQueryValueTypes queryValueType,
            UQueryControlTypes queryControlType, Control bindControl = null, NestQueryParams nestQueryParam = null,
            DataMembers dataMember = DataMembers.SelectedText)
        {
            // A repeated ValueMember is not checked for. Lookups elsewhere take the first matching
            // item, while the menu hides every item whose ValueMember already has a cache entry.
            UQueryBindItem myBindItem = new UQueryBindItem();

            myBindItem.DisplayMember = displayMember;
            myBindItem.ValueMember = valueMember;
            myBindItem.QueryValueType = queryValueType;
            myBindItem.QueryControlType = queryControlType;
            myBindItem.BindControl = bindControl;
            myBindItem.NestQueryParam = nestQueryParam;
            myBindItem.DataMember = dataMember;

            // Creating the list here lets items be added before anything else is set.
            if (m_QueryCollection == null)
                m_QueryCollection = new List<UQueryBindItem>();

            // Only registers the item; no row or menu entry appears until InitQueryControl, or the
            // next RefreshDropMenu, runs.
            QueryCollection.Add(myBindItem);
        }

        #endregion

        #region 内部方法声明

        /// <summary>
        /// 初始化查询区域的界面展示构架
        /// </summary>
        void InitInterface()
        {
            // Replaces the designer's percent-based styles with three fixed-width columns, and
            // sets one row per cache entry plus a row for the add button.
            t_MainContainer.ColumnCount = 3;
            // For example, two cache entries give RowCount 3: rows 0 and 1 for items and row 2 for
            // the add button.
            t_MainContainer.RowCount = m_CacheCollection.Count + 1;

            t_MainContainer.ColumnStyles.Clear();
            t_MainContainer.RowStyles.Clear();

            //第一列为标题展示列
            ColumnStyle myColumn1 = new ColumnStyle();
            myColumn1.SizeType = SizeType.Absolute;
            myColumn1.Width = TitleWidth;
            t_MainContainer.ColumnStyles.Add(myColumn1);

            //第二列为查询区域
            ColumnStyle myColumn2 = new ColumnStyle();
            myColumn2.SizeType = SizeType.Absolute;
            myColumn2.Width = ValueWidth;
            t_MainContainer.ColumnStyles.Add(myColumn2);

            //第三列为Button按钮区域
            ColumnStyle myColumn3 = new ColumnStyle();
            myColumn3.SizeType = SizeType.Absolute;
            // Fixed 16-pixel column for the delete and add buttons.
            myColumn3.Width = 16;
            t_MainContainer.ColumnStyles.Add(myColumn3);

            int index = 0;

            foreach (UQueryCache myCache in m_CacheCollection)
            {
                // Cache entries are matched to items by ValueMember. An entry with no registered
                // item gets no row, and index advances only on a match, so the rows stay
                // contiguous.
                UQueryBindItem myModel = QueryCollection.Find(mySub => myCache.ValueMember == mySub.ValueMember);

                if (myModel == null)
                    continue;

                // The main alias applies only to items that set no alias of their own.
                if (string.IsNullOrEmpty(myModel.TableAlisa))
                    myModel.TableAlisa = MainAlias;

                //创建区域查询模型
                UQueryBindPanel mySheet = CreateQueryPanel(myModel, myCache, index);
                m_PanelCollection.Add(mySheet);
                //行号递增
                index++;
            }

            // Placed in the first free row, which is row 0 when no entry matched.
            t_MainContainer.Controls.Add(AddQueryButton, 2, index);
        }

        /// <summary>
        /// 将一个配置信息模型呈现为一个简单查询区域模型
        /// </summary>
        /// <param name="myItem">简单查询配置验证信息</param>
        /// <param name="myCache">缓存模型</param>
        /// <param name="RowIndex">当前简单查询的行索引</param>
        /// <returns>简单查询区域模型</returns>
        UQueryBindPanel CreateQueryPanel(UQueryBindItem myItem, UQueryCache myCache, int RowIndex)
        {
            //创建标题控件模块
            ULabel myLabel = CreateTitleControl(myItem);
            // All three controls share RowIndex. Removal later finds the title and the delete
            // button again by that row.
            t_MainContainer.Controls.Add(myLabel, 0, RowIndex);

            //创建查询控件模块
            UQueryBindPanel mySheet = new UQueryBindPanel(this);
            // The panel gets the item, its cache entry and the query mode. RemoveQueryItem later
            // reads its BindItem and BindCache to undo this row.
            mySheet.BindQueryItem(myItem, myCache, m_QueryMode);
            mySheet.Padding = new Padding(0, 2, 0, 0);

            t_MainContainer.Controls.Add(mySheet, 1, RowIndex);

            //创建Delete按钮
            ULabel myButton = CreateDeleteButton();
            t_MainContainer.Controls.Add(myButton, 2, RowIndex);

            // Only the panel is returned and kept in the panel list. The label and the delete
            // button are reached by position.
            return mySheet;
        }

        /// <summary>
        /// 创建查询标题区域的Lable对象
        /// </summary>
        /// <param name="myItem">简单查询配置验证信息</param>
        /// <returns>分配到标题区域的标题组件</returns>
        ULabel CreateTitleControl(UQueryBindItem myItem)
        {
            ULabel myLable = new ULabel();
            myLable.Text = myItem.DisplayMember;
            myLable.Dock = DockStyle.Fill;
            myLable.AutoSize = false;
            // Fills its cell and aligns right, so titles sit next to the input column.
            myLable.TextAlign = ContentAlignment.MiddleRight;

            return myLable;
        }

        /// <summary>
        /// 创建一个删除条件的操作按钮对象
        /// </summary>
        /// <returns>创建的操作按钮</returns>
        ULabel CreateDeleteButton()
        {
            ULabel myLable = new ULabel();
            myLable.Padding = new Padding(0, 6, 0, 0);
            myLable.Size = new Size(24, 24);
            myLable.AutoSize = false;

            //读取图标资源
            myLable.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_066);
            myLable.ImageAlign = ContentAlignment.MiddleLeft;

            // The handlers swap images for the hover and pressed states. Click removes the row
            // this button sits in.
            myLable.MouseEnter += this.DeleteButton_MouseEnter;
            myLable.MouseLeave += this.DeleteButton_MouseLeave;
            myLable.MouseDown += this.DeleteButton_MouseDown;
            myLable.MouseUp += this.DeleteButton_MouseUp;

            myLable.Click += this.DeleteButton_Click;

            return myLable;
        }

        /// <summary>
        /// 刷新下拉菜单
        /// </summary>
        void RefreshDropMenu()
        {
            // On first use the DropMenu getter creates and fills the menu, so this Clear also
            // throws away that first fill before the loop below rebuilds it.
            DropMenu.Items.Clear();

            foreach (UQueryBindItem myModel in QueryCollection)
            {
                // Items that already have a cache entry, and so a row, are left out of the menu.
                bool exists = m_CacheCollection.Exists(mySub => myModel.ValueMember == mySub.ValueMember);

                if (exists)
                    continue;

                ToolStripMenuItem myItem = new ToolStripMenuItem();
                myItem.Text = myModel.DisplayMember;
                // The item travels in Tag, so MenuItem_Click can build its row from it.
                myItem.Tag = myModel;
                myItem.Click += this.MenuItem_Click;

                // m_DropMenu is set by now, because the DropMenu call above created it.
                m_DropMenu.Items.Add(myItem);
            }
        }

        /// <summary>
        /// 移除查询项
        /// </summary>
        /// <param name="myPanel">简单查询区域模型</param>
        void RemoveQueryItem(UQueryBindPanel myPanel)
        {
            // The row is read before anything is removed, because the title and delete button are
            // found by position in that row.
            int row = t_MainContainer.GetRow(myPanel);

            Control myTitle = t_MainContainer.GetControlFromPosition(0, row);
            t_MainContainer.Controls.Remove(myTitle);

            Control myDelete = t_MainContainer.GetControlFromPosition(2, row);
            t_MainContainer.Controls.Remove(myDelete);

            //移除查询项的解析缓存对象
            m_CacheCollection.Remove(myPanel.BindCache);
            // With the entry gone from the cache list, RefreshDropMenu below offers the item in
            // the menu again.
            m_PanelCollection.Remove(myPanel);

            t_MainContainer.Controls.Remove(myPanel);

            //逐行向上移动下方的行
            int startIndex = row;

            // The cache list is already one shorter here. For example, with rows 0, 1 and 2 and
            // the add button in row 3, removing row 1 leaves Count at 2. The loop moves row 2's
            // title, panel and button up to row 1 and stops at startIndex 2. The add button is
            // then set to row 2.
            while (startIndex < m_CacheCollection.Count)
            {
                Control myPanelTitle_Down = t_MainContainer.GetControlFromPosition(0, startIndex + 1);

                // An empty title cell means the row below holds nothing to move, so the loop just
                // advances.
                if (myPanelTitle_Down == null)
                {
                    startIndex++;
                    continue;
                }

                //移动标题
                t_MainContainer.SetRow(myPanelTitle_Down, startIndex);

                //移动区域实体
                Control myPanelTitle_Sheet = t_MainContainer.GetControlFromPosition(1, startIndex + 1);
                t_MainContainer.SetRow(myPanelTitle_Sheet, startIndex);

                //移动区域按钮
                Control myPanelTitle_Button = t_MainContainer.GetControlFromPosition(2, startIndex + 1);
                t_MainContainer.SetRow(myPanelTitle_Button, startIndex);

                startIndex++;
            }

            //移动添加按钮
            t_MainContainer.SetRow(AddQueryButton, m_CacheCollection.Count);

            //刷新目录
            RefreshDropMenu();

            //刷新界面
            t_MainContainer.AutoScroll = false;
            // AutoScroll is turned off and on again after the rows move, so the table works out
            // its scroll area for the fewer rows.
            t_MainContainer.AutoScroll = true;

            // Handlers get the ValueMember of the removed item.
            if (AfterRemoveQueryItem != null)
                AfterRemoveQueryItem(myPanel.BindItem.ValueMember);
        }

        /// <summary>
        /// 将所属的查询解析区域集合组合成完整的查询语句
        /// </summary>
        /// <returns>组合后的查询语句</returns>
        string CombinationScript()
        {
            // The first script is never prefixed. For example, scripts "A=1" and "B=2" give "A=1
            // AND B=2" in simple mode. In advanced mode they are joined with nothing between them,
            // because each script carries its own connector.
            string sql = string.Empty;

            //增加完整的查询语句
            foreach (UQueryScript myScript in ScriptCollection)
            {
                //如果该查询脚本为空或是在高级模式下查询语句内部包含条件符号
                if (string.IsNullOrEmpty(sql) || this.m_QueryMode == UQueryModes.Advanced)
                    sql += myScript.QuerySql;
                else
                    sql += " AND " + myScript.QuerySql;
            }

            #region 移除查询语句的首部的条件符号

            // Only one trailing connector is trimmed, and only in advanced mode. For example, "A=1
            // AND B=2 OR " becomes "A=1 AND B=2 ". With no scripts the result is an empty string
            // in either mode.
            if (m_QueryMode == UQueryModes.Advanced)
            {
                //移除两端多余的运行符号
                if (sql.EndsWith("AND "))
                    sql = sql.Remove(sql.Length - 4, 4);
                else if (sql.EndsWith("OR "))
                    sql = sql.Remove(sql.Length - 3, 3);
            }

            #endregion

            return sql;
        }

        #endregion

        #region 方法事件 - 面向Delete按钮

        /// <summary>
        /// 移入时改变元件图标
        /// </summary>
        void DeleteButton_MouseEnter(object sender, EventArgs e)
        {
            (sender as ULabel).Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_067);
        }

        /// <summary>
        /// 移出时恢复元件图标
        /// </summary>
        void DeleteButton_MouseLeave(object sender, EventArgs e)
        {
            (sender as ULabel).Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_066);
        }

        /// <summary>
        /// 鼠标按下时改变元件图标
        /// </summary>
        void DeleteButton_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as ULabel).Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_068);
        }

        /// <summary>
        /// 鼠标抬起时恢复元件图标
        /// </summary>
        void DeleteButton_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as ULabel).Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_067);
        }

        /// <summary>
        /// 移除简单查询区域中的一项查询项
        /// </summary>
        void DeleteButton_Click(object sender, EventArgs e)
        {
            //查询当前控制所在行
            int RowIndex = t_MainContainer.GetRow(sender as Control);

            //查询模型面板，删除对应的查询选择模块
            UQueryBindPanel sheet = t_MainContainer.GetControlFromPosition(1, RowIndex) as UQueryBindPanel;

            //完成移除的所有操作
            RemoveQueryItem(sheet);
        }
        #endregion

        #region 方法事件 - 面向AddButton按钮

        /// <summary>
        /// 移入时改变元件图标
        /// </summary>
        void AddButton_MouseEnter(object sender, EventArgs e)
        {
            // Uses the field rather than sender, since the add button is the only control wired to
            // these handlers.
            m_AddQueryButton.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_069);
        }

        /// <summary>
        /// 移出时恢复元件图标
        /// </summary>
        void AddButton_MouseLeave(object sender, EventArgs e)
        {
            // Back to the normal image, the same one the button is created with.
            m_AddQueryButton.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_065);
        }

        /// <summary>
        /// 鼠标按下时改变元件图标
        /// </summary>
        void AddButton_MouseDown(object sender, MouseEventArgs e)
        {
            m_AddQueryButton.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_070);
        }

        /// <summary>
        /// 鼠标抬起时恢复元件图标
        /// </summary>
        void AddButton_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing restores the hover image, not the normal one, because the pointer is still
            // over the button.
            m_AddQueryButton.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(ResourcesEx.H_069);
        }

        /// <summary>
        /// 显示选择菜单，用于扩展查询条件
        /// </summary>
        void AddButton_Click(object sender, EventArgs e)
        {
            // An empty menu means every registered item already has a row, so a message is shown
            // instead of the menu.
            if (DropMenu.Items.Count == 0)
            {
                UMessageBox.Enter(ResourcesEx.H_049);
                return;
            }

            Control myControl = sender as Control;
            // The menu opens at (20, 2) relative to the add button, just to the right of its
            // 20-pixel width.
            DropMenu.Show(myControl, new Point(20, 2));
        }
        #endregion

        #region 方法事件 - 面向下拉菜单
        /// <summary>
        /// 菜单项被点击时发生，用于更新界面初始菜单操作界面
        /// </summary>
        void MenuItem_Click(object sender, EventArgs e)
        {
            //更新界面，添加查询控制模块
            ToolStripMenuItem myMenu = sender as ToolStripMenuItem;

            //获取菜单相应的模型
            UQueryBindItem myModel = myMenu.Tag as UQueryBindItem;

            // Only menu items built by RefreshDropMenu carry an item in Tag.
            if (myModel == null)
                return;

            // Same default as InitInterface: the main alias fills only an empty TableAlisa.
            if (string.IsNullOrEmpty(myModel.TableAlisa))
                myModel.TableAlisa = MainAlias;

            //添加简单查询解析模型
            UQueryCache myCache = new UQueryCache();
            // A new cache entry holds only the ValueMember and goes into the same list
            // InitQueryControl received.
            myCache.ValueMember = myModel.ValueMember;
            // After this Add, Count - 1 is the row the add button occupied. The new row takes that
            // place and the button moves down one row below.
            m_CacheCollection.Add(myCache);

            //添加查询行
            UQueryBindPanel sheet = CreateQueryPanel(myModel, myCache, m_CacheCollection.Count - 1);

            //添加查询区域
            m_PanelCollection.Add(sheet);

            //移动添加按钮
            t_MainContainer.SetRow(AddQueryButton, m_CacheCollection.Count);

            // Rebuilt so the chosen item drops out of the menu.
            RefreshDropMenu();

            // Handlers get the ValueMember of the added item.
            if (AfterAddQueryItem != null)
                AfterAddQueryItem(myModel.ValueMember);
        }
        #endregion

        #region 组件自动生成代码区域
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, then lets the base
            // class clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_MainContainer = new BRIRITOR.UStyle.UTableLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // t_MainContainer
            // 
            this.t_MainContainer.AutoScroll = true;
            this.t_MainContainer.ColumnCount = 3;
            this.t_MainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_MainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.t_MainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.t_MainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_MainContainer.Location = new System.Drawing.Point(0, 0);
            this.t_MainContainer.Name = "t_MainContainer";
            this.t_MainContainer.RowCount = 2;
            this.t_MainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.t_MainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.t_MainContainer.Size = new System.Drawing.Size(505, 257);
            this.t_MainContainer.TabIndex = 0;
            // 
            // USimpleQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_MainContainer);
            this.Name = "USimpleQuery";
            this.Size = new System.Drawing.Size(505, 257);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

        /// <summary>
        /// Explicit IUStyle member that forwards to the base class Focus.
        /// </summary>
        bool IUStyle.Focus()
        {
            return base.Focus();
        }
    }
}
