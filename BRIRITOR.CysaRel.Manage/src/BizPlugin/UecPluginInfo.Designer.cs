namespace BRIRITOR.CysaRel.Manage.BizPlugin
{
    partial class UecPluginInfo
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_Image = new BRIRITOR.UStyle.ULabel(this.components);
            this.uPanel1 = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_lbl_Exception = new System.Windows.Forms.LinkLabel();
            this.t_lbl_Content = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_Title = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_pl_Function = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_btn_State = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Using = new BRIRITOR.UStyle.UButton(this.components);
            this.uPanel1.SuspendLayout();
            this.t_pl_Function.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_lbl_Image
            // 
            this.t_lbl_Image.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Image.Dock = System.Windows.Forms.DockStyle.Left;
            this.t_lbl_Image.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.t_lbl_Image.Location = new System.Drawing.Point(10, 6);
            this.t_lbl_Image.Name = "t_lbl_Image";
            this.t_lbl_Image.Size = new System.Drawing.Size(68, 55);
            this.t_lbl_Image.TabIndex = 0;
            this.t_lbl_Image.Text = "工具图标";
            this.t_lbl_Image.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.t_lbl_Image.Click += new System.EventHandler(this.SetActivated);
            // 
            // uPanel1
            // 
            this.uPanel1.Controls.Add(this.t_lbl_Exception);
            this.uPanel1.Controls.Add(this.t_lbl_Content);
            this.uPanel1.Controls.Add(this.t_lbl_Title);
            this.uPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uPanel1.Location = new System.Drawing.Point(78, 6);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new System.Drawing.Size(418, 55);
            this.uPanel1.TabIndex = 1;
            this.uPanel1.Click += new System.EventHandler(this.SetActivated);
            // 
            // t_lbl_Exception
            // 
            this.t_lbl_Exception.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_Exception.AutoSize = true;
            this.t_lbl_Exception.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.t_lbl_Exception.Location = new System.Drawing.Point(337, 2);
            this.t_lbl_Exception.Name = "t_lbl_Exception";
            this.t_lbl_Exception.Size = new System.Drawing.Size(53, 12);
            this.t_lbl_Exception.TabIndex = 2;
            this.t_lbl_Exception.TabStop = true;
            this.t_lbl_Exception.Text = "重新连接";
            this.t_lbl_Exception.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.t_lbl_Exception.Visible = false;
            this.t_lbl_Exception.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.t_lbl_Exception_LinkClicked);
            // 
            // t_lbl_Content
            // 
            this.t_lbl_Content.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_lbl_Content.Location = new System.Drawing.Point(0, 21);
            this.t_lbl_Content.Name = "t_lbl_Content";
            this.t_lbl_Content.Size = new System.Drawing.Size(418, 34);
            this.t_lbl_Content.TabIndex = 1;
            this.t_lbl_Content.Text = "工具简介";
            this.t_lbl_Content.UseCompatibleTextRendering = true;
            this.t_lbl_Content.Click += new System.EventHandler(this.SetActivated);
            // 
            // t_lbl_Title
            // 
            this.t_lbl_Title.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_lbl_Title.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_Title.Location = new System.Drawing.Point(0, 0);
            this.t_lbl_Title.Name = "t_lbl_Title";
            this.t_lbl_Title.Size = new System.Drawing.Size(418, 21);
            this.t_lbl_Title.TabIndex = 0;
            this.t_lbl_Title.Text = "工具名称";
            this.t_lbl_Title.Click += new System.EventHandler(this.SetActivated);
            // 
            // t_pl_Function
            // 
            this.t_pl_Function.Controls.Add(this.t_btn_State);
            this.t_pl_Function.Controls.Add(this.t_btn_Using);
            this.t_pl_Function.Dock = System.Windows.Forms.DockStyle.Right;
            this.t_pl_Function.Location = new System.Drawing.Point(496, 6);
            this.t_pl_Function.Name = "t_pl_Function";
            this.t_pl_Function.Size = new System.Drawing.Size(90, 55);
            this.t_pl_Function.TabIndex = 2;
            this.t_pl_Function.Click += new System.EventHandler(this.SetActivated);
            // 
            // t_btn_State
            // 
            this.t_btn_State.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_State.Location = new System.Drawing.Point(15, 29);
            this.t_btn_State.Name = "t_btn_State";
            this.t_btn_State.Size = new System.Drawing.Size(65, 23);
            this.t_btn_State.TabIndex = 1;
            this.t_btn_State.Text = "购买插件";
            this.t_btn_State.UseVisualStyleBackColor = false;
            this.t_btn_State.Click += new System.EventHandler(this.t_btn_State_Click);
            // 
            // t_btn_Using
            // 
            this.t_btn_Using.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Using.Location = new System.Drawing.Point(15, 2);
            this.t_btn_Using.Name = "t_btn_Using";
            this.t_btn_Using.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Using.TabIndex = 0;
            this.t_btn_Using.Text = "开启插件";
            this.t_btn_Using.UseVisualStyleBackColor = false;
            this.t_btn_Using.Click += new System.EventHandler(this.t_btn_Using_Click);
            // 
            // UecPluginInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uPanel1);
            this.Controls.Add(this.t_pl_Function);
            this.Controls.Add(this.t_lbl_Image);
            this.Name = "UecPluginInfo";
            this.Padding = new System.Windows.Forms.Padding(10, 6, 6, 3);
            this.Size = new System.Drawing.Size(592, 64);
            this.Click += new System.EventHandler(this.SetActivated);
            this.uPanel1.ResumeLayout(false);
            this.uPanel1.PerformLayout();
            this.t_pl_Function.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private UStyle.ULabel t_lbl_Image;
        private UStyle.UPanel uPanel1;
        private UStyle.ULabel t_lbl_Title;
        private UStyle.ULabel t_lbl_Content;
        private UStyle.UPanel t_pl_Function;
        private UStyle.UButton t_btn_State;
        private UStyle.UButton t_btn_Using;
        private System.Windows.Forms.LinkLabel t_lbl_Exception;

    }
}
