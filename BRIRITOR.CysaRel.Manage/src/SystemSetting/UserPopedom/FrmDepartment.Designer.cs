namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    partial class FrmDepartment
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_tvw_Department = new BRIRITOR.UStyle.UTreeView(this.components);
            this.uGroupBox1 = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_Remark = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_DepartmentName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Add = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Delete = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Save = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_OK = new BRIRITOR.UStyle.UButton(this.components);
            this.uGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_tvw_Department
            // 
            this.t_tvw_Department.BackColor = System.Drawing.Color.White;
            this.t_tvw_Department.Location = new System.Drawing.Point(13, 47);
            this.t_tvw_Department.Name = "t_tvw_Department";
            this.t_tvw_Department.Size = new System.Drawing.Size(452, 289);
            this.t_tvw_Department.TabIndex = 0;
            this.t_tvw_Department.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.t_tvw_Department_BeforeSelect);
            this.t_tvw_Department.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.t_tvw_Department_AfterSelect);
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_txt_Remark);
            this.uGroupBox1.Controls.Add(this.uLabel3);
            this.uGroupBox1.Controls.Add(this.t_txt_DepartmentName);
            this.uGroupBox1.Controls.Add(this.uLabel2);
            this.uGroupBox1.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.uGroupBox1.Location = new System.Drawing.Point(14, 345);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new System.Drawing.Size(451, 100);
            this.uGroupBox1.TabIndex = 1;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "";
            // 
            // t_txt_Remark
            // 
            this.t_txt_Remark.BackColor = System.Drawing.Color.White;
            this.t_txt_Remark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Remark.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Remark.Location = new System.Drawing.Point(75, 49);
            this.t_txt_Remark.Multiline = true;
            this.t_txt_Remark.Name = "t_txt_Remark";
            this.t_txt_Remark.Size = new System.Drawing.Size(352, 41);
            this.t_txt_Remark.TabIndex = 5;
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(40, 53);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(29, 12);
            this.uLabel3.TabIndex = 4;
            this.uLabel3.Text = "";
            // 
            // t_txt_DepartmentName
            // 
            this.t_txt_DepartmentName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_DepartmentName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_DepartmentName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_DepartmentName.Location = new System.Drawing.Point(75, 20);
            this.t_txt_DepartmentName.MustInput = true;
            this.t_txt_DepartmentName.Name = "t_txt_DepartmentName";
            this.t_txt_DepartmentName.Size = new System.Drawing.Size(193, 21);
            this.t_txt_DepartmentName.TabIndex = 3;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(16, 25);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 2;
            this.uLabel2.Text = "";
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Add.Location = new System.Drawing.Point(116, 453);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Add.TabIndex = 3;
            this.t_btn_Add.Text = "";
            this.t_btn_Add.UseVisualStyleBackColor = false;
            this.t_btn_Add.Click += new System.EventHandler(this.t_btn_Add_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Delete.Location = new System.Drawing.Point(187, 453);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Delete.TabIndex = 4;
            this.t_btn_Delete.Text = "";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new System.EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Save
            // 
            this.t_btn_Save.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Save.Location = new System.Drawing.Point(258, 453);
            this.t_btn_Save.Name = "t_btn_Save";
            this.t_btn_Save.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Save.TabIndex = 5;
            this.t_btn_Save.Text = "";
            this.t_btn_Save.UseVisualStyleBackColor = false;
            this.t_btn_Save.Click += new System.EventHandler(this.t_btn_Save_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.Location = new System.Drawing.Point(400, 453);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 6;
            this.t_btn_Cancel.Text = "";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.Location = new System.Drawing.Point(329, 453);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(65, 23);
            this.t_btn_OK.TabIndex = 7;
            this.t_btn_OK.Text = "";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // FrmDepartment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(478, 488);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Save);
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_btn_Add);
            this.Controls.Add(this.uGroupBox1);
            this.Controls.Add(this.t_tvw_Department);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDepartment";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDepartment_FormClosing);
            this.Load += new System.EventHandler(this.FrmDepartment_Load);
            this.uGroupBox1.ResumeLayout(false);
            this.uGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UTreeView t_tvw_Department;
        private BRIRITOR.UStyle.UGroupBox uGroupBox1;
        private BRIRITOR.UStyle.UTextBox t_txt_DepartmentName;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UTextBox t_txt_Remark;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.UButton t_btn_Add;
        private BRIRITOR.UStyle.UButton t_btn_Delete;
        private BRIRITOR.UStyle.UButton t_btn_Save;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private BRIRITOR.UStyle.UButton t_btn_OK;
    }
}
