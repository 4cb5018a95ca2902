namespace BRIRITOR.UStyle
{
    partial class UAdvancedQuery
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.t_gb_Advanced = new UGroupBox(this.components);
            this.t_lb_Value = new ULabel(this.components);
            this.t_txt_Value = new UTextBox(this.components);
            this.t_lb_Operator = new ULabel(this.components);
            this.t_cmb_Operator = new UComboBox(this.components);
            this.t_lb_Column = new ULabel(this.components);
            this.t_cmb_Column = new UComboBox(this.components);
            this.t_cmb_Relation = new UComboBox(this.components);
            this.t_lb_Relation = new ULabel(this.components);
            this.t_pl_Advanced = new UPanel(this.components);
            this.t_dgv_Condition = new UDataGridViewExtend(this.components);
            this.t_btn_Add = new UButton(this.components);
            this.t_btn_Delete = new UButton(this.components);
            this.t_gb_Advanced.SuspendLayout();
            this.t_pl_Advanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Condition)).BeginInit();
            this.SuspendLayout();
            // 
            // t_gb_Advanced
            // 
            this.t_gb_Advanced.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gb_Advanced.Controls.Add(this.t_lb_Value);
            this.t_gb_Advanced.Controls.Add(this.t_txt_Value);
            this.t_gb_Advanced.Controls.Add(this.t_lb_Operator);
            this.t_gb_Advanced.Controls.Add(this.t_cmb_Operator);
            this.t_gb_Advanced.Controls.Add(this.t_lb_Column);
            this.t_gb_Advanced.Controls.Add(this.t_cmb_Column);
            this.t_gb_Advanced.Controls.Add(this.t_cmb_Relation);
            this.t_gb_Advanced.Controls.Add(this.t_lb_Relation);
            this.t_gb_Advanced.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_gb_Advanced.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_gb_Advanced.Location = new System.Drawing.Point(0, 0);
            this.t_gb_Advanced.Name = "t_gb_Advanced";
            this.t_gb_Advanced.Size = new System.Drawing.Size(427, 60);
            this.t_gb_Advanced.TabIndex = 0;
            this.t_gb_Advanced.TabStop = false;
            this.t_gb_Advanced.Text = "查询条件";
            // 
            // t_lb_Value
            // 
            this.t_lb_Value.AutoSize = true;
            this.t_lb_Value.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_Value.Location = new System.Drawing.Point(361, 19);
            this.t_lb_Value.Name = "t_lb_Value";
            this.t_lb_Value.Size = new System.Drawing.Size(17, 12);
            this.t_lb_Value.TabIndex = 7;
            this.t_lb_Value.Text = "值";
            // 
            // t_txt_Value
            // 
            this.t_txt_Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_txt_Value.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Value.GoToNextControlByEnter = true;
            this.t_txt_Value.Location = new System.Drawing.Point(313, 35);
            this.t_txt_Value.Name = "t_txt_Value";
            this.t_txt_Value.Size = new System.Drawing.Size(108, 21);
            this.t_txt_Value.TabIndex = 4;
            this.t_txt_Value.TextChanged += new System.EventHandler(this.t_txt_Value_TextChanged);
            // 
            // t_lb_Operator
            // 
            this.t_lb_Operator.AutoSize = true;
            this.t_lb_Operator.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_Operator.Location = new System.Drawing.Point(250, 18);
            this.t_lb_Operator.Name = "t_lb_Operator";
            this.t_lb_Operator.Size = new System.Drawing.Size(41, 12);
            this.t_lb_Operator.TabIndex = 5;
            this.t_lb_Operator.Text = "运算";
            // 
            // t_cmb_Operator
            // 
            this.t_cmb_Operator.BackColor = System.Drawing.Color.White;
            this.t_cmb_Operator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_Operator.DropMenuHeight = 106;
            this.t_cmb_Operator.FormattingEnabled = true;
            this.t_cmb_Operator.GoToNextControlByEnter = true;
            this.t_cmb_Operator.IntegralHeight = false;
            this.t_cmb_Operator.Location = new System.Drawing.Point(230, 35);
            this.t_cmb_Operator.Name = "t_cmb_Operator";
            this.t_cmb_Operator.Size = new System.Drawing.Size(80, 20);
            this.t_cmb_Operator.TabIndex = 3;
            this.t_cmb_Operator.SelectedIndexChanged += new System.EventHandler(this.t_cmb_Operator_SelectedIndexChanged);
            // 
            // t_lb_Column
            // 
            this.t_lb_Column.AutoSize = true;
            this.t_lb_Column.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_Column.Location = new System.Drawing.Point(128, 18);
            this.t_lb_Column.Name = "t_lb_Column";
            this.t_lb_Column.Size = new System.Drawing.Size(29, 12);
            this.t_lb_Column.TabIndex = 3;
            this.t_lb_Column.Text = "列名";
            // 
            // t_cmb_Column
            // 
            this.t_cmb_Column.BackColor = System.Drawing.Color.White;
            this.t_cmb_Column.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_Column.DropMenuHeight = 106;
            this.t_cmb_Column.FormattingEnabled = true;
            this.t_cmb_Column.GoToNextControlByEnter = true;
            this.t_cmb_Column.IntegralHeight = false;
            this.t_cmb_Column.Location = new System.Drawing.Point(67, 35);
            this.t_cmb_Column.Name = "t_cmb_Column";
            this.t_cmb_Column.Size = new System.Drawing.Size(157, 20);
            this.t_cmb_Column.TabIndex = 2;
            this.t_cmb_Column.SelectedIndexChanged += new System.EventHandler(this.t_cmb_Column_SelectedIndexChanged);
            // 
            // t_cmb_Relation
            // 
            this.t_cmb_Relation.BackColor = System.Drawing.Color.White;
            this.t_cmb_Relation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_Relation.DropMenuHeight = 106;
            this.t_cmb_Relation.FormattingEnabled = true;
            this.t_cmb_Relation.GoToNextControlByEnter = true;
            this.t_cmb_Relation.IntegralHeight = false;
            this.t_cmb_Relation.Location = new System.Drawing.Point(8, 35);
            this.t_cmb_Relation.Name = "t_cmb_Relation";
            this.t_cmb_Relation.Size = new System.Drawing.Size(53, 20);
            this.t_cmb_Relation.TabIndex = 1;
            this.t_cmb_Relation.SelectedIndexChanged += new System.EventHandler(this.t_cmb_Relation_SelectedIndexChanged);
            // 
            // t_lb_Relation
            // 
            this.t_lb_Relation.AutoSize = true;
            this.t_lb_Relation.BackColor = System.Drawing.Color.Transparent;
            this.t_lb_Relation.Location = new System.Drawing.Point(15, 18);
            this.t_lb_Relation.Name = "t_lb_Relation";
            this.t_lb_Relation.Size = new System.Drawing.Size(41, 12);
            this.t_lb_Relation.TabIndex = 0;
            this.t_lb_Relation.Text = "关系";
            // 
            // t_pl_Advanced
            // 
            this.t_pl_Advanced.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_pl_Advanced.Controls.Add(this.t_dgv_Condition);
            this.t_pl_Advanced.Controls.Add(this.t_gb_Advanced);
            this.t_pl_Advanced.Location = new System.Drawing.Point(0, 0);
            this.t_pl_Advanced.Name = "t_pl_Advanced";
            this.t_pl_Advanced.Size = new System.Drawing.Size(427, 253);
            this.t_pl_Advanced.TabIndex = 1;
            // 
            // t_dgv_Condition
            // 
            this.t_dgv_Condition.AllowFilter = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dgv_Condition.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dgv_Condition.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_dgv_Condition.BackgroundColor = System.Drawing.Color.White;
            this.t_dgv_Condition.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dgv_Condition.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dgv_Condition.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.t_dgv_Condition.ExcelExportConfig = null;
            this.t_dgv_Condition.Location = new System.Drawing.Point(0, 62);
            this.t_dgv_Condition.Name = "t_dgv_Condition";
            this.t_dgv_Condition.RowHeadersWidth = 24;
            this.t_dgv_Condition.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dgv_Condition.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dgv_Condition.RowTemplate.Height = 23;
            this.t_dgv_Condition.Size = new System.Drawing.Size(427, 191);
            this.t_dgv_Condition.TabIndex = 1;
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Add.Location = new System.Drawing.Point(436, 8);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Add.TabIndex = 2;
            this.t_btn_Add.Text = "添加";
            this.t_btn_Add.UseVisualStyleBackColor = false;
            this.t_btn_Add.Click += new System.EventHandler(this.t_btn_Add_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Delete.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Delete.Location = new System.Drawing.Point(436, 37);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Delete.TabIndex = 3;
            this.t_btn_Delete.Text = "删除";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new System.EventHandler(this.t_btn_Delete_Click);
            // 
            // UAdvancedQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_btn_Add);
            this.Controls.Add(this.t_pl_Advanced);
            this.Name = "UAdvancedQuery";
            this.Size = new System.Drawing.Size(505, 253);
            this.t_gb_Advanced.ResumeLayout(false);
            this.t_gb_Advanced.PerformLayout();
            this.t_pl_Advanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Condition)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private UGroupBox t_gb_Advanced;
        private UPanel t_pl_Advanced;
        private UDataGridViewExtend t_dgv_Condition;
        private UButton t_btn_Add;
        private UButton t_btn_Delete;
        private UComboBox t_cmb_Relation;
        private ULabel t_lb_Relation;
        private UComboBox t_cmb_Column;
        private ULabel t_lb_Column;
        private UComboBox t_cmb_Operator;
        private ULabel t_lb_Value;
        private UTextBox t_txt_Value;
        private ULabel t_lb_Operator;
    }
}
