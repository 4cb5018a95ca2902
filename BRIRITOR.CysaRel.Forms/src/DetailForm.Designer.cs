using System.ComponentModel;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms
{
	partial class DetailForm
	{
		/// <summary>
        /// 详情
		/// </summary>
		private UTextBox t_txt_Detail;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new Container();
            this.t_txt_Detail = new UTextBox(this.components);
           this.SuspendLayout();
           // 
           // t_txt_Detail
           // 
           this.t_txt_Detail.Anchor =
               ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) 
               | AnchorStyles.Right)));
           this.t_txt_Detail.BackColor = System.Drawing.Color.White;
           this.t_txt_Detail.BorderStyle = BorderStyle.FixedSingle;
           this.t_txt_Detail.DoubleByteControlMode = DoubleByteControlModes.None;
           this.t_txt_Detail.Location = new System.Drawing.Point(12, 47);
           this.t_txt_Detail.Multiline = true;
           this.t_txt_Detail.Name = "t_txt_Detail";
           this.t_txt_Detail.ReadOnly = true;
           this.t_txt_Detail.ReadOnlyColor = ReadOnlyColors.Standard;
           this.t_txt_Detail.ScrollBars = ScrollBars.Vertical;
           this.t_txt_Detail.Size = new System.Drawing.Size(416, 138);
           this.t_txt_Detail.TabIndex = 0;
            // 
			// DetailForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(440, 198);
			this.Controls.Add(this.t_txt_Detail);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(440, 184);
			this.Name = "DetailForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "表格大数据提示";
			this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
