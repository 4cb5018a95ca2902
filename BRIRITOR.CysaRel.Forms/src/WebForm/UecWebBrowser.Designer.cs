namespace BRIRITOR.CysaRel.Forms.WebForm
{
    partial class UecWebBrowser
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
            this.t_ti_Page = new System.Windows.Forms.Timer(this.components);
            this.t_lbl_Loading = new BRIRITOR.UStyle.ULabel(this.components);
            this.SuspendLayout();
            // 
            // t_ti_Page
            // 
            this.t_ti_Page.Tick += new System.EventHandler(this.t_ti_Page_Tick);
            // 
            // t_lbl_Loading
            // 
            this.t_lbl_Loading.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Loading.Image = global::BRIRITOR.CysaRel.Forms.Properties.Resources.Waite;
            this.t_lbl_Loading.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.t_lbl_Loading.Location = new System.Drawing.Point(105, 57);
            this.t_lbl_Loading.Name = "t_lbl_Loading";
            this.t_lbl_Loading.Size = new System.Drawing.Size(399, 96);
            this.t_lbl_Loading.TabIndex = 5;
            this.t_lbl_Loading.Text = "正在加载...";
            this.t_lbl_Loading.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // UecWebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_lbl_Loading);
            this.Name = "UecWebBrowser";
            this.Size = new System.Drawing.Size(612, 308);
            this.Load += new System.EventHandler(this.UecWebBrowser_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer t_ti_Page;
        private UStyle.ULabel t_lbl_Loading;
    }
}
