namespace BRIRITOR.CysaRel.Manage.SystemSetting.Links
{
    partial class UecLinkItem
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_pic_Image = new System.Windows.Forms.PictureBox();
            this.t_lbl_Title = new BRIRITOR.UStyle.ULabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.t_pic_Image)).BeginInit();
            this.SuspendLayout();
            // 
            // t_pic_Image
            // 
            this.t_pic_Image.BackColor = System.Drawing.Color.Transparent;
            this.t_pic_Image.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_pic_Image.Location = new System.Drawing.Point(7, 7);
            this.t_pic_Image.Name = "t_pic_Image";
            this.t_pic_Image.Size = new System.Drawing.Size(111, 37);
            this.t_pic_Image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.t_pic_Image.TabIndex = 0;
            this.t_pic_Image.TabStop = false;
            this.t_pic_Image.MouseClick += new System.Windows.Forms.MouseEventHandler(this.t_pic_Image_MouseClick);
            // 
            // t_lbl_Title
            // 
            this.t_lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_Title.AutoEllipsis = true;
            this.t_lbl_Title.AutoSize = true;
            this.t_lbl_Title.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Title.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_Title.ForeColor = System.Drawing.Color.Black;
            this.t_lbl_Title.Location = new System.Drawing.Point(28, 51);
            this.t_lbl_Title.Name = "t_lbl_Title";
            this.t_lbl_Title.Size = new System.Drawing.Size(68, 17);
            this.t_lbl_Title.TabIndex = 2;
            this.t_lbl_Title.Text = "链接标题";
            // 
            // UecLinkItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_lbl_Title);
            this.Controls.Add(this.t_pic_Image);
            this.Name = "UecLinkItem";
            this.Size = new System.Drawing.Size(125, 75);
            ((System.ComponentModel.ISupportInitialize)(this.t_pic_Image)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox t_pic_Image;
        private BRIRITOR.UStyle.ULabel t_lbl_Title;
    }
}
