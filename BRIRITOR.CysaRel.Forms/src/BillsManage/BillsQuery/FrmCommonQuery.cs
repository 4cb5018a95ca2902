/*
 * A modal dialog that lets the user pick a date range, optionally a module (bill type), and
 * free-form conditions, then turns them into a SQL condition string. On Load it fills the date
 * combo, then either hides the module row and binds straight to CurrentModuleId, or fills the
 * module combo and binds to its selection. Binding loads the module's condition fields into
 * t_spq_Query, along with condition items saved through BQueryItemManage, and the add/remove
 * events of that control write changes back through the same manager. On Query, the date, module
 * and data-permission conditions are joined, combined with the control's free SQL, and exposed
 * through QuerySql and ScriptCollection with DialogResult OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BRIRITOR.Common.XmlEngine;
using BRIRITOR.CysaRel.Forms.BillsManage.ConfigInfo;
using BRIRITOR.CysaRel.Forms.BillsDate;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;

using Point = System.Drawing.Point;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BillsQuery
{
    /// <summary>
    /// <para>标题: [BillQuery]单据查询对话框</para>
    /// </summary>
    public class FrmCommonQuery : UBaseForm
    {
        //查询项管理器
        private BQueryItemManage m_QueryItemManage;
        //当前的查询条件
        private List<MUserQueryItem> m_CurrentItems;

        /// <summary>
        /// Holds the query definition: QueryCollection maps module IDs to bind items, plus the date
        /// and module field names. It must be set before the form loads, because loading and SQL
        /// building read it without a null check.
        /// </summary>
        public MCommonQuery CurrentQuery { get; set; }
        /// <summary>当前查询的时间范围
        /// </summary>
        public MDateFilterParam CurrentDateFilter { get; set; }
        /// <summary>当前查询模块
        /// </summary>
        public Dictionary<string, string> ModuleNodeConfig { get; set; }
        /// <summary>单据一般管理配置
        /// </summary>
        public MUserManageConfig ManageConfig { get; set; }
        /// <summary>当前选择的模块
        /// </summary>
        public string CurrentModuleId { get; set; }

        /// <summary>当前单据的状态
        /// </summary>
        public string CurrentStatus { get; set; }
        /// <summary>允许选择的模块清单
        /// </summary>
        public List<string> ExistModules { get; set; }
        /// <summary>查询的模块ID
        /// </summary>
        public string QueryModuleId { get; private set; }
        /// <summary>标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>操作员字段名称
        /// </summary>
        public string OperFieldName { get; set; }
        /// <summary>主表别名
        /// </summary>
        public string MainTableAlias { get; set; }
        /// <summary>查询的SQL语句
        /// </summary>
        public string QuerySql { get; private set; }
        /// <summary>查询的脚本集合
        /// </summary>
        public List<UQueryScript> ScriptCollection { get; set; }

        #region >> Constructor

        public FrmCommonQuery()
        {
            // Controls must exist before the manager is set up or any property is applied to them.
            InitializeComponent();

            m_QueryItemManage = new BQueryItemManage();
            // Lets the manager obtain a module's default items from CurrentQuery.QueryCollection
            // through ReadDefaultItem.
            m_QueryItemManage.OnReadDefaultItem = ReadDefaultItem;
        }


        #endregion

        #region >> Window Event

        private void FrmCommonQuery_Load(object sender, EventArgs e)
        {
            // At design time the caller-supplied properties are unset, so loading is skipped.
            if (this.DesignMode) return;

            try
            {
                //主表别名
                t_spq_Query.MainAlias = MainTableAlias;

                //加载时间选择控件
                BindDateFilter();

                // Without module choices, the module row is hidden and the layout is moved up 25
                // pixels. The standard group shrinks from 81 to 56, and the custom group moves
                // from y=125 to y=100 while growing from 319 to 344, so its bottom edge stays at
                // 444.
                if (ModuleNodeConfig == null || ModuleNodeConfig.Count == 0)
                {
                    t_lbl_BillType.Visible = false;
                    t_cmb_BillType.Visible = false;
                    t_grb_Standard.Height = 56;
                    t_grb_Custom.Location = new Point(9, 100);
                    t_grb_Custom.Height = 344;

                    //直接绑定查询控件
                    BindQueryControl(CurrentModuleId);

                }
                else
                {
                    //绑定模块选择列表
                    BindModuleSource();

                    // After BindModuleSource this is CurrentModuleId when one was given, otherwise
                    // the combo's first entry. An empty key (the blank entry) leaves the condition
                    // control unbound.
                    string moduleId = t_cmb_BillType.SelectedValue as string;
                    if (string.IsNullOrEmpty(moduleId)) return;

                    //绑定查询控件
                    BindQueryControl(moduleId);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion

        #region >> Control Event

        private void t_cmb_DateFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Focused check ignores changes made while BindDateFilter assigns the data source
            // and value, so only a user pick toggles the pickers.
            if (!t_cmb_DateFilter.Focused) return;

            // Index 4 is the Custom entry, the fifth one added in BindDateFilter. Reordering that
            // list requires changing this index.
            if (t_cmb_DateFilter.SelectedIndex == 4)
            {
                t_dtp_StartDate.Enabled = true;
                t_dtp_EndDate.Enabled = true;
            }
            else
            {
                t_dtp_StartDate.Enabled = false;
                t_dtp_EndDate.Enabled = false;
            }
        }

        private void t_cmb_BillType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignores programmatic changes such as BindModuleSource assigning DataSource and
                // SelectedValue during Load.
                if (!t_cmb_BillType.Focused) return;

                string moduleId = t_cmb_BillType.SelectedValue as string;
                // The blank entry keeps whatever conditions are bound, and reselecting the current
                // module does not rebind, so typed condition text survives.
                if (string.IsNullOrEmpty(moduleId)) return;

                //绑定查询字段
                if (QueryModuleId == moduleId) return;
                BindQueryControl(moduleId);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_spq_Query_AfterAddQueryItem(string itemName)
        {
            try
            {
                //得到SeqNo
                int seqNo = m_CurrentItems.Max(myItem => myItem.SeqNo);

                // The new item's sequence number is one past the highest current one, e.g.
                // existing 1, 2 and 3 give 4.
                MUserQueryItem item = new MUserQueryItem(true);
                item.ItemId = LocalCodeManage.CreateUUID();
                item.ItemName = itemName;
                item.ModuleId = this.QueryModuleId;
                item.UserSign = UserPersonalize.UserInfo.UserId;
                item.SeqNo = seqNo + 1;
                // Also kept in m_CurrentItems so a second addition in the same session counts on
                // from this one, then persisted through the manager.
                m_CurrentItems.Add(item);

                m_QueryItemManage.AddQueryItem(item);

            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_spq_Query_AfterRemoveQueryItem(string itemName)
        {
            try
            {
                // Removal is keyed by module and item name, not by ItemId.
                m_QueryItemManage.RemoveQueryItem(this.QueryModuleId, itemName);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// <para>描述: 收集条件</para>
        /// </summary>
        private void t_btn_Query_Click(object sender, EventArgs e)
        {
            //创建Sql脚本            
            try
            {
                //固定查询Sql
                string fixedQueryTxt = this.ReadFixedQuerySql();

                //自由查询Sql
                string freeSql = t_spq_Query.GetSimpleQuerySql(FrameRunConfig.DBConnectionConfig.DbType);

                //获取脚本集合
                this.ScriptCollection = this.t_spq_Query.ScriptCollection;
                // The fixed conditions are added as one more script after the control's own
                // scripts. The list is created when the control supplied none.
                if (!string.IsNullOrEmpty(fixedQueryTxt))
                {
                    if (this.ScriptCollection == null) this.ScriptCollection = new List<UQueryScript>();

                    this.ScriptCollection.Add(new UQueryScript { QuerySql = fixedQueryTxt });
                }

                //合成SQL语句
                if (!string.IsNullOrEmpty(fixedQueryTxt) && !string.IsNullOrEmpty(freeSql))
                    this.QuerySql = fixedQueryTxt + " and " + freeSql;
                else
                    this.QuerySql = fixedQueryTxt + freeSql;

                // QuerySql joins the two parts with " and " only when both are non-empty, e.g.
                // fixed "A and B" plus free "C" gives "A and B and C", and fixed "A" plus an empty
                // free part gives "A". Callers read QuerySql and ScriptCollection after OK.
                this.DialogResult = DialogResult.OK;
                this.Close();

            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 读取固定的SQL语句
        /// </summary>
        /// <returns>The fixed query SQL.</returns>
        private string ReadFixedQuerySql()
        {
            // Collects up to three non-empty conditions, in order: date range, module, data
            // permission.
            List<string> fixedQueryTxt = new List<string>();

            //时间过滤
            string dateFilterSql = this.GetDateFilterSql();
            if (!string.IsNullOrEmpty(dateFilterSql)) fixedQueryTxt.Add(dateFilterSql);

            //单据类型
            string billTypeSql = this.GetBillTypeSql();
            if (!string.IsNullOrEmpty(billTypeSql)) fixedQueryTxt.Add(billTypeSql);

            //数据权限
            string userDataFilter = this.GetUserDataFilter();
            if (!string.IsNullOrEmpty(userDataFilter)) fixedQueryTxt.Add(userDataFilter);

            //组合成SQL
            string resultSql = string.Empty;
            // Joins without a trailing separator: parts "X" and "Y" give "X and Y", a single part
            // is returned as is, and no parts give an empty string.
            for (int index = 0; index < fixedQueryTxt.Count; index++)
            {
                if (index == fixedQueryTxt.Count - 1)
                    resultSql += fixedQueryTxt[index];
                else
                    resultSql += fixedQueryTxt[index] + " and ";
            }

            return resultSql;
        }

        private void t_btn_Close_Click(object sender, EventArgs e)
        {
            // Cancel leaves QuerySql and ScriptCollection as they were.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// <para>描述: 重置所有的查询条件</para>
        /// </summary>
        private void t_btn_Reset_Click(object sender, EventArgs e)
        {
            // Only the condition entries are cleared; the date range and module selections stay.
            try
            {
                //重置查询内容
                this.t_spq_Query.ResetQueryText();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion

        #region >> Private Method

        /// <summary>
        /// 绑定时间过滤条件
        /// </summary>
        private void BindDateFilter()
        {
            //时间类型选择列表
            List<DictionaryEntry> dateFilterSource = new List<DictionaryEntry>();
            // Each key is the enum name as a string, so GetDateFilterSql can parse the selected
            // value back. Each label prefixes the resource text to Title, except the Custom entry.
            dateFilterSource.Add(new DictionaryEntry(DateFilterTypes.Today.ToString(), Properties.Resources.H_2114 + this.Title));
            dateFilterSource.Add(new DictionaryEntry(DateFilterTypes.Month.ToString(), Properties.Resources.H_2115 + this.Title));
            dateFilterSource.Add(new DictionaryEntry(DateFilterTypes.Year.ToString(), Properties.Resources.H_2116 + this.Title));
            dateFilterSource.Add(new DictionaryEntry(DateFilterTypes.YearMonth.ToString(), Properties.Resources.H_2117 + this.Title));
            dateFilterSource.Add(new DictionaryEntry(DateFilterTypes.Custom.ToString(), Properties.Resources.H_2092));

            t_cmb_DateFilter.DisplayMember = "Value";
            t_cmb_DateFilter.ValueMember = "Key";
            t_cmb_DateFilter.DataSource = dateFilterSource;

            // CurrentDateFilter must be set before loading. The Focused guard means this
            // assignment does not toggle the pickers, so the block below sets their state.
            t_cmb_DateFilter.SelectedValue = this.CurrentDateFilter.DateFilterType.ToString();


            // Only a Custom filter enables the pickers and restores the saved start and end.
            // Otherwise both show today and stay disabled, as set in InitializeComponent.
            if (this.CurrentDateFilter.DateFilterType == DateFilterTypes.Custom)
            {
                t_dtp_StartDate.Enabled = true;
                t_dtp_EndDate.Enabled = true;

                t_dtp_StartDate.Value = this.CurrentDateFilter.StartDate;
                t_dtp_EndDate.Value = this.CurrentDateFilter.EndDate;
            }
            else
            {
                t_dtp_StartDate.Value = System.DateTime.Today;
                t_dtp_EndDate.Value = System.DateTime.Today;
            }
        }

        /// <summary>
        /// 绑定模块的数据源
        /// </summary>
        private void BindModuleSource()
        {
            List<DictionaryEntry> moduleSource = new List<DictionaryEntry>();

            // The optional blank entry has an empty key, which GetBillTypeSql treats as no module
            // filter.
            if (this.CurrentQuery.SupportEmyptModule)
                moduleSource.Add(new DictionaryEntry("", ""));

            foreach (string moduleId in this.ModuleNodeConfig.Keys)
            {
                moduleSource.Add(new DictionaryEntry(moduleId, this.ModuleNodeConfig[moduleId]));
            }

            if (moduleSource.Count == 0)
            {
                t_cmb_BillType.Enabled = false;
                t_btn_Query.Enabled = false;
            }

            t_cmb_BillType.DisplayMember = "Value";
            t_cmb_BillType.ValueMember = "Key";
            t_cmb_BillType.DataSource = moduleSource;
            // Preselects the caller's module; otherwise the combo keeps the first entry the data
            // source selected.
            if (!string.IsNullOrEmpty(this.CurrentModuleId)) t_cmb_BillType.SelectedValue = this.CurrentModuleId;
        }

        /// <summary>
        /// 绑定查询控件
        /// </summary>
        private void BindQueryControl(string moduleId)
        {
            // QueryModuleId is set before the existence check, so the add and remove handlers use
            // this module even when it has no definition.
            this.QueryModuleId = moduleId;

            // Cleared first so an unknown module does not leave the previous module's fields on
            // screen.
            this.t_spq_Query.ClearQueryControl();

            if (!this.CurrentQuery.QueryCollection.ContainsKey(moduleId))
            {
                UMessageBox.Enter(string.Format(Properties.Resources.H_2093, moduleId));
                return;
            }
            // The field definitions must be assigned before InitQueryControl builds the control.
            this.t_spq_Query.QueryCollection = this.CurrentQuery.QueryCollection[moduleId];

            // Also replaces m_CurrentItems, which the add handler uses for sequence numbers.
            List<UQueryCache> existCollection = CreateExistCollection(moduleId);
            t_spq_Query.InitQueryControl(UQueryModes.Simple, existCollection);

            //重置查询内容
            this.t_spq_Query.ResetQueryText();
        }

        /// <summary>
        /// 获取单据过滤时间段
        /// </summary>
        private string GetDateFilterSql()
        {
            MDateFilterParam param = new MDateFilterParam();
            param.StartDate = t_dtp_StartDate.Value;
            param.EndDate = t_dtp_EndDate.Value;
            // Parses the combo key back to DateFilterTypes, ignoring case. Picker values are
            // passed for every filter type, and GetFilterSql decides how to use them.
            param.DateFilterType = (DateFilterTypes)Enum.Parse(typeof(DateFilterTypes), t_cmb_DateFilter.SelectedValue.ToString(), true);

            string dateFieldName = GetQueryFieldName(CurrentQuery.QueryDateFieldName);

            return param.GetFilterSql(dateFieldName);
        }

        /// <summary>
        /// 获取模块（单据类型）过滤条件
        /// </summary>
        /// <returns>生成的SQL脚本</returns>
        private string GetBillTypeSql()
        {
            // No selection or the blank entry means no module condition.
            if (t_cmb_BillType.SelectedIndex == -1) return string.Empty;
            if (t_cmb_BillType.SelectedValue.ToString() == "") return string.Empty;

            string moduleFieldName = GetQueryFieldName(this.CurrentQuery.ModuleFieldName);
            // Single quotes are doubled to keep the value inside the SQL literal: with alias "m",
            // field "F" and value "O'K" the result is " m.F = 'O''K'".
            string sql = string.Format(" {0} = '{1}'", moduleFieldName, t_cmb_BillType.SelectedValue.ToString().Replace("'", "''"));

            return sql;
        }

        /// <summary>
        /// 获取用户数据权限过滤条件
        /// </summary>
        private string GetUserDataFilter()
        {
            // Without an operator field there is no data-permission condition.
            if (string.IsNullOrEmpty(this.OperFieldName)) return string.Empty;

            string operFieldName = GetQueryFieldName(this.OperFieldName);

            // The condition comes entirely from UserPersonalize for the current user, with the
            // field name prefixed by the alias.
            string sql = UserPersonalize.GetDataPopedomFilter(operFieldName, "");
            return sql;
        }

        /// <summary>
        /// 根据物理字段名称获取查询的字段名称
        /// </summary>
        /// <param name="dbFieldName">物理字段名称</param>
        private string GetQueryFieldName(string dbFieldName)
        {
            // Prefixes the main table alias when one is set: alias "t" and "BillDate" give
            // "t.BillDate". An empty alias returns the name unchanged.
            if (!string.IsNullOrEmpty(MainTableAlias))
                dbFieldName = string.Format("{0}.{1}", this.MainTableAlias, dbFieldName);

            return dbFieldName;
        }

        /// <summary>
        /// 创建已存在的条件项集合
        /// </summary>
        private List<UQueryCache> CreateExistCollection(string moduleId)
        {
            m_CurrentItems = m_QueryItemManage.GetQueryItem(moduleId);

            List<UQueryCache> resultCol = new List<UQueryCache>();

            foreach (MUserQueryItem item in m_CurrentItems)
            {
                UQueryCache col = new UQueryCache();
                // Only the item name is carried over; the control matches it against the module's
                // field definitions.
                col.ValueMember = item.ItemName;

                resultCol.Add(col);
            }

            return resultCol;
        }

        /// <summary>
        /// 读取模块默认的查询项
        /// </summary>
        private List<UQueryBindItem> ReadDefaultItem(string moduleId)
        {
            // Returns null when the query has no definitions; otherwise the module's bind items.
            if (this.CurrentQuery.QueryCollection == null) return null;

            return this.CurrentQuery.QueryCollection[moduleId];
        }

        #endregion

        #region >> Designer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container that owns the controls created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器代码
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCommonQuery));
            this.t_grb_Standard = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_dtp_EndDate = new BRIRITOR.UStyle.UDateTimePicker(this.components);
            this.t_lbl_To = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dtp_StartDate = new BRIRITOR.UStyle.UDateTimePicker(this.components);
            this.t_cmb_BillType = new BRIRITOR.UStyle.UComboBox(this.components);
            this.t_lbl_BillType = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_cmb_DateFilter = new BRIRITOR.UStyle.UComboBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Query = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Close = new BRIRITOR.UStyle.UButton(this.components);
            this.t_spq_Query = new BRIRITOR.UStyle.USimpleQuery();
            this.t_MainContainer = new BRIRITOR.UStyle.UTableLayoutPanel(this.components);
            this.t_grb_Custom = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_btn_Reset = new BRIRITOR.UStyle.UButton(this.components);
            this.t_grb_Standard.SuspendLayout();
            this.t_spq_Query.SuspendLayout();
            this.t_grb_Custom.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_grb_Standard
            // 
            this.t_grb_Standard.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grb_Standard.Controls.Add(this.t_dtp_EndDate);
            this.t_grb_Standard.Controls.Add(this.t_lbl_To);
            this.t_grb_Standard.Controls.Add(this.t_dtp_StartDate);
            this.t_grb_Standard.Controls.Add(this.t_cmb_BillType);
            this.t_grb_Standard.Controls.Add(this.t_lbl_BillType);
            this.t_grb_Standard.Controls.Add(this.t_cmb_DateFilter);
            this.t_grb_Standard.Controls.Add(this.uLabel1);
            this.t_grb_Standard.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_grb_Standard.Location = new System.Drawing.Point(9, 44);
            this.t_grb_Standard.Name = "t_grb_Standard";
            this.t_grb_Standard.Size = new System.Drawing.Size(529, 81);
            this.t_grb_Standard.TabIndex = 0;
            this.t_grb_Standard.TabStop = false;
            this.t_grb_Standard.Text = "选择日期范围或时间山";
            // 
            // t_dtp_EndDate
            // 
            this.t_dtp_EndDate.BackColor = System.Drawing.Color.White;
            this.t_dtp_EndDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dtp_EndDate.Enabled = false;
            this.t_dtp_EndDate.FormattingEnabled = true;
            this.t_dtp_EndDate.Location = new System.Drawing.Point(422, 20);
            this.t_dtp_EndDate.MaxLength = 32767;
            this.t_dtp_EndDate.Name = "t_dtp_EndDate";
            this.t_dtp_EndDate.Size = new System.Drawing.Size(90, 20);
            this.t_dtp_EndDate.TabIndex = 10;
            this.t_dtp_EndDate.Text = "09:00:00";
            this.t_dtp_EndDate.TextDisplayFormat = null;
            this.t_dtp_EndDate.TextSearchFormat = null;
            this.t_dtp_EndDate.ValidateRecord = false;
            this.t_dtp_EndDate.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // t_lbl_To
            // 
            this.t_lbl_To.AutoSize = true;
            this.t_lbl_To.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_To.Location = new System.Drawing.Point(398, 24);
            this.t_lbl_To.Name = "t_lbl_To";
            this.t_lbl_To.Size = new System.Drawing.Size(17, 12);
            this.t_lbl_To.TabIndex = 9;
            this.t_lbl_To.Text = "到";
            // 
            // t_dtp_StartDate
            // 
            this.t_dtp_StartDate.BackColor = System.Drawing.Color.White;
            this.t_dtp_StartDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dtp_StartDate.Enabled = false;
            this.t_dtp_StartDate.FormattingEnabled = true;
            this.t_dtp_StartDate.Location = new System.Drawing.Point(301, 20);
            this.t_dtp_StartDate.MaxLength = 32767;
            this.t_dtp_StartDate.Name = "t_dtp_StartDate";
            this.t_dtp_StartDate.Size = new System.Drawing.Size(90, 20);
            this.t_dtp_StartDate.TabIndex = 8;
            this.t_dtp_StartDate.Text = "09:00:00";
            this.t_dtp_StartDate.TextDisplayFormat = null;
            this.t_dtp_StartDate.TextSearchFormat = null;
            this.t_dtp_StartDate.ValidateRecord = false;
            this.t_dtp_StartDate.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // t_cmb_BillType
            // 
            this.t_cmb_BillType.BackColor = System.Drawing.Color.White;
            this.t_cmb_BillType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_BillType.DropMenuHeight = 106;
            this.t_cmb_BillType.FormattingEnabled = true;
            this.t_cmb_BillType.IntegralHeight = false;
            this.t_cmb_BillType.Location = new System.Drawing.Point(103, 48);
            this.t_cmb_BillType.Name = "t_cmb_BillType";
            this.t_cmb_BillType.SelectedRecord = null;
            this.t_cmb_BillType.Size = new System.Drawing.Size(172, 20);
            this.t_cmb_BillType.TabIndex = 3;
            this.t_cmb_BillType.SelectedIndexChanged += new System.EventHandler(this.t_cmb_BillType_SelectedIndexChanged);
            // 
            // t_lbl_BillType
            // 
            this.t_lbl_BillType.AutoSize = true;
            this.t_lbl_BillType.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_BillType.Location = new System.Drawing.Point(20, 52);
            this.t_lbl_BillType.Name = "t_lbl_BillType";
            this.t_lbl_BillType.Size = new System.Drawing.Size(77, 12);
            this.t_lbl_BillType.TabIndex = 2;
            this.t_lbl_BillType.Text = "选择单据类型";
            // 
            // t_cmb_DateFilter
            // 
            this.t_cmb_DateFilter.BackColor = System.Drawing.Color.White;
            this.t_cmb_DateFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_DateFilter.DropMenuHeight = 106;
            this.t_cmb_DateFilter.FormattingEnabled = true;
            this.t_cmb_DateFilter.IntegralHeight = false;
            this.t_cmb_DateFilter.Location = new System.Drawing.Point(103, 20);
            this.t_cmb_DateFilter.Name = "t_cmb_DateFilter";
            this.t_cmb_DateFilter.SelectedRecord = null;
            this.t_cmb_DateFilter.Size = new System.Drawing.Size(172, 20);
            this.t_cmb_DateFilter.TabIndex = 1;
            this.t_cmb_DateFilter.SelectedIndexChanged += new System.EventHandler(this.t_cmb_DateFilter_SelectedIndexChanged);
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(20, 24);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(77, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "选择时间区间";
            // 
            // t_btn_Query
            // 
            this.t_btn_Query.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Query.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Query.Location = new System.Drawing.Point(399, 454);
            this.t_btn_Query.Name = "t_btn_Query";
            this.t_btn_Query.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Query.TabIndex = 2;
            this.t_btn_Query.Text = "查询(&Q)";
            this.t_btn_Query.UseVisualStyleBackColor = false;
            this.t_btn_Query.Click += new System.EventHandler(this.t_btn_Query_Click);
            // 
            // t_btn_Close
            // 
            this.t_btn_Close.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Close.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Close.Location = new System.Drawing.Point(472, 454);
            this.t_btn_Close.Name = "t_btn_Close";
            this.t_btn_Close.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Close.TabIndex = 3;
            this.t_btn_Close.Text = "关闭(&C)";
            this.t_btn_Close.UseVisualStyleBackColor = false;
            this.t_btn_Close.Click += new System.EventHandler(this.t_btn_Close_Click);
            // 
            // t_spq_Query
            // 
            this.t_spq_Query.Controls.Add(this.t_MainContainer);
            this.t_spq_Query.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_spq_Query.Location = new System.Drawing.Point(3, 17);
            this.t_spq_Query.Name = "t_spq_Query";
            this.t_spq_Query.QueryCollection = null;
            this.t_spq_Query.Size = new System.Drawing.Size(523, 299);
            this.t_spq_Query.TabIndex = 4;
            this.t_spq_Query.AfterAddQueryItem += new BRIRITOR.UStyle.QueryItemChangeEventHandle(this.t_spq_Query_AfterAddQueryItem);
            this.t_spq_Query.AfterRemoveQueryItem += new BRIRITOR.UStyle.QueryItemChangeEventHandle(this.t_spq_Query_AfterRemoveQueryItem);
            // 
            // t_MainContainer
            // 
            this.t_MainContainer.AutoScroll = true;
            this.t_MainContainer.ColumnCount = 3;
            this.t_MainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.t_MainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.t_MainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.t_MainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_MainContainer.Location = new System.Drawing.Point(0, 0);
            this.t_MainContainer.Name = "t_MainContainer";
            this.t_MainContainer.RowCount = 2;
            this.t_MainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.t_MainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.t_MainContainer.Size = new System.Drawing.Size(523, 299);
            this.t_MainContainer.TabIndex = 0;
            // 
            // t_grb_Custom
            // 
            this.t_grb_Custom.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grb_Custom.Controls.Add(this.t_spq_Query);
            this.t_grb_Custom.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_grb_Custom.Location = new System.Drawing.Point(9, 125);
            this.t_grb_Custom.Name = "t_grb_Custom";
            this.t_grb_Custom.Size = new System.Drawing.Size(529, 319);
            this.t_grb_Custom.TabIndex = 5;
            this.t_grb_Custom.TabStop = false;
            this.t_grb_Custom.Text = "设置查询条件";
            // 
            // t_btn_Reset
            // 
            this.t_btn_Reset.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Reset.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Reset.Location = new System.Drawing.Point(326, 454);
            this.t_btn_Reset.Name = "t_btn_Reset";
            this.t_btn_Reset.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Reset.TabIndex = 5;
            this.t_btn_Reset.Text = "重置(&R)";
            this.t_btn_Reset.UseVisualStyleBackColor = false;
            this.t_btn_Reset.Click += new System.EventHandler(this.t_btn_Reset_Click);
            // 
            // FrmCommonQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 490);
            this.Controls.Add(this.t_btn_Reset);
            this.Controls.Add(this.t_grb_Custom);
            this.Controls.Add(this.t_btn_Close);
            this.Controls.Add(this.t_btn_Query);
            this.Controls.Add(this.t_grb_Standard);
            this.Name = "FrmCommonQuery";
            this.Text = "查询&统计";
            this.Load += new System.EventHandler(this.FrmCommonQuery_Load);
            this.t_grb_Standard.ResumeLayout(false);
            this.t_grb_Standard.PerformLayout();
            this.t_spq_Query.ResumeLayout(false);
            this.t_grb_Custom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private UGroupBox t_grb_Standard;
        private ULabel uLabel1;
        private UComboBox t_cmb_DateFilter;
        private ULabel t_lbl_BillType;
        private UComboBox t_cmb_BillType;
        private UDateTimePicker t_dtp_EndDate;
        private ULabel t_lbl_To;
        private UDateTimePicker t_dtp_StartDate;
        private UButton t_btn_Query;
        private UButton t_btn_Close;
        /// <summary>
        /// The condition editor; its AfterAddQueryItem and AfterRemoveQueryItem events drive saving
        /// condition items through m_QueryItemManage.
        /// </summary>
        private USimpleQuery t_spq_Query;
        private UTableLayoutPanel t_MainContainer;
        private UGroupBox t_grb_Custom;
        private UButton t_btn_Reset;


        #endregion

    }
}
