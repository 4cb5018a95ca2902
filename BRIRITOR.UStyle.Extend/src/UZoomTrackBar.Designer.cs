namespace BRIRITOR.UStyle
{
    partial class UZoomTrackBar
    {
        /// <summary>
        /// 
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                StyleManage.SkinStyleManage.AfterStyleModeChanged -= new System.EventHandler(SkinStyleManage_AfterStyleModeChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_tb_MainTrack = new UTrackBar(this.components);
            this.t_btn_Reduction = new ULabel(this.components);
            this.t_btn_Addition = new ULabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.t_tb_MainTrack)).BeginInit();
            this.SuspendLayout();
            // 
            // t_tb_MainTrack
            // 
            this.t_tb_MainTrack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_tb_MainTrack.LargeChange = 1;
            this.t_tb_MainTrack.Location = new System.Drawing.Point(13, -3);
            this.t_tb_MainTrack.Name = "t_tb_MainTrack";
            this.t_tb_MainTrack.ShowValueToolTip = false;
            this.t_tb_MainTrack.Size = new System.Drawing.Size(153, 45);
            this.t_tb_MainTrack.TabIndex = 0;
            this.t_tb_MainTrack.TickStyle = System.Windows.Forms.TickStyle.None;
            this.t_tb_MainTrack.Value = 5;
            // 
            // t_btn_Reduction
            // 
            this.t_btn_Reduction.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Reduction.Location = new System.Drawing.Point(3, 0);
            this.t_btn_Reduction.Name = "t_btn_Reduction";
            this.t_btn_Reduction.Size = new System.Drawing.Size(15, 15);
            this.t_btn_Reduction.TabIndex = 1;
            this.t_btn_Reduction.MouseDown += new System.Windows.Forms.MouseEventHandler(this.t_btn_Reduction_MouseDown);
            this.t_btn_Reduction.MouseEnter += new System.EventHandler(this.t_btn_Reduction_MouseEnter);
            this.t_btn_Reduction.MouseLeave += new System.EventHandler(this.t_btn_Reduction_MouseLeave);
            this.t_btn_Reduction.MouseUp += new System.Windows.Forms.MouseEventHandler(this.t_btn_Reduction_MouseUp);
            // 
            // t_btn_Addition
            // 
            this.t_btn_Addition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Addition.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Addition.Location = new System.Drawing.Point(162, 0);
            this.t_btn_Addition.Name = "t_btn_Addition";
            this.t_btn_Addition.Size = new System.Drawing.Size(15, 15);
            this.t_btn_Addition.TabIndex = 2;
            this.t_btn_Addition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.t_btn_Addition_MouseDown);
            this.t_btn_Addition.MouseEnter += new System.EventHandler(this.t_btn_Addition_MouseEnter);
            this.t_btn_Addition.MouseLeave += new System.EventHandler(this.t_btn_Addition_MouseLeave);
            this.t_btn_Addition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.t_btn_Addition_MouseUp);
            // 
            // UZoomTrackBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.t_btn_Addition);
            this.Controls.Add(this.t_btn_Reduction);
            this.Controls.Add(this.t_tb_MainTrack);
            this.Name = "UZoomTrackBar";
            this.Size = new System.Drawing.Size(180, 16);
            ((System.ComponentModel.ISupportInitialize)(this.t_tb_MainTrack)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private UTrackBar t_tb_MainTrack;
        private ULabel t_btn_Reduction;
        private ULabel t_btn_Addition;
    }
}
