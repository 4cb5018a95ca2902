namespace BRIRITOR.CysaRel.Forms.BizTemplate
{
    partial class FrmTemplateManage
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

        #region Windows 窗体设计器生成的代码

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
            this.t_dge_Template = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_btn_Delete = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Enter = new BRIRITOR.UStyle.UButton(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_Template)).BeginInit();
            this.SuspendLayout();
            // 
            // t_dge_Template
            // 
            this.t_dge_Template.AllowFilter = false;
            this.t_dge_Template.AllowUserToAddRows = false;
            this.t_dge_Template.AllowUserToDeleteRows = false;
            this.t_dge_Template.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dge_Template.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dge_Template.BackgroundColor = System.Drawing.Color.White;
            this.t_dge_Template.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dge_Template.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dge_Template.ColumnHeadersHeight = 32;
            this.t_dge_Template.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dge_Template.ExcelExportConfig = null;
            this.t_dge_Template.Location = new System.Drawing.Point(12, 46);
            this.t_dge_Template.Name = "t_dge_Template";
            this.t_dge_Template.RowHeadersWidth = 24;
            this.t_dge_Template.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dge_Template.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dge_Template.RowTemplate.Height = 23;
            this.t_dge_Template.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.t_dge_Template.Size = new System.Drawing.Size(517, 316);
            this.t_dge_Template.TabIndex = 0;
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Delete.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Delete.Location = new System.Drawing.Point(392, 368);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Delete.TabIndex = 1;
            this.t_btn_Delete.Text = "删除(&D) ";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new System.EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Enter.Location = new System.Drawing.Point(464, 368);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Enter.TabIndex = 2;
            this.t_btn_Enter.Text = "关闭(&C) ";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // FrmTemplateManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 400);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_dge_Template);
            this.Name = "FrmTemplateManage";
            this.Text = "模板管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmTemplateManage_FormClosing);
            this.Load += new System.EventHandler(this.FrmTemplateManage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_Template)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private UStyle.UDataGridViewExtend t_dge_Template;
        private UStyle.UButton t_btn_Delete;
        private UStyle.UButton t_btn_Enter;
    }
}
