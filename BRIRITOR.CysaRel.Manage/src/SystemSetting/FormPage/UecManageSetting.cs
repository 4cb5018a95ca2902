/*
 * Lets the user edit two settings of a user management config: how business nodes are created and
 * which bills are displayed. BindData stores the model, titles the group box with the name of the
 * module whose id equals the first two characters of the config's ModuleId, and checks one radio
 * button in each of the two pairs. GetManageConfig writes the checked buttons back into that same
 * stored model and returns it, so BindData has to run first. Every radio button's CheckedChanged
 * is routed to SetButtonEnable, which raises AfterChanged only for changes made while that button
 * has focus.
 */
using System;
using System.ComponentModel;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Forms.BillsManage.ConfigInfo;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.FormPage
{
	internal class UecManageSetting : BRIRITOR.UStyle.UUserControl
	{
		/// <summary>
		/// Set by BindData; GetManageConfig changes and returns this same object rather than
		/// building a new one.
		/// </summary>
		private MUserManageConfig m_CurrentModel;
		/// <summary>
		/// Backing delegate for AfterChanged; it is null while no handler is attached.
		/// </summary>
		private BRIRITOR.Common.AnonymityEventHandle m_AfterChanged;
		private IContainer components;
		private BRIRITOR.UStyle.URadioButton t_rdo_State;
		private BRIRITOR.UStyle.ULabel uLabel1;
		private BRIRITOR.UStyle.URadioButton t_rdo_Module;
		private BRIRITOR.UStyle.UPanel t_pnl_Create;
		private BRIRITOR.UStyle.ULabel uLabel2;
		private BRIRITOR.UStyle.UPanel uPanel1;
		private BRIRITOR.UStyle.URadioButton t_rdo_All;
		private BRIRITOR.UStyle.URadioButton t_rdo_Exist;
		private BRIRITOR.UStyle.UGroupBox t_grp_Main;
		
		public UecManageSetting()
		{
			this.components = null;
			this.InitializeComponent();
		}
		
		/// <summary>
		/// The add accessor reads the delegate, combines, and publishes with CompareExchange. If
		/// another thread replaced m_AfterChanged in between, CompareExchange returns that newer
		/// value, which differs from previous, so the combine is retried on it.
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
			// Same retry loop as add. Delegate.Remove returns the list unchanged when the handler
			// is not in it.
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
		
		private void SetButtonEnable(object sender, System.EventArgs e)
		{
			// The focus test drops CheckedChanged raised by BindData setting Checked in code, and
			// by the partner button that is being unchecked. As a result, only the button the user
			// clicked raises AfterChanged.
			System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;
			if (!control.Focused)
			{
				return;
			}
			if (this.m_AfterChanged != null)
			{
				this.m_AfterChanged();
			}
		}
		
		public void BindData(BRIRITOR.CysaRel.Forms.BillsManage.ConfigInfo.MUserManageConfig model)
		{
			this.m_CurrentModel = model;
			// Compares against the first two characters of ModuleId, so a config ModuleId of
			// "0301" finds the module whose ModuleId is "03".
			System.Predicate<BRIRITOR.CysaRel.AuthInfo.MModuleDefine> pr = delegate(BRIRITOR.CysaRel.AuthInfo.MModuleDefine mySub)
			{
				return mySub.ModuleId == model.ModuleId.Substring(0, 2);
			};
			BRIRITOR.CysaRel.AuthInfo.MModuleDefine moduleDefine = UserPersonalize.ModuleCollection.Find(pr);
			this.t_grp_Main.Text = moduleDefine.ModuleName;
			// With AllowSwitch false, the creation-type buttons still show the stored value but
			// cannot be changed; the display-mode panel stays enabled.
			this.t_pnl_Create.Enabled = model.AllowSwitch;
			// Any NodeCreateType other than Standard shows as the module button, and
			// GetManageConfig then saves it as ModulePriority.
			if (model.NodeCreateType == BRIRITOR.CysaRel.Forms.BillsManage.NodeCreateTypes.Standard)
			{
				this.t_rdo_State.Checked = true;
			}
			else
			{
				this.t_rdo_Module.Checked = true;
			}
			// Any mode other than DisplayAllBill checks t_rdo_Exist, and it is then saved back as
			// DisplayExistBill.
			if (model.NodeDisplayMode == BRIRITOR.CysaRel.Forms.BillsManage.NodeDisplayModes.DisplayAllBill)
			{
				this.t_rdo_All.Checked = true;
			}
			else
			{
				this.t_rdo_Exist.Checked = true;
			}
		}
		
		/// <summary>
		/// Each pair is read as a yes/no choice: the second value is stored whenever the first
		/// button is unchecked.
		/// </summary>
		public BRIRITOR.CysaRel.Forms.BillsManage.ConfigInfo.MUserManageConfig GetManageConfig()
		{
			if (this.t_rdo_State.Checked)
			{
				this.m_CurrentModel.NodeCreateType = BRIRITOR.CysaRel.Forms.BillsManage.NodeCreateTypes.Standard;
			}
			else
			{
				this.m_CurrentModel.NodeCreateType = BRIRITOR.CysaRel.Forms.BillsManage.NodeCreateTypes.ModulePriority;
			}
			if (this.t_rdo_All.Checked)
			{
				this.m_CurrentModel.NodeDisplayMode = BRIRITOR.CysaRel.Forms.BillsManage.NodeDisplayModes.DisplayAllBill;
			}
			else
			{
				this.m_CurrentModel.NodeDisplayMode = BRIRITOR.CysaRel.Forms.BillsManage.NodeDisplayModes.DisplayExistBill;
			}
			return this.m_CurrentModel;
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
			this.t_rdo_State = new BRIRITOR.UStyle.URadioButton(this.components);
			this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
			this.t_rdo_Module = new BRIRITOR.UStyle.URadioButton(this.components);
			this.t_pnl_Create = new BRIRITOR.UStyle.UPanel(this.components);
			this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
			this.uPanel1 = new BRIRITOR.UStyle.UPanel(this.components);
			this.t_rdo_All = new BRIRITOR.UStyle.URadioButton(this.components);
			this.t_rdo_Exist = new BRIRITOR.UStyle.URadioButton(this.components);
			this.t_grp_Main = new BRIRITOR.UStyle.UGroupBox(this.components);
			this.t_pnl_Create.SuspendLayout();
			this.uPanel1.SuspendLayout();
			this.t_grp_Main.SuspendLayout();
			this.SuspendLayout();
			// 
			// t_rdo_State
			// 
			this.t_rdo_State.AutoSize = true;
			this.t_rdo_State.BackColor = System.Drawing.Color.Transparent;
			this.t_rdo_State.Location = new System.Drawing.Point(1, 1);
			this.t_rdo_State.Name = "t_rdo_State";
			this.t_rdo_State.Size = new System.Drawing.Size(95, 16);
			this.t_rdo_State.TabIndex = 0;
			this.t_rdo_State.TabStop = true;
			this.t_rdo_State.Text = "按业务阶段生成";
			this.t_rdo_State.UseVisualStyleBackColor = false;
			this.t_rdo_State.CheckedChanged += new System.EventHandler(this.SetButtonEnable);
			// 
			// uLabel1
			// 
			this.uLabel1.AutoSize = true;
			this.uLabel1.BackColor = System.Drawing.Color.Transparent;
			this.uLabel1.Location = new System.Drawing.Point(46, 23);
			this.uLabel1.Name = "uLabel1";
			this.uLabel1.Size = new System.Drawing.Size(101, 12);
			this.uLabel1.TabIndex = 2;
			this.uLabel1.Text = "业务节点生成方式：";
			// 
			// t_rdo_Module
			// 
			this.t_rdo_Module.AutoSize = true;
			this.t_rdo_Module.BackColor = System.Drawing.Color.Transparent;
			this.t_rdo_Module.Location = new System.Drawing.Point(168, 2);
			this.t_rdo_Module.Name = "t_rdo_Module";
			this.t_rdo_Module.Size = new System.Drawing.Size(95, 16);
			this.t_rdo_Module.TabIndex = 3;
			this.t_rdo_Module.TabStop = true;
			this.t_rdo_Module.Text = "按业务模块生成";
			this.t_rdo_Module.UseVisualStyleBackColor = false;
			this.t_rdo_Module.CheckedChanged += new System.EventHandler(this.SetButtonEnable);
			// 
			// t_pnl_Create
			// 
			this.t_pnl_Create.Controls.Add(this.t_rdo_State);
			this.t_pnl_Create.Controls.Add(this.t_rdo_Module);
			this.t_pnl_Create.Location = new System.Drawing.Point(201, 19);
			this.t_pnl_Create.Name = "t_pnl_Create";
			this.t_pnl_Create.Size = new System.Drawing.Size(341, 19);
			this.t_pnl_Create.TabIndex = 8;
			// 
			// uLabel2
			// 
			this.uLabel2.AutoSize = true;
			this.uLabel2.BackColor = System.Drawing.Color.Transparent;
			this.uLabel2.Location = new System.Drawing.Point(70, 48);
			this.uLabel2.Name = "uLabel2";
			this.uLabel2.Size = new System.Drawing.Size(77, 12);
			this.uLabel2.TabIndex = 9;
			this.uLabel2.Text = "显示模式设置：";
			// 
			// uPanel1
			// 
			this.uPanel1.Controls.Add(this.t_rdo_All);
			this.uPanel1.Controls.Add(this.t_rdo_Exist);
			this.uPanel1.Location = new System.Drawing.Point(201, 46);
			this.uPanel1.Name = "uPanel1";
			this.uPanel1.Size = new System.Drawing.Size(341, 19);
			this.uPanel1.TabIndex = 10;
			// 
			// t_rdo_All
			// 
			this.t_rdo_All.AutoSize = true;
			this.t_rdo_All.BackColor = System.Drawing.Color.Transparent;
			this.t_rdo_All.Location = new System.Drawing.Point(1, 1);
			this.t_rdo_All.Name = "t_rdo_All";
			this.t_rdo_All.Size = new System.Drawing.Size(95, 16);
			this.t_rdo_All.TabIndex = 0;
			this.t_rdo_All.TabStop = true;
			this.t_rdo_All.Text = "显示全部权限";
			this.t_rdo_All.UseVisualStyleBackColor = false;
			this.t_rdo_All.CheckedChanged += new System.EventHandler(this.SetButtonEnable);
			// 
			// t_rdo_Exist
			// 
			this.t_rdo_Exist.AutoSize = true;
			this.t_rdo_Exist.BackColor = System.Drawing.Color.Transparent;
			this.t_rdo_Exist.Location = new System.Drawing.Point(168, 1);
			this.t_rdo_Exist.Name = "t_rdo_Exist";
			this.t_rdo_Exist.Size = new System.Drawing.Size(95, 16);
			this.t_rdo_Exist.TabIndex = 3;
			this.t_rdo_Exist.TabStop = true;
			this.t_rdo_Exist.Text = "只显示存在权限";
			this.t_rdo_Exist.UseVisualStyleBackColor = false;
			this.t_rdo_Exist.CheckedChanged += new System.EventHandler(this.SetButtonEnable);
			// 
			// t_grp_Main
			// 
			this.t_grp_Main.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | 
            System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.t_grp_Main.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.t_grp_Main.Controls.Add(this.uLabel1);
			this.t_grp_Main.Controls.Add(this.uPanel1);
			this.t_grp_Main.Controls.Add(this.t_pnl_Create);
			this.t_grp_Main.Controls.Add(this.uLabel2);
			this.t_grp_Main.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.RegionBorder;
			this.t_grp_Main.Location = new System.Drawing.Point(2, 6);
			this.t_grp_Main.Name = "t_grp_Main";
			this.t_grp_Main.Size = new System.Drawing.Size(557, 65);
			this.t_grp_Main.TabIndex = 11;
			this.t_grp_Main.TabStop = false;
			this.t_grp_Main.Text = "业务节点生成方式";
			// 
			// UecManageSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.t_grp_Main);
			this.Name = "UecManageSetting";
			this.Size = new System.Drawing.Size(563, 71);
			this.t_pnl_Create.ResumeLayout(false);
			this.t_pnl_Create.PerformLayout();
			this.uPanel1.ResumeLayout(false);
			this.uPanel1.PerformLayout();
			this.t_grp_Main.ResumeLayout(false);
			this.t_grp_Main.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
