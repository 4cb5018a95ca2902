/*
 * Lets the user edit up to five statistics entries, each pairing a column with an aggregate
 * function, a number of decimal places and a suffix text, in a grid backed by a DataTable. The
 * caller sets StdStatistics (the columns on offer) and optionally UserStatistics (existing
 * entries), then calls InitOptionForm. InitOptionForm fills the function and column combos, loads
 * the existing entries into the grid and subscribes to the binding manager's PositionChanged
 * event. Moving to another grid row copies that row into the editor controls, and user edits in
 * those controls write back into the current row. OK turns the rows back into UStatisticsItem
 * objects in UserStatistics, and sets the dialog result before closing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Properties;
using System.Drawing;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 统计设置窗口
    /// </summary>
    internal class UStatisticsOptionForm : UBaseForm
    {
        /// <summary>
        /// 功能列表数据源
        /// </summary>
        private DataTable m_FunctionSource;

        /// <summary>
        /// 列名列表数据源
        /// </summary>
        private DataTable m_ColumnSource;

        /// <summary>
        /// 设置列表数据源
        /// </summary>
        private DataTable m_ConditionSource;

        /// <summary>
        /// 关联表格
        /// </summary>
        private UDataGridViewExtend m_CurrentGrid;

        /// <summary>
        /// 绑定数据管理器
        /// </summary>
        private System.Windows.Forms.BindingManagerBase m_BindManager;

        #region - 声明 -

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private UGroupBox uGroupBox1;
        private ULabel t_lb_Column;
        private UComboBox t_cmb_Column;
        private ULabel uLabel1;
        /// <summary>
        /// The designer caps this control's Maximum at 10, so any Accuracy value assigned to it
        /// must lie within the control's range.
        /// </summary>
        private UNumericUpDown t_num_Accuracy;
        private ULabel t_lb_Operator;
        private UComboBox t_cmb_Function;
        private UDataGridViewExtend t_dgv_Condition;
        private UButton t_btn_Delete;
        private UButton t_btn_Add;
        private UButton t_btn_Cancel;
        private UButton t_btn_OK;
        private UTextBox t_txt_SuffixText;
        private ULabel uLabel2;
        private ULabel t_lbl_Tip;

        #endregion 声明


        #region - 构造 -
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sender"></param>
        public UStatisticsOptionForm(UDataGridViewExtend sender)
        {
            this.InitializeComponent();

            m_CurrentGrid = sender;
        }

        #endregion 构造


        #region - 属性设置 -

        /// <summary>
        /// 功能列表数据源
        /// </summary>
        private DataTable FunctionSource
        {
            get
            {
                // Built lazily once per form. The Function column holds the names Sum, Max, Min
                // and Avg. t_btn_OK_Click later parses these names into FunctionNames, so they
                // must match enum members; the parse ignores case.
                if (m_FunctionSource == null)
                {
                    //初始化数据源表结构
                    m_FunctionSource = new DataTable();
                    m_FunctionSource.Columns.Add("Function");
                    m_FunctionSource.Columns.Add("FunctionName");

                    m_FunctionSource.Rows.Add(new object[] { "Sum", ResourcesEx.H_036 });
                    m_FunctionSource.Rows.Add(new object[] { "Max", ResourcesEx.H_037 });
                    m_FunctionSource.Rows.Add(new object[] { "Min", ResourcesEx.H_038 });
                    m_FunctionSource.Rows.Add(new object[] { "Avg", ResourcesEx.H_039 });
                }

                return m_FunctionSource;
            }
        }

        /// <summary>
        /// 列名列表数据源
        /// </summary>
        private DataTable ColumnSource
        {
            get
            {
                // Starts empty and is filled by CreateColumnSource. ColumnName is the combo's
                // value and ColumnTitle its display text.
                if (m_ColumnSource == null)
                {
                    //初始化数据源表结构
                    m_ColumnSource = new DataTable();
                    m_ColumnSource.Columns.Add("ColumnName");
                    m_ColumnSource.Columns.Add("ColumnTitle");
                }

                return m_ColumnSource;
            }
        }

        /// <summary>
        /// 设置列表数据源
        /// </summary>
        private DataTable ConditionSource
        {
            get
            {
                // Columns added by name alone are typed as string, so Accuracy is held as text and
                // read back with Convert.ToInt32. ColumnName and FunctionType carry the keys;
                // ColumnTitle and FunctionName carry the display text shown in the grid.
                if (m_ConditionSource == null)
                {
                    //初始化数据源表结构
                    m_ConditionSource = new DataTable();
                    m_ConditionSource.Columns.Add("ColumnTitle");
                    m_ConditionSource.Columns.Add("FunctionName");
                    m_ConditionSource.Columns.Add("Accuracy");
                    m_ConditionSource.Columns.Add("SuffixText");
                    m_ConditionSource.Columns.Add("ColumnName");
                    m_ConditionSource.Columns.Add("FunctionType");
                }

                return m_ConditionSource;
            }
        }

        /// <summary>
        /// 列名列表
        /// </summary>
        public List<UStatisticsItem> StdStatistics { get; set; }

        /// <summary>
        /// 用户统计列表
        /// </summary>
        public List<UStatisticsItem> UserStatistics { get; set; }

        #endregion 属性设置


        #region - 窗口操作 -
        /// <summary>
        /// 操作绑定数据发生值变化时
        /// </summary>
        private void m_BindManager_PositionChanged(object sender, EventArgs e)
        {
            // Also called directly with null arguments from InitOptionForm and t_btn_Delete_Click
            // to refresh the editors. m_BindManager is null until InitOptionForm has run.
            if (m_BindManager == null) return;
            if (m_BindManager.Position < 0) return;
            if (t_dgv_Condition.CurrentRow == null) return;

            try
            {
                // Uses the binding position as a grid row index, which relies on the grid rows
                // following the bound view's order.
                DataRowView r = t_dgv_Condition.Rows[m_BindManager.Position].DataBoundItem as DataRowView;
                if (r == null) return;

                // An empty title clears the combo selection. Otherwise, setting Text selects the
                // item whose display text matches.
                if (string.IsNullOrEmpty(r["ColumnTitle"].ToString())) t_cmb_Column.SelectedIndex = -1;
                else t_cmb_Column.Text = r["ColumnTitle"].ToString();
                t_cmb_Function.Text = r["FunctionName"].ToString();
                // The stored text is converted to an int. A value outside the control's range
                // throws, and the catch below shows the error.
                t_num_Accuracy.Value = Convert.ToInt32(r["Accuracy"]);
                t_txt_SuffixText.Text = r["SuffixText"].ToString();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 选择的列名发生变化
        /// </summary>
        private void t_cmb_Column_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Focused guard means only user changes write back. Values set in code, such as by
            // PositionChanged or t_btn_Add_Click, leave the current row untouched.
            if (!t_cmb_Column.Focused) return;
            if (t_dgv_Condition.CurrentRow == null) return;

            try
            {
                DataRowView r = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // Key and display text are written together so the grid text and the ColumnName
                // key stay in step.
                r["ColumnName"] = t_cmb_Column.SelectedValue;
                r["ColumnTitle"] = t_cmb_Column.Text;
                // Commits the edit so the grid shows the change at once.
                r.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 函数下拉列表发生值变化时
        /// </summary>
        private void t_cmb_Function_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!t_cmb_Function.Focused) return;
            if (t_dgv_Condition.CurrentRow == null) return;

            try
            {
                DataRowView r = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                r["FunctionType"] = t_cmb_Function.SelectedValue;
                r["FunctionName"] = t_cmb_Function.Text;
                r.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 保留小数位数值发生改变
        /// </summary>
        private void t_num_Accuracy_ValueChanged(object sender, EventArgs e)
        {
            // Focus-guarded like the combos, so values set in code by PositionChanged or
            // t_btn_Add_Click don't overwrite the row.
            if (!t_num_Accuracy.Focused) return;
            if (t_dgv_Condition.CurrentRow == null) return;

            try
            {
                DataRowView r = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                r["Accuracy"] = t_num_Accuracy.Value;
                r.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 保留小数位数失去焦点事件
        /// </summary>
        private void t_num_Accuracy_Leave(object sender, EventArgs e)
        {
            // Has no Focused check, so the control's value is still written into the current row
            // as focus moves away.
            if (t_dgv_Condition.CurrentRow == null) return;

            try
            {
                DataRowView r = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                r["Accuracy"] = t_num_Accuracy.Value;
                r.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 后缀文字发生值改变
        /// </summary>
        private void t_txt_SuffixText_TextChanged(object sender, EventArgs e)
        {
            if (!t_txt_SuffixText.Focused) return;
            if (t_dgv_Condition.CurrentRow == null) return;

            try
            {
                DataRowView r = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                r["SuffixText"] = t_txt_SuffixText.Text;
                r.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 新增统计项目
        /// </summary>
        private void t_btn_Add_Click(object sender, EventArgs e)
        {
            // Adding is disabled until InitOptionForm has set up the binding manager.
            if (m_BindManager == null) return;
            DataView v = (t_dgv_Condition.DataSource as DataTable).DefaultView;

            //增加新设置前，判断是否已经超过了5个设置项目
            if (!(v.Count < 5))
            {
                UMessageBox.Enter(Properties.ResourcesEx.H_035);
                return;
            }

            // Moves focus away from the editors first. The resets below then fail the Focused
            // checks and don't overwrite the row that is still current.
            if (t_dgv_Condition.CurrentRow != null) t_btn_Add.Focus();
            if (t_cmb_Function.SelectedIndex < 0) 
                t_cmb_Function.SelectedIndex = 0;//设置为求和

            // Picks the first column when nothing is selected. With an empty column list,
            // SelectedValue stays null and the new row gets no ColumnName.
            if (t_cmb_Column.Items.Count > 0 && t_cmb_Column.SelectedIndex < 0) 
                t_cmb_Column.SelectedIndex = 0;
            t_txt_SuffixText.Text = string.Empty;

            //根据标准统计设置赋值小数位数
            if (StdStatistics != null && t_cmb_Column.SelectedValue != null)
            {
                // The default decimal places come from the standard item for the chosen column.
                // Without a match, or without a column, the default is 2.
                UStatisticsItem s = StdStatistics.Find(mySub => mySub.ColumnName == t_cmb_Column.SelectedValue.ToString());
                if (s == null) t_num_Accuracy.Value = 2;
                else t_num_Accuracy.Value = s.Accuracy;
            }
            else t_num_Accuracy.Value = 2;

            try
            {
                // The row is built from the editor values. Making its first cell current then
                // moves the binding position to it, and PositionChanged reloads the editors from
                // the new row.
                DataTable dt = t_dgv_Condition.DataSource as DataTable;
                DataRow r = dt.NewRow();
                r["ColumnTitle"] = t_cmb_Column.Text;
                r["FunctionName"] = t_cmb_Function.Text;
                r["Accuracy"] = t_num_Accuracy.Value;
                r["SuffixText"] = t_txt_SuffixText.Text;
                r["ColumnName"] = t_cmb_Column.SelectedValue;
                r["FunctionType"] = t_cmb_Function.SelectedValue;
                dt.Rows.Add(r);
                t_dgv_Condition.CurrentCell = t_dgv_Condition[0, t_dgv_Condition.Rows.Count - 1];
                t_dgv_Condition.CurrentCell.Selected = true;
                // Focus goes to the column combo, so the user's next choice edits the new row.
                t_cmb_Column.Focus();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 删除统计项目
        /// </summary>
        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            if (m_BindManager == null) return;
            if (t_dgv_Condition.CurrentRow == null)
            {
                UMessageBox.Enter(ResourcesEx.H_032);
                return;
            }

            // Asks for confirmation; answering No leaves the table unchanged.
            if (UMessageBox.Ask(ResourcesEx.H_033) == DialogResult.No) return;

            try
            {
                DataRowView currentRow = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // Marks the row deleted and commits it, so it drops out of the table's DefaultView
                // and the grid.
                currentRow.Delete();
                currentRow.EndEdit();

                // The grid lands on another row after the deletion. If that row is already
                // selected, the editors are refreshed directly; otherwise selecting it updates
                // them.
                if (t_dgv_Condition.CurrentRow != null)
                {
                    if (t_dgv_Condition.CurrentRow.Selected) m_BindManager_PositionChanged(null, null);
                    else t_dgv_Condition.CurrentRow.Selected = true;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 确定设置
        /// </summary>
        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            // myList2 holds "ColumnName;FunctionType" keys to catch duplicates. For example,
            // "Amount;Sum" appearing twice shows an error and returns. The dialog stays open and
            // UserStatistics keeps its old value.
            List<UStatisticsItem> myList = new List<UStatisticsItem>();
            List<String> myList2 = new List<string>();
            DataView v = (t_dgv_Condition.DataSource as DataTable).DefaultView;

            for (int i = 0; i < v.Count; i++)
            {
                // Rows without a column key are skipped rather than reported.
                if (string.IsNullOrEmpty(v[i]["ColumnName"].ToString())) continue;
                UStatisticsItem myModel = new UStatisticsItem();
                myModel.ColumnName = v[i]["ColumnName"].ToString();
                myModel.ColumnTitle = v[i]["ColumnTitle"].ToString();
                myModel.FunctionType = ((FunctionNames)Enum.Parse(typeof(FunctionNames), v[i]["FunctionType"].ToString(), true));
                myModel.Accuracy = Convert.ToInt32(v[i]["Accuracy"]);
                myModel.SuffixText = v[i]["SuffixText"].ToString();
                // The StatisId is carried over from the standard item with the same column name,
                // when one exists.
                UStatisticsItem stad = StdStatistics.Find(mySub => mySub.ColumnName == myModel.ColumnName);
                if (stad != null) myModel.StatisId = stad.StatisId;
                
                if (myList2.Contains(myModel.ColumnName + ";" + myModel.FunctionType))
                {
                    UMessageBox.Error(Properties.ResourcesEx.H_034);
                    return;
                }

                myList2.Add(myModel.ColumnName + ";" + myModel.FunctionType);
                myList.Add(myModel);
            }

            // The list is published only after every row has passed the duplicate check.
            UserStatistics = myList;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // UserStatistics is left as it was.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion 窗口操作


        #region - 窗口设置 -
        /// <summary>
        /// 初始化条件设置窗口
        /// </summary>
        public void InitOptionForm()
        {
            // Order matters. BindConditionSource looks up titles in ColumnSource, so
            // CreateColumnSource must run first. The binding manager is taken only once the grid
            // is bound, and the direct call fills the editors from the initial row.
            try
            {
                BindFunctionSource();
                CreateColumnSource();
                BindConditionSource();
                // Gets the manager for the same table the grid is bound to, so its Position
                // follows the grid's current row.
                m_BindManager = this.BindingContext[this.ConditionSource];
                m_BindManager.PositionChanged += new EventHandler(m_BindManager_PositionChanged);
                m_BindManager_PositionChanged(null, null);
            }
            catch (Exception err)
            {
                UMessageBox.Exception(err);
            }
        }

        /// <summary>
        /// 获取功能名称
        /// </summary>
        private string GetFunctionName(FunctionNames myFun)
        {
            // Uses the same resource strings as FunctionSource, so the FunctionName text in
            // preloaded rows matches the function combo's items. An unknown value yields null.
            switch (myFun)
            {
                case FunctionNames.Sum: { return ResourcesEx.H_036; }
                case FunctionNames.Max: { return ResourcesEx.H_037; }
                case FunctionNames.Min: { return ResourcesEx.H_038; }
                case FunctionNames.Avg: { return ResourcesEx.H_039; }
                default: return null;
            }
        }

        /// <summary>
        /// 绑定功能选择下拉列表
        /// </summary>
        private void BindFunctionSource()
        {
            t_cmb_Function.ValueMember = "Function";
            t_cmb_Function.DisplayMember = "FunctionName";
            t_cmb_Function.DataSource = this.FunctionSource;
            // Index 0 is the Sum row of FunctionSource.
            t_cmb_Function.SelectedIndex = 0;
        }

        /// <summary>
        /// 创建列名下拉列表源数据
        /// </summary>
        private void CreateColumnSource()
        {
            // With no StdStatistics, the column combo is left unbound and empty.
            if (this.StdStatistics == null) return;
            foreach (UStatisticsItem myItem in this.StdStatistics)
                this.ColumnSource.Rows.Add(new object[] { myItem.ColumnName, myItem.ColumnTitle });

            t_cmb_Column.ValueMember = "ColumnName";
            t_cmb_Column.DisplayMember = "ColumnTitle";
            t_cmb_Column.DataSource = this.ColumnSource;
            // An empty list leaves nothing selected, so the new rows of t_btn_Add_Click get no
            // column.
            if (this.ColumnSource.Rows.Count > 0) t_cmb_Column.SelectedIndex = 0;
        }

        /// <summary>
        /// 绑定统计设置现有条件
        /// </summary>
        private void BindConditionSource()
        {
            // Only the four display columns are given a header and width. The key columns
            // ColumnName and FunctionType are not listed here.
            DataGridViewStyleConfig myConfig = new DataGridViewStyleConfig();
            myConfig.ShowColumnMenu = false;
            myConfig.EndColumnAutoSize = true;
            myConfig.Add("ColumnTitle", "选择列名", 161);
            myConfig.Add("FunctionName", "计算函数", 86);
            myConfig.Add("Accuracy", "小数位数", 73);
            myConfig.Add("SuffixText", "后缀文字", 120);

            //数据初始化
            if (this.UserStatistics != null)
            {
                foreach (UStatisticsItem myItem in this.UserStatistics)
                {
                    // Single quotes are doubled for the filter expression, so O'Neil becomes
                    // 'O''Neil', and a null name becomes empty. Entries whose column isn't in
                    // StdStatistics are dropped.
                    DataRow[] rs = this.ColumnSource.Select(string.Format("ColumnName='{0}'", (myItem.ColumnName ?? string.Empty).Replace("'", "''")));
                    if (rs.Length == 0) continue;
                    DataRow r = this.ConditionSource.NewRow();
                    // Index 1 is ColumnTitle, so the title shown comes from the standard list
                    // rather than from the user item.
                    r["ColumnTitle"] = rs[0][1];
                    r["FunctionName"] = GetFunctionName(myItem.FunctionType);
                    r["Accuracy"] = myItem.Accuracy;
                    r["SuffixText"] = myItem.SuffixText;
                    r["ColumnName"] = myItem.ColumnName;
                    r["FunctionType"] = myItem.FunctionType;
                    this.ConditionSource.Rows.Add(r);
                }
            }

            //数据绑定
            myConfig.BindSource = this.ConditionSource;
            // Assigning the config binds the grid to ConditionSource; InitOptionForm gets the
            // binding manager for that table next.
            t_dgv_Condition.BindGridStyle = myConfig;
        }
        #endregion 窗口设置


        #region 组件设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.uGroupBox1 = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_SuffixText = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_dgv_Condition = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_num_Accuracy = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.t_cmb_Function = new BRIRITOR.UStyle.UComboBox(this.components);
            this.t_cmb_Column = new BRIRITOR.UStyle.UComboBox(this.components);
            this.t_lbl_Tip = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lb_Operator = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lb_Column = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Delete = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Add = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_OK = new BRIRITOR.UStyle.UButton(this.components);
            this.uGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Condition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_Accuracy)).BeginInit();
            this.SuspendLayout();
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.uGroupBox1.CaptionRightSpace = 5;
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font("幼圆", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_txt_SuffixText);
            this.uGroupBox1.Controls.Add(this.t_dgv_Condition);
            this.uGroupBox1.Controls.Add(this.t_num_Accuracy);
            this.uGroupBox1.Controls.Add(this.t_cmb_Function);
            this.uGroupBox1.Controls.Add(this.t_cmb_Column);
            this.uGroupBox1.Controls.Add(this.t_lbl_Tip);
            this.uGroupBox1.Controls.Add(this.uLabel2);
            this.uGroupBox1.Controls.Add(this.uLabel1);
            this.uGroupBox1.Controls.Add(this.t_lb_Operator);
            this.uGroupBox1.Controls.Add(this.t_lb_Column);
            this.uGroupBox1.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.uGroupBox1.Location = new System.Drawing.Point(8, 46);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new System.Drawing.Size(442, 284);
            this.uGroupBox1.TabIndex = 0;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "设置";
            // 
            // t_txt_SuffixText
            // 
            this.t_txt_SuffixText.BackColor = System.Drawing.Color.White;
            this.t_txt_SuffixText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_SuffixText.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_SuffixText.Location = new System.Drawing.Point(334, 38);
            this.t_txt_SuffixText.Name = "t_txt_SuffixText";
            this.t_txt_SuffixText.Size = new System.Drawing.Size(100, 21);
            this.t_txt_SuffixText.TabIndex = 14;
            this.t_txt_SuffixText.TextChanged += new System.EventHandler(this.t_txt_SuffixText_TextChanged);
            // 
            // t_dgv_Condition
            // 
            this.t_dgv_Condition.AllowFilter = false;
            this.t_dgv_Condition.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dgv_Condition.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dgv_Condition.BackgroundColor = System.Drawing.Color.White;
            this.t_dgv_Condition.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("幼圆", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dgv_Condition.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dgv_Condition.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.t_dgv_Condition.ExcelExportConfig = null;
            this.t_dgv_Condition.Location = new System.Drawing.Point(10, 64);
            this.t_dgv_Condition.Name = "t_dgv_Condition";
            this.t_dgv_Condition.RowHeadersVisible = false;
            this.t_dgv_Condition.RowHeadersWidth = 24;
            this.t_dgv_Condition.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dgv_Condition.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dgv_Condition.RowTemplate.Height = 23;
            this.t_dgv_Condition.Size = new System.Drawing.Size(424, 214);
            this.t_dgv_Condition.TabIndex = 12;
            // 
            // t_num_Accuracy
            // 
            this.t_num_Accuracy.BackColor = System.Drawing.Color.White;
            this.t_num_Accuracy.Location = new System.Drawing.Point(263, 38);
            this.t_num_Accuracy.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.t_num_Accuracy.Name = "t_num_Accuracy";
            this.t_num_Accuracy.Size = new System.Drawing.Size(65, 21);
            this.t_num_Accuracy.TabIndex = 8;
            this.t_num_Accuracy.ValueChanged += new System.EventHandler(this.t_num_Accuracy_ValueChanged);
            this.t_num_Accuracy.Leave += new System.EventHandler(this.t_num_Accuracy_Leave);
            // 
            // t_cmb_Function
            // 
            this.t_cmb_Function.BackColor = System.Drawing.Color.White;
            this.t_cmb_Function.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_Function.DropMenuHeight = 106;
            this.t_cmb_Function.FormattingEnabled = true;
            this.t_cmb_Function.GoToNextControlByEnter = true;
            this.t_cmb_Function.IntegralHeight = false;
            this.t_cmb_Function.Location = new System.Drawing.Point(175, 38);
            this.t_cmb_Function.Name = "t_cmb_Function";
            this.t_cmb_Function.SelectedRecord = null;
            this.t_cmb_Function.Size = new System.Drawing.Size(80, 20);
            this.t_cmb_Function.TabIndex = 6;
            this.t_cmb_Function.SelectedIndexChanged += new System.EventHandler(this.t_cmb_Function_SelectedIndexChanged);
            // 
            // t_cmb_Column
            // 
            this.t_cmb_Column.BackColor = System.Drawing.Color.White;
            this.t_cmb_Column.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_Column.DropMenuHeight = 106;
            this.t_cmb_Column.FormattingEnabled = true;
            this.t_cmb_Column.GoToNextControlByEnter = true;
            this.t_cmb_Column.IntegralHeight = false;
            this.t_cmb_Column.Location = new System.Drawing.Point(11, 38);
            this.t_cmb_Column.Name = "t_cmb_Column";
            this.t_cmb_Column.SelectedRecord = null;
            this.t_cmb_Column.Size = new System.Drawing.Size(157, 20);
            this.t_cmb_Column.TabIndex = 4;
            this.t_cmb_Column.SelectedIndexChanged += new System.EventHandler(this.t_cmb_Column_SelectedIndexChanged);
            // 
            // t_lbl_Tip
            // 
            this.t_lbl_Tip.AutoSize = true;
            this.t_lbl_Tip.BackColor = System.Drawing.Color.White;
            this.t_lbl_Tip.ForeColor = System.Drawing.Color.Red;
            this.t_lbl_Tip.Location = new System.Drawing.Point(169, 162);
            this.t_lbl_Tip.Name = "t_lbl_Tip";
            this.t_lbl_Tip.Size = new System.Drawing.Size(101, 12);
            this.t_lbl_Tip.TabIndex = 15;
            this.t_lbl_Tip.Text = "无可设置统计项";
            this.t_lbl_Tip.Visible = false;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(357, 21);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 13;
            this.uLabel2.Text = "后缀文字";
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(270, 21);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 9;
            this.uLabel1.Text = "小数位数";
            // 
            // t_lb_Operator
            // 
            this.t_lb_Operator.AutoSize = true;
            this.t_lb_Operator.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_Operator.Location = new System.Drawing.Point(189, 21);
            this.t_lb_Operator.Name = "t_lb_Operator";
            this.t_lb_Operator.Size = new System.Drawing.Size(53, 12);
            this.t_lb_Operator.TabIndex = 7;
            this.t_lb_Operator.Text = "计算函数";
            // 
            // t_lb_Column
            // 
            this.t_lb_Column.AutoSize = true;
            this.t_lb_Column.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_Column.Location = new System.Drawing.Point(61, 21);
            this.t_lb_Column.Name = "t_lb_Column";
            this.t_lb_Column.Size = new System.Drawing.Size(53, 12);
            this.t_lb_Column.TabIndex = 5;
            this.t_lb_Column.Text = "选择列名";
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Delete.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Delete.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Delete.Location = new System.Drawing.Point(456, 82);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Delete.TabIndex = 5;
            this.t_btn_Delete.Text = "删除(&D)";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new System.EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Add.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Add.Location = new System.Drawing.Point(456, 53);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Add.TabIndex = 4;
            this.t_btn_Add.Text = "添加(&A)";
            this.t_btn_Add.UseVisualStyleBackColor = false;
            this.t_btn_Add.Click += new System.EventHandler(this.t_btn_Add_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(456, 300);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 7;
            this.t_btn_Cancel.Text = "取消(&C)";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_OK.Location = new System.Drawing.Point(456, 271);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(65, 23);
            this.t_btn_OK.TabIndex = 6;
            this.t_btn_OK.Text = "确定(&O)";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // UStatisticsOptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(533, 339);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_btn_Add);
            this.Controls.Add(this.uGroupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UStatisticsOptionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "统计设置";
            this.uGroupBox1.ResumeLayout(false);
            this.uGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Condition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_Accuracy)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
