/*
 * Lets the user edit one module's interface mode: the window mode chosen by two radio buttons and
 * whether a hint is shown. BindData disables the whole control when given null; otherwise it
 * stores the model, shows its ModuelName, and sets the buttons and the check box.
 * GetInterfaceModel copies those states back into the stored model and returns it. Three
 * CheckedChanged handlers raise AfterChanged only when their own control has focus, so values set
 * by BindData raise nothing.
 */
using System;
using System.ComponentModel;
using BRIRITOR.CysaRel.Forms.BizBills.Layout;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.FormPage
{
	internal class UecPageSetting : BRIRITOR.UStyle.UUserControl
	{
		private BRIRITOR.Common.AnonymityEventHandle m_AfterChanged;
			
		/// <summary>
		/// Set only by a non-null BindData; GetInterfaceModel writes into and returns this same
		/// object.
		/// </summary>
		private BRIRITOR.CysaRel.Forms.BizBills.Layout.MUserInterfaceMode m_CurrentModel;
		private System.ComponentModel.IContainer components;
		
		private BRIRITOR.UStyle.ULabel t_lbl_Title;
		private BRIRITOR.UStyle.URadioButton t_rdb_One;
		private BRIRITOR.UStyle.URadioButton t_rdb_More;
		private BRIRITOR.UStyle.UCheckBox t_ckb_Hint;
		
		public UecPageSetting()
		{
			this.components = null;
			this.InitializeComponent();
		}
		
		/// <summary>
		/// Uses the same compare-exchange retry loop as UecManageSetting.AfterChanged, so
		/// concurrent subscribers are not lost.
		/// </summary>
		public event BRIRITOR.Common.AnonymityEventHandle AfterChanged
		{
			add
			{
				BRIRITOR.Common.AnonymityEventHandle current = this.m_AfterChanged;
				BRIRITOR.Common.AnonymityEventHandle previous;
				do
				{
					previous = current;
					BRIRITOR.Common.AnonymityEventHandle combined = (BRIRITOR.Common.AnonymityEventHandle)System.Delegate.Combine(previous, value);
					current = System.Threading.Interlocked.CompareExchange<BRIRITOR.Common.AnonymityEventHandle>(ref this.m_AfterChanged, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				BRIRITOR.Common.AnonymityEventHandle current = this.m_AfterChanged;
				BRIRITOR.Common.AnonymityEventHandle previous;
				do
				{
					previous = current;
					BRIRITOR.Common.AnonymityEventHandle reduced = (BRIRITOR.Common.AnonymityEventHandle)System.Delegate.Remove(previous, value);
					current = System.Threading.Interlocked.CompareExchange<BRIRITOR.Common.AnonymityEventHandle>(ref this.m_AfterChanged, reduced, previous);
				}
				while (current != previous);
			}
		}
		
		public void BindData(BRIRITOR.CysaRel.Forms.BizBills.Layout.MUserInterfaceMode model)
		{
			if (model == null)
			{
				this.Enabled = false;
			}
			else
			{
				this.m_CurrentModel = model;
				// EndInit is called on the model's ModelInstance each time the model is bound,
				// before any of its values are shown.
				this.m_CurrentModel.ModelInstance.EndInit();
				this.t_lbl_Title.Text = model.ModuelName;
				// A ShowModel of 1 checks t_rdb_One; any other value checks t_rdb_More. For
				// example, a stored 3 is shown as t_rdb_More and comes back from GetInterfaceModel
				// as 2.
				if (model.ShowModel == 1)
				{
					this.t_rdb_One.Checked = true;
				}
				else
				{
					this.t_rdb_More.Checked = true;
				}
				this.t_ckb_Hint.Checked = model.IsShowHint;
				// This branch only ever disables the buttons; no branch sets them back to enabled.
				if (!model.IsChangeMode)
				{
					this.t_rdb_One.Enabled = false;
					this.t_rdb_More.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Needs a prior BindData with a non-null model, because it writes into m_CurrentModel.
		/// </summary>
		public BRIRITOR.CysaRel.Forms.BizBills.Layout.MUserInterfaceMode GetInterfaceModel()
		{
			if (this.t_rdb_One.Checked)
			{
				this.m_CurrentModel.ShowModel = 1;
			}
			else
			{
				this.m_CurrentModel.ShowModel = 2;
			}
			this.m_CurrentModel.IsShowHint = this.t_ckb_Hint.Checked;
			return this.m_CurrentModel;
		}
		
		/// <summary>
		/// Focus separates a user click from BindData setting Checked and from the automatic
		/// uncheck of the other radio button.
		/// </summary>
		private void t_rdb_One_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.t_rdb_One.Focused)
			{
				return;
			}
			if (this.m_AfterChanged != null)
			{
				this.m_AfterChanged();
			}
		}
		
		private void t_rdb_More_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.t_rdb_More.Focused)
			{
				return;
			}
			if (this.m_AfterChanged != null)
			{
				this.m_AfterChanged();
			}
		}
		
		private void t_ckb_Hint_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.t_ckb_Hint.Focused)
			{
				return;
			}
			if (this.m_AfterChanged != null)
			{
				this.m_AfterChanged();
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.t_lbl_Title = new BRIRITOR.UStyle.ULabel(this.components);
			this.t_rdb_One = new BRIRITOR.UStyle.URadioButton(this.components);
			this.t_rdb_More = new BRIRITOR.UStyle.URadioButton(this.components);
			this.t_ckb_Hint = new BRIRITOR.UStyle.UCheckBox(this.components);
			this.SuspendLayout();
			// 
			// t_lbl_Title
			// 
			this.t_lbl_Title.BackColor = System.Drawing.Color.Transparent;
			this.t_lbl_Title.Dock = System.Windows.Forms.DockStyle.Left;
			this.t_lbl_Title.Location = new System.Drawing.Point(0, 0);
			this.t_lbl_Title.Name = "t_lbl_Title";
			this.t_lbl_Title.Size = new System.Drawing.Size(264, 26);
			this.t_lbl_Title.TabIndex = 0;
			this.t_lbl_Title.Text = "uLabel1";
			this.t_lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// t_rdb_One
			// 
			this.t_rdb_One.AutoSize = true;
			this.t_rdb_One.BackColor = System.Drawing.Color.Transparent;
			this.t_rdb_One.Location = new System.Drawing.Point(270, 5);
			this.t_rdb_One.Name = "t_rdb_One";
			this.t_rdb_One.Size = new System.Drawing.Size(71, 16);
			this.t_rdb_One.TabIndex = 1;
			this.t_rdb_One.TabStop = true;
			this.t_rdb_One.Text = "单窗体";
			this.t_rdb_One.UseVisualStyleBackColor = false;
			this.t_rdb_One.CheckedChanged += new System.EventHandler(this.t_rdb_One_CheckedChanged);
			// 
			// t_rdb_More
			// 
			this.t_rdb_More.AutoSize = true;
			this.t_rdb_More.BackColor = System.Drawing.Color.Transparent;
			this.t_rdb_More.Location = new System.Drawing.Point(362, 5);
			this.t_rdb_More.Name = "t_rdb_More";
			this.t_rdb_More.Size = new System.Drawing.Size(71, 16);
			this.t_rdb_More.TabIndex = 2;
			this.t_rdb_More.TabStop = true;
			this.t_rdb_More.Text = "多窗体";
			this.t_rdb_More.UseVisualStyleBackColor = false;
			this.t_rdb_More.CheckedChanged += new System.EventHandler(this.t_rdb_More_CheckedChanged);
			// 
			// t_ckb_Hint
			// 
			this.t_ckb_Hint.AutoSize = true;
			this.t_ckb_Hint.BackColor = System.Drawing.Color.Transparent;
			this.t_ckb_Hint.Location = new System.Drawing.Point(476, 5);
			this.t_ckb_Hint.Name = "t_ckb_Hint";
			this.t_ckb_Hint.Size = new System.Drawing.Size(84, 16);
			this.t_ckb_Hint.TabIndex = 3;
			this.t_ckb_Hint.Text = "界面开启提示";
			this.t_ckb_Hint.UseVisualStyleBackColor = false;
			this.t_ckb_Hint.CheckedChanged += new System.EventHandler(this.t_ckb_Hint_CheckedChanged);
			// 
			// UecPageSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.t_ckb_Hint);
			this.Controls.Add(this.t_rdb_More);
			this.Controls.Add(this.t_rdb_One);
			this.Controls.Add(this.t_lbl_Title);
			this.Name = "UecPageSetting";
			this.Size = new System.Drawing.Size(563, 26);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
