/*
 * Designer-generated part that creates the child controls, sets their layout and wires their
 * events, and releases the component container on disposal.
 */
namespace BRIRITOR.CysaRel.Manage.SystemSetting.LocalCode
{
	internal partial class UecCodeManage
	{
        #region Windows Form Designer generated code

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call; base.Dispose always runs
            // afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BRIRITOR.UStyle.ControlEx.TextDisplayFormat textDisplayFormat1 = new BRIRITOR.UStyle.ControlEx.TextDisplayFormat();
            BRIRITOR.UStyle.ControlEx.TextSearchFormat textSearchFormat1 = new BRIRITOR.UStyle.ControlEx.TextSearchFormat();
            BRIRITOR.UStyle.ControlEx.CustomSearch customSearch1 = new BRIRITOR.UStyle.ControlEx.CustomSearch();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.t_gb_Rule = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_num_StartNumber = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.uLabel5 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_cmt_RuleModule = new BRIRITOR.UStyle.UComboBoxTree(this.components);
            this.uLabel4 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_cmb_RuleType = new BRIRITOR.UStyle.UComboBox(this.components);
            this.t_num_NumberLength = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_CodePrefix = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dge_RuleList = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_btn_Save = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Add = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Delete = new BRIRITOR.UStyle.UButton(this.components);
            this.uPanel1 = new BRIRITOR.UStyle.UPanel(this.components);
            this.uLabel6 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_gb_Rule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_StartNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_NumberLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_RuleList)).BeginInit();
            this.uPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_gb_Rule
            // 
            this.t_gb_Rule.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gb_Rule.Controls.Add(this.t_num_StartNumber);
            this.t_gb_Rule.Controls.Add(this.uLabel5);
            this.t_gb_Rule.Controls.Add(this.t_cmt_RuleModule);
            this.t_gb_Rule.Controls.Add(this.uLabel4);
            this.t_gb_Rule.Controls.Add(this.t_cmb_RuleType);
            this.t_gb_Rule.Controls.Add(this.t_num_NumberLength);
            this.t_gb_Rule.Controls.Add(this.uLabel3);
            this.t_gb_Rule.Controls.Add(this.t_txt_CodePrefix);
            this.t_gb_Rule.Controls.Add(this.uLabel2);
            this.t_gb_Rule.Controls.Add(this.uLabel1);
            this.t_gb_Rule.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.t_gb_Rule.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.RegionBorder;
            this.t_gb_Rule.Location = new System.Drawing.Point(0, 384);
            this.t_gb_Rule.Name = "t_gb_Rule";
            this.t_gb_Rule.Size = new System.Drawing.Size(658, 83);
            this.t_gb_Rule.TabIndex = 2;
            this.t_gb_Rule.TabStop = false;
            this.t_gb_Rule.Text = "规则属性";
            // 
            // t_num_StartNumber
            // 
            this.t_num_StartNumber.BackColor = System.Drawing.Color.White;
            this.t_num_StartNumber.Location = new System.Drawing.Point(545, 51);
            this.t_num_StartNumber.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.t_num_StartNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.t_num_StartNumber.Name = "t_num_StartNumber";
            this.t_num_StartNumber.Size = new System.Drawing.Size(72, 21);
            this.t_num_StartNumber.TabIndex = 14;
            this.t_num_StartNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // uLabel5
            // 
            this.uLabel5.AutoSize = true;
            this.uLabel5.BackColor = System.Drawing.Color.Transparent;
            this.uLabel5.Location = new System.Drawing.Point(462, 55);
            this.uLabel5.Name = "uLabel5";
            this.uLabel5.Size = new System.Drawing.Size(77, 12);
            this.uLabel5.TabIndex = 13;
            this.uLabel5.Text = "起始号码(≥)";
            // 
            // t_cmt_RuleModule
            // 
            this.t_cmt_RuleModule.BackColor = System.Drawing.Color.White;
            this.t_cmt_RuleModule.DisplayMember = null;
            this.t_cmt_RuleModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_cmt_RuleModule.ExContainerLocation = BRIRITOR.UStyle.Model.ExContainerLocations.Bottom;
            this.t_cmt_RuleModule.ExtendContainer = null;
            this.t_cmt_RuleModule.FormattingEnabled = true;
            this.t_cmt_RuleModule.Location = new System.Drawing.Point(82, 23);
            this.t_cmt_RuleModule.MaxLength = 32767;
            this.t_cmt_RuleModule.Name = "t_cmt_RuleModule";
            this.t_cmt_RuleModule.OnDropMenuVisibleChanged = null;
            this.t_cmt_RuleModule.Size = new System.Drawing.Size(196, 20);
            this.t_cmt_RuleModule.TabIndex = 12;
            textDisplayFormat1.EndChar = ' ';
            textDisplayFormat1.FormatString = null;
            textDisplayFormat1.StartChar = ' ';
            this.t_cmt_RuleModule.TextDisplayFormat = textDisplayFormat1;
            customSearch1.IncludeSearchFields = null;
            customSearch1.LeftIncludeSearchFields = null;
            textSearchFormat1.CustomSearchMode = customSearch1;
            textSearchFormat1.SearchFields = null;
            textSearchFormat1.TextSearchMode = BRIRITOR.UStyle.Model.TextSearchModes.LeftInclude;
            this.t_cmt_RuleModule.TextSearchFormat = textSearchFormat1;
            this.t_cmt_RuleModule.ValueMember = null;
            // 
            // uLabel4
            // 
            this.uLabel4.AutoSize = true;
            this.uLabel4.BackColor = System.Drawing.Color.Transparent;
            this.uLabel4.Location = new System.Drawing.Point(22, 27);
            this.uLabel4.Name = "uLabel4";
            this.uLabel4.Size = new System.Drawing.Size(53, 12);
            this.uLabel4.TabIndex = 11;
            this.uLabel4.Text = "适用模块";
            // 
            // t_cmb_RuleType
            // 
            this.t_cmb_RuleType.BackColor = System.Drawing.Color.White;
            this.t_cmb_RuleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_RuleType.DropMenuHeight = 106;
            this.t_cmb_RuleType.FormattingEnabled = true;
            this.t_cmb_RuleType.IntegralHeight = false;
            this.t_cmb_RuleType.Location = new System.Drawing.Point(371, 23);
            this.t_cmb_RuleType.Name = "t_cmb_RuleType";
            this.t_cmb_RuleType.SelectedRecord = null;
            this.t_cmb_RuleType.Size = new System.Drawing.Size(246, 20);
            this.t_cmb_RuleType.TabIndex = 9;
            this.t_cmb_RuleType.SelectedIndexChanged += new System.EventHandler(this.t_cmb_RuleType_SelectedIndexChanged);
            // 
            // t_num_NumberLength
            // 
            this.t_num_NumberLength.BackColor = System.Drawing.Color.White;
            this.t_num_NumberLength.Location = new System.Drawing.Point(371, 51);
            this.t_num_NumberLength.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.t_num_NumberLength.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.t_num_NumberLength.Name = "t_num_NumberLength";
            this.t_num_NumberLength.Size = new System.Drawing.Size(72, 21);
            this.t_num_NumberLength.TabIndex = 8;
            this.t_num_NumberLength.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.t_num_NumberLength.ValueChanged += new System.EventHandler(this.t_num_NumberLength_ValueChanged);
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(300, 55);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(65, 12);
            this.uLabel3.TabIndex = 7;
            this.uLabel3.Text = "编码位数(≥)";
            // 
            // t_txt_CodePrefix
            // 
            this.t_txt_CodePrefix.BackColor = System.Drawing.Color.White;
            this.t_txt_CodePrefix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_CodePrefix.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_CodePrefix.Location = new System.Drawing.Point(82, 51);
            this.t_txt_CodePrefix.MaxLength = 10;
            this.t_txt_CodePrefix.Name = "t_txt_CodePrefix";
            this.t_txt_CodePrefix.Size = new System.Drawing.Size(196, 21);
            this.t_txt_CodePrefix.TabIndex = 6;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(10, 55);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(65, 12);
            this.uLabel2.TabIndex = 5;
            this.uLabel2.Text = "编码前缀(＜)";
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(312, 27);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "规则类型";
            // 
            // t_dge_RuleList
            // 
            this.t_dge_RuleList.AllowFilter = false;
            this.t_dge_RuleList.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dge_RuleList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dge_RuleList.BackgroundColor = System.Drawing.Color.White;
            this.t_dge_RuleList.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dge_RuleList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dge_RuleList.ColumnHeadersHeight = 32;
            this.t_dge_RuleList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dge_RuleList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_dge_RuleList.ExcelExportConfig = null;
            this.t_dge_RuleList.Location = new System.Drawing.Point(0, 0);
            this.t_dge_RuleList.MultiSelect = false;
            this.t_dge_RuleList.Name = "t_dge_RuleList";
            this.t_dge_RuleList.NewRowHighlight = false;
            this.t_dge_RuleList.RowHeadersWidth = 24;
            this.t_dge_RuleList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dge_RuleList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dge_RuleList.RowTemplate.Height = 23;
            this.t_dge_RuleList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.t_dge_RuleList.Size = new System.Drawing.Size(658, 376);
            this.t_dge_RuleList.TabIndex = 1;
            // 
            // t_btn_Save
            // 
            this.t_btn_Save.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Save.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Save.Location = new System.Drawing.Point(481, 11);
            this.t_btn_Save.Name = "t_btn_Save";
            this.t_btn_Save.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Save.TabIndex = 3;
            this.t_btn_Save.Text = "保  存";
            this.t_btn_Save.UseVisualStyleBackColor = false;
            this.t_btn_Save.Click += new System.EventHandler(this.t_btn_Save_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(552, 11);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 4;
            this.t_btn_Cancel.Text = "放  弃";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Add.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Add.Location = new System.Drawing.Point(339, 11);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Add.TabIndex = 5;
            this.t_btn_Add.Text = "新  建";
            this.t_btn_Add.UseVisualStyleBackColor = false;
            this.t_btn_Add.Click += new System.EventHandler(this.t_btn_Add_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Delete.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Delete.Location = new System.Drawing.Point(410, 11);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Delete.TabIndex = 6;
            this.t_btn_Delete.Text = "删  除";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new System.EventHandler(this.t_btn_Delete_Click);
            // 
            // uPanel1
            // 
            this.uPanel1.Controls.Add(this.t_btn_Cancel);
            this.uPanel1.Controls.Add(this.t_btn_Delete);
            this.uPanel1.Controls.Add(this.t_btn_Save);
            this.uPanel1.Controls.Add(this.t_btn_Add);
            this.uPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uPanel1.Location = new System.Drawing.Point(0, 467);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new System.Drawing.Size(658, 45);
            this.uPanel1.TabIndex = 7;
            // 
            // uLabel6
            // 
            this.uLabel6.BackColor = System.Drawing.Color.Transparent;
            this.uLabel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uLabel6.Location = new System.Drawing.Point(0, 376);
            this.uLabel6.Name = "uLabel6";
            this.uLabel6.Size = new System.Drawing.Size(658, 8);
            this.uLabel6.TabIndex = 8;
            // 
            // UecCodeManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_dge_RuleList);
            this.Controls.Add(this.uLabel6);
            this.Controls.Add(this.t_gb_Rule);
            this.Controls.Add(this.uPanel1);
            this.Name = "UecCodeManage";
            this.Size = new System.Drawing.Size(658, 512);
            this.Load += new System.EventHandler(this.UecCodeManage_Load);
            this.t_gb_Rule.ResumeLayout(false);
            this.t_gb_Rule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_StartNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_NumberLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_RuleList)).EndInit();
            this.uPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
	}
}
