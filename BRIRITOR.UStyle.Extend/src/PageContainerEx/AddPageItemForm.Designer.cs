namespace BRIRITOR.UStyle.PageContainerEx
{
    partial class AddPageItemForm
    {
        /// <summary>
        /// 设计器所需的变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BRIRITOR.UStyle.URadioButton t_rdbWord;
        private BRIRITOR.UStyle.URadioButton t_rdbDirectory;
        private BRIRITOR.UStyle.UGroupBox t_gbInfo;
        private BRIRITOR.UStyle.UTextBox t_txtDescrible;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UTextBox t_txtTitle;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.UButton t_btnBrowse;
        private BRIRITOR.UStyle.ULabel t_lblCmd;
        private System.Windows.Forms.PictureBox t_pbImage;
        private BRIRITOR.UStyle.URadioButton t_rdbWebSite;
        private BRIRITOR.UStyle.URadioButton t_rdbProgram;
        private BRIRITOR.UStyle.UTextBox t_txtCmd;
        private BRIRITOR.UStyle.UButton t_btnSelected;
        private BRIRITOR.UStyle.UButton t_btnEnter;
        private BRIRITOR.UStyle.UButton t_btnCancel;
        private System.Windows.Forms.OpenFileDialog t_odfImage;
        private System.Windows.Forms.OpenFileDialog t_ofdSelected;
        private BRIRITOR.UStyle.UGroupBox t_gbCmd;
        private System.Windows.Forms.FolderBrowserDialog t_fbdSelected;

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
            this.t_gbInfo = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_pbImage = new System.Windows.Forms.PictureBox();
            this.t_btnBrowse = new BRIRITOR.UStyle.UButton(this.components);
            this.t_txtDescrible = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txtTitle = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_rdbWebSite = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_btnSelected = new BRIRITOR.UStyle.UButton(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lblCmd = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txtCmd = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_rdbProgram = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_btnEnter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btnCancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_odfImage = new System.Windows.Forms.OpenFileDialog();
            this.t_ofdSelected = new System.Windows.Forms.OpenFileDialog();
            this.t_gbCmd = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_rdbDirectory = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdbWord = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_fbdSelected = new System.Windows.Forms.FolderBrowserDialog();
            this.t_gbInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_pbImage)).BeginInit();
            this.t_gbCmd.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_gbInfo
            // 
            this.t_gbInfo.BackColor = System.Drawing.Color.Transparent;
            this.t_gbInfo.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gbInfo.Controls.Add(this.t_pbImage);
            this.t_gbInfo.Controls.Add(this.t_btnBrowse);
            this.t_gbInfo.Controls.Add(this.t_txtDescrible);
            this.t_gbInfo.Controls.Add(this.uLabel2);
            this.t_gbInfo.Controls.Add(this.t_txtTitle);
            this.t_gbInfo.Controls.Add(this.uLabel1);
            this.t_gbInfo.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.RegionBorder;
            this.t_gbInfo.Location = new System.Drawing.Point(13, 176);
            this.t_gbInfo.Name = "t_gbInfo";
            this.t_gbInfo.Size = new System.Drawing.Size(478, 154);
            this.t_gbInfo.TabIndex = 0;
            this.t_gbInfo.TabStop = false;
            this.t_gbInfo.Text = "A";
            // 
            // t_pbImage
            // 
            this.t_pbImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pbImage.Location = new System.Drawing.Point(321, 20);
            this.t_pbImage.Name = "t_pbImage";
            this.t_pbImage.Size = new System.Drawing.Size(150, 99);
            this.t_pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.t_pbImage.TabIndex = 9;
            this.t_pbImage.TabStop = false;
            // 
            // t_btnBrowse
            // 
            this.t_btnBrowse.BackColor = System.Drawing.Color.Transparent;
            this.t_btnBrowse.Location = new System.Drawing.Point(406, 127);
            this.t_btnBrowse.Name = "t_btnBrowse";
            this.t_btnBrowse.Size = new System.Drawing.Size(65, 23);
            this.t_btnBrowse.TabIndex = 15;
            this.t_btnBrowse.Text = "浏览";
            this.t_btnBrowse.UseVisualStyleBackColor = false;
            this.t_btnBrowse.Click += new System.EventHandler(this.t_btnBrowse_Click);
            // 
            // t_txtDescrible
            // 
            this.t_txtDescrible.BackColor = System.Drawing.Color.White;
            this.t_txtDescrible.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txtDescrible.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txtDescrible.Location = new System.Drawing.Point(56, 47);
            this.t_txtDescrible.MaxLength = 100;
            this.t_txtDescrible.Multiline = true;
            this.t_txtDescrible.Name = "t_txtDescrible";
            this.t_txtDescrible.Size = new System.Drawing.Size(259, 72);
            this.t_txtDescrible.TabIndex = 3;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(21, 50);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(29, 12);
            this.uLabel2.TabIndex = 2;
            this.uLabel2.Text = "描述";
            // 
            // t_txtTitle
            // 
            this.t_txtTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txtTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txtTitle.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txtTitle.Location = new System.Drawing.Point(56, 20);
            this.t_txtTitle.MaxLength = 50;
            this.t_txtTitle.MustInput = true;
            this.t_txtTitle.Name = "t_txtTitle";
            this.t_txtTitle.Size = new System.Drawing.Size(259, 21);
            this.t_txtTitle.TabIndex = 1;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(21, 24);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(29, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "名称";
            // 
            // t_rdbWebSite
            // 
            this.t_rdbWebSite.AutoSize = true;
            this.t_rdbWebSite.BackColor = System.Drawing.Color.Transparent;
            this.t_rdbWebSite.Location = new System.Drawing.Point(109, 20);
            this.t_rdbWebSite.Name = "t_rdbWebSite";
            this.t_rdbWebSite.Size = new System.Drawing.Size(47, 16);
            this.t_rdbWebSite.TabIndex = 7;
            this.t_rdbWebSite.TabStop = true;
            this.t_rdbWebSite.Text = "网址";
            this.t_rdbWebSite.UseVisualStyleBackColor = false;
            // 
            // t_btnSelected
            // 
            this.t_btnSelected.BackColor = System.Drawing.Color.Transparent;
            this.t_btnSelected.Location = new System.Drawing.Point(406, 96);
            this.t_btnSelected.Name = "t_btnSelected";
            this.t_btnSelected.Size = new System.Drawing.Size(65, 23);
            this.t_btnSelected.TabIndex = 11;
            this.t_btnSelected.Text = "选择";
            this.t_btnSelected.UseVisualStyleBackColor = false;
            this.t_btnSelected.Click += new System.EventHandler(this.t_btnSelected_Click);
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(21, 22);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(29, 12);
            this.uLabel3.TabIndex = 6;
            this.uLabel3.Text = "类型";
            // 
            // t_lblCmd
            // 
            this.t_lblCmd.AutoSize = true;
            this.t_lblCmd.BackColor = System.Drawing.Color.Transparent;
            this.t_lblCmd.Location = new System.Drawing.Point(21, 45);
            this.t_lblCmd.Name = "t_lblCmd";
            this.t_lblCmd.Size = new System.Drawing.Size(29, 12);
            this.t_lblCmd.TabIndex = 8;
            this.t_lblCmd.Text = "路径";
            // 
            // t_txtCmd
            // 
            this.t_txtCmd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txtCmd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txtCmd.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txtCmd.Location = new System.Drawing.Point(56, 42);
            this.t_txtCmd.MaxLength = 200;
            this.t_txtCmd.Multiline = true;
            this.t_txtCmd.MustInput = true;
            this.t_txtCmd.Name = "t_txtCmd";
            this.t_txtCmd.ReadOnly = true;
            this.t_txtCmd.Size = new System.Drawing.Size(415, 46);
            this.t_txtCmd.TabIndex = 9;
            // 
            // t_rdbProgram
            // 
            this.t_rdbProgram.AutoSize = true;
            this.t_rdbProgram.BackColor = System.Drawing.Color.Transparent;
            this.t_rdbProgram.Checked = true;
            this.t_rdbProgram.Location = new System.Drawing.Point(56, 20);
            this.t_rdbProgram.Name = "t_rdbProgram";
            this.t_rdbProgram.Size = new System.Drawing.Size(47, 16);
            this.t_rdbProgram.TabIndex = 5;
            this.t_rdbProgram.TabStop = true;
            this.t_rdbProgram.Text = "程序";
            this.t_rdbProgram.UseVisualStyleBackColor = false;
            // 
            // t_btnEnter
            // 
            this.t_btnEnter.BackColor = System.Drawing.Color.Transparent;
            this.t_btnEnter.Location = new System.Drawing.Point(348, 339);
            this.t_btnEnter.Name = "t_btnEnter";
            this.t_btnEnter.Size = new System.Drawing.Size(65, 23);
            this.t_btnEnter.TabIndex = 16;
            this.t_btnEnter.Text = "确定";
            this.t_btnEnter.UseVisualStyleBackColor = false;
            this.t_btnEnter.Click += new System.EventHandler(this.t_btnEnter_Click);
            // 
            // t_btnCancel
            // 
            this.t_btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btnCancel.Location = new System.Drawing.Point(419, 339);
            this.t_btnCancel.Name = "t_btnCancel";
            this.t_btnCancel.Size = new System.Drawing.Size(65, 23);
            this.t_btnCancel.TabIndex = 17;
            this.t_btnCancel.Text = "取消";
            this.t_btnCancel.UseVisualStyleBackColor = false;
            this.t_btnCancel.Click += new System.EventHandler(this.t_btnCancel_Click);
            // 
            // t_odfImage
            // 
            this.t_odfImage.DefaultExt = "png";
            this.t_odfImage.Filter = "*.png|*.png";
            this.t_odfImage.Title = "选择图片";
            // 
            // t_ofdSelected
            // 
            this.t_ofdSelected.DefaultExt = "exe";
            this.t_ofdSelected.Filter = "系统程序|*.exe";
            this.t_ofdSelected.Title = "请选择系统程序";
            // 
            // t_gbCmd
            // 
            this.t_gbCmd.BackColor = System.Drawing.Color.Transparent;
            this.t_gbCmd.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gbCmd.Controls.Add(this.t_rdbDirectory);
            this.t_gbCmd.Controls.Add(this.t_rdbWord);
            this.t_gbCmd.Controls.Add(this.t_rdbWebSite);
            this.t_gbCmd.Controls.Add(this.t_rdbProgram);
            this.t_gbCmd.Controls.Add(this.t_btnSelected);
            this.t_gbCmd.Controls.Add(this.t_txtCmd);
            this.t_gbCmd.Controls.Add(this.uLabel3);
            this.t_gbCmd.Controls.Add(this.t_lblCmd);
            this.t_gbCmd.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.RegionBorder;
            this.t_gbCmd.Location = new System.Drawing.Point(13, 45);
            this.t_gbCmd.Name = "t_gbCmd";
            this.t_gbCmd.Size = new System.Drawing.Size(478, 125);
            this.t_gbCmd.TabIndex = 18;
            this.t_gbCmd.TabStop = false;
            this.t_gbCmd.Text = "快捷方式";
            // 
            // t_rdbDirectory
            // 
            this.t_rdbDirectory.AutoSize = true;
            this.t_rdbDirectory.BackColor = System.Drawing.Color.Transparent;
            this.t_rdbDirectory.Location = new System.Drawing.Point(215, 20);
            this.t_rdbDirectory.Name = "t_rdbDirectory";
            this.t_rdbDirectory.Size = new System.Drawing.Size(47, 16);
            this.t_rdbDirectory.TabIndex = 13;
            this.t_rdbDirectory.TabStop = true;
            this.t_rdbDirectory.Text = "目录";
            this.t_rdbDirectory.UseVisualStyleBackColor = false;
            // 
            // t_rdbWord
            // 
            this.t_rdbWord.AutoSize = true;
            this.t_rdbWord.BackColor = System.Drawing.Color.Transparent;
            this.t_rdbWord.Location = new System.Drawing.Point(162, 20);
            this.t_rdbWord.Name = "t_rdbWord";
            this.t_rdbWord.Size = new System.Drawing.Size(47, 16);
            this.t_rdbWord.TabIndex = 12;
            this.t_rdbWord.TabStop = true;
            this.t_rdbWord.Text = "文档";
            this.t_rdbWord.UseVisualStyleBackColor = false;
            // 
            // t_fbdSelected
            // 
            this.t_fbdSelected.Description = "请选择文件夹";
            // 
            // AddPageItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(505, 375);
            this.Controls.Add(this.t_gbCmd);
            this.Controls.Add(this.t_btnCancel);
            this.Controls.Add(this.t_btnEnter);
            this.Controls.Add(this.t_gbInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddPageItemForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "窗体管理";
            this.Load += new System.EventHandler(this.AddPageItemForm_Load);
            this.t_gbInfo.ResumeLayout(false);
            this.t_gbInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_pbImage)).EndInit();
            this.t_gbCmd.ResumeLayout(false);
            this.t_gbCmd.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
