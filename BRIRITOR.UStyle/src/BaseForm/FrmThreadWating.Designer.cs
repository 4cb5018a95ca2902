using System;
using System.Drawing;
using System.Windows.Forms;

using BRIRITOR.UStyle.Common;

namespace BRIRITOR.UStyle.BaseForm
{
    internal partial class FrmThreadWating
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_lbl_Hint = new ULabel(this.components);
            this.t_lbl_Image = new ULabel(this.components);
            this.uPanel1 = new UPanel(this.components);
            this.uPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_lbl_Hint
            // 
            this.t_lbl_Hint.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Hint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_lbl_Hint.Location = new System.Drawing.Point(96, 0);
            this.t_lbl_Hint.Name = "t_lbl_Hint";
            this.t_lbl_Hint.Size = new System.Drawing.Size(173, 92);
            this.t_lbl_Hint.TabIndex = 0;
            this.t_lbl_Hint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.t_lbl_Hint.UseCompatibleTextRendering = true;
            // 
            // t_lbl_Image
            // 
            this.t_lbl_Image.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Image.Dock = System.Windows.Forms.DockStyle.Left;
            this.t_lbl_Image.Location = new System.Drawing.Point(0, 0);
            this.t_lbl_Image.Name = "t_lbl_Image";
            this.t_lbl_Image.Size = new System.Drawing.Size(96, 92);
            this.t_lbl_Image.TabIndex = 1;
            this.t_lbl_Image.UseCompatibleTextRendering = true;
            // 
            // uPanel1
            // 
            this.uPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uPanel1.Controls.Add(this.t_lbl_Hint);
            this.uPanel1.Controls.Add(this.t_lbl_Image);
            this.uPanel1.Location = new System.Drawing.Point(15, 44);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new System.Drawing.Size(269, 92);
            this.uPanel1.TabIndex = 2;
            // 
            // FrmThreadWating
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(300, 160);
            this.ControlBox = false;
            this.Controls.Add(this.uPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmThreadWating";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new System.EventHandler(this.UThreadWating_Load);
            this.uPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ULabel t_lbl_Hint;
        private ULabel t_lbl_Image;
        private UPanel uPanel1;
    }
}
