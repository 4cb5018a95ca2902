namespace BRIRITOR.CysaRel.Manage.SystemSetting.Copyright
{
    partial class FrmCopyright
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
            this.t_pb_Image = new System.Windows.Forms.PictureBox();
            this.t_lbl_Declare = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.t_lbl_WebSite = new System.Windows.Forms.LinkLabel();
            this.t_txt_Copyright = new System.Windows.Forms.RichTextBox();
            this.t_lbl_Title = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_Protocol = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.t_pb_Image)).BeginInit();
            this.SuspendLayout();
            // 
            // t_pb_Image
            // 
            this.t_pb_Image.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_pb_Image.Location = new System.Drawing.Point(1, 35);
            this.t_pb_Image.Margin = new System.Windows.Forms.Padding(0);
            this.t_pb_Image.Name = "t_pb_Image";
            this.t_pb_Image.Size = new System.Drawing.Size(618, 119);
            this.t_pb_Image.TabIndex = 1;
            this.t_pb_Image.TabStop = false;
            // 
            // t_lbl_Declare
            // 
            this.t_lbl_Declare.AutoSize = true;
            this.t_lbl_Declare.Location = new System.Drawing.Point(16, 191);
            this.t_lbl_Declare.Name = "t_lbl_Declare";
            this.t_lbl_Declare.Size = new System.Drawing.Size(137, 36);
            this.t_lbl_Declare.TabIndex = 12;
            this.t_lbl_Declare.Text = "label2";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 162);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 12);
            this.label3.TabIndex = 13;
            // 
            // t_lbl_WebSite
            // 
            this.t_lbl_WebSite.AutoSize = true;
            this.t_lbl_WebSite.Location = new System.Drawing.Point(16, 241);
            this.t_lbl_WebSite.Name = "t_lbl_WebSite";
            this.t_lbl_WebSite.Size = new System.Drawing.Size(137, 12);
            this.t_lbl_WebSite.TabIndex = 14;
            this.t_lbl_WebSite.TabStop = true;
            this.t_lbl_WebSite.Text = "http://www.vendor.example";
            this.t_lbl_WebSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.t_lbl_WebSite_LinkClicked);
            // 
            // t_txt_Copyright
            // 
            this.t_txt_Copyright.Location = new System.Drawing.Point(9, 265);
            this.t_txt_Copyright.Name = "t_txt_Copyright";
            this.t_txt_Copyright.ReadOnly = true;
            this.t_txt_Copyright.Size = new System.Drawing.Size(605, 211);
            this.t_txt_Copyright.TabIndex = 15;
            this.t_txt_Copyright.Text = "";
            this.t_txt_Copyright.Visible = false;
            // 
            // t_lbl_Title
            // 
            this.t_lbl_Title.AutoSize = true;
            this.t_lbl_Title.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Title.Location = new System.Drawing.Point(16, 164);
            this.t_lbl_Title.Name = "t_lbl_Title";
            this.t_lbl_Title.Size = new System.Drawing.Size(53, 12);
            this.t_lbl_Title.TabIndex = 16;
            this.t_lbl_Title.Text = "程序标题";
            // 
            // t_lbl_Protocol
            // 
            this.t_lbl_Protocol.AutoSize = true;
            this.t_lbl_Protocol.Location = new System.Drawing.Point(553, 241);
            this.t_lbl_Protocol.Name = "t_lbl_Protocol";
            this.t_lbl_Protocol.Size = new System.Drawing.Size(53, 12);
            this.t_lbl_Protocol.TabIndex = 17;
            this.t_lbl_Protocol.TabStop = true;
            this.t_lbl_Protocol.Text = "软件协议";
            this.t_lbl_Protocol.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.t_lbl_Protocol_LinkClicked);
            // 
            // FrmCopyright
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 272);
            this.Controls.Add(this.t_lbl_Protocol);
            this.Controls.Add(this.t_lbl_Title);
            this.Controls.Add(this.t_txt_Copyright);
            this.Controls.Add(this.t_lbl_WebSite);
            this.Controls.Add(this.t_lbl_Declare);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.t_pb_Image);
            this.Name = "FrmCopyright";
            this.Padding = new System.Windows.Forms.Padding(1, 35, 1, 6);
            this.Text = "版权";
            this.Load += new System.EventHandler(this.FrmCopyright_Load);
            ((System.ComponentModel.ISupportInitialize)(this.t_pb_Image)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox t_pb_Image;
        private System.Windows.Forms.Label t_lbl_Declare;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel t_lbl_WebSite;
        private System.Windows.Forms.RichTextBox t_txt_Copyright;
        private UStyle.ULabel t_lbl_Title;
        private System.Windows.Forms.LinkLabel t_lbl_Protocol;

    }
}
