/*
 * Runs a system-management window: the left tree lists management modules, and the right pane
 * shows the panel of the selected module. On load, the module list comes from BSystemManage and
 * each entry gets its panel factory. Icons are then loaded into the tree's image list, and one
 * top-level node is added per entry, named by SortId. Finally the start node, or else the first
 * node, is selected. Each selection looks up the entry by SortId and gets its control, which is
 * created once and then cached. The control is added to the right pane on first use, shown,
 * refreshed, and the previous panel is hidden. Handlers on two static style events are attached
 * here and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.CysaRel.Manage.SystemSetting
{
	/// <summary>
	/// 系统管理窗体
	/// </summary>
	internal class FrmSystemManage : UBaseForm
	{
		#region 字段信息

		/// <summary>
		/// The module panel shown in the right pane. BindSubControl reads it to hide the previous
		/// panel, and the skin handler recolors it.
		/// </summary>
		private Control m_CurrentPanel;

		/// <summary>
		/// 开始点击模块子Id
		/// </summary>
		private string m_StartSortId;

		/// <summary>
		/// 绑定的集合
		/// </summary>
		private List<MManageSort> m_BindCollection;

		private IContainer components = null;
		private USplitContainer t_spl_System;
		private UTreeView t_tv_Module;
		private ULabel t_lbl_Hint;

		#endregion

		#region 构造函数

		/// <summary>
		/// 设置构造函数
		/// </summary>
		public FrmSystemManage()
		{
			InitializeComponent();
			// A static event holds a reference to this form until Dispose removes the handler.
			BRIRITOR.UStyle.StyleManage.SkinStyleManage.AfterStyleModeChanged += SkinStyleManage_AfterStyleModeChanged;
		}

		/// <summary>
		/// 创建窗口
		/// </summary>
		/// <param name="sortId">sortId</param>
		public FrmSystemManage(string sortId)
		{
			InitializeComponent();
			// Load selects the tree node whose Name equals this id.
			m_StartSortId = sortId;
			BRIRITOR.UStyle.StyleManage.SkinStyleManage.AfterStyleModeChanged += SkinStyleManage_AfterStyleModeChanged;
		}

		#endregion

		#region [ 页面事件 ]
		/// <summary>
		/// 窗体Load
		/// </summary>
		private void FrmSystemManage_Load(object sender, EventArgs e)
		{
			try
			{
				if(this.DesignMode) return;
				//初始化绑定
				InitBindSort();
				//默认选中第一个
				if(this.t_tv_Module.Nodes.Count > 0)
				{
					if(string.IsNullOrEmpty(m_StartSortId))
						this.t_tv_Module.SelectedNode = this.t_tv_Module.Nodes[0];
					else
					{
						// Find matches node Name, which CreateSortTreeView sets to SortId, so a
						// top-level search is enough. With no match, nothing is selected and the
						// right pane stays empty.
						TreeNode[] tmpNodes = this.t_tv_Module.Nodes.Find(m_StartSortId,false);
						// Setting SelectedNode raises AfterSelect, which binds the module panel.
						if(tmpNodes.Length>0) this.t_tv_Module.SelectedNode = tmpNodes[0];
					}
				}
				// Subscribed after the tree exists, so a style refresh only has to rebuild the
				// image list.
				StyleManage.OnRefreshStyle += StyleManage_OnRefreshStyle;
			}
			catch(Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// 模块选择改变
		/// </summary>
		private void t_tv_Module_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				// The node Name carries the entry's SortId.
				BindSubControl(e.Node.Name);
			}
			catch(Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// 皮肤颜色事件方案
		/// </summary>
		private void SkinStyleManage_AfterStyleModeChanged(object sender,EventArgs e)
		{
			// Only the visible panel is recolored. Hidden panels get the form's BackColor again
			// when BindSubControl shows them.
			if(this.SupportSubject && m_CurrentPanel != null)
			{
				m_CurrentPanel.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.CommonBackColor;
			}
			Invalidate();
		}
		#endregion

		#region [ BindSort ]
		/// <summary>
		/// 初始化系统管理
		/// </summary>
		private void InitBindSort()
		{
			m_BindCollection = CreateBindSort();
			// With no entries, the hint label shows and the tree stays empty, so Load selects
			// nothing.
			if(m_BindCollection.Count == 0) this.t_lbl_Hint.Visible = true;
			InitSortImageList(m_BindCollection);
			CreateSortTreeView(m_BindCollection);
		}
		
		/// <summary>
		/// 创建绑定模块集合
		/// </summary>
		/// <returns></returns>
		private List<MManageSort> CreateBindSort()
		{
			BSystemManage defBizManage = new BSystemManage();
			List<MManageSort> defCollection = defBizManage.GetManageModules();
			foreach(MManageSort tmpItem in defCollection)
			{
				// Clears any cached control so BindControl builds a new one. Non-custom entries
				// get CreateFunctionPanel as their factory, while custom entries keep their own
				// OnCreatePanel.
				tmpItem.Reset();
				if(!tmpItem.IsCustom) tmpItem.OnCreatePanel = CreateFunctionPanel;
			}
			return defCollection;
		}
		
		/// <summary>
		/// 初始化模块图片列表
		/// </summary>
		private void InitSortImageList(List<MManageSort> myCollection)
		{
			ImageList defList = new ImageList();
			defList.ColorDepth = ColorDepth.Depth32Bit;
			defList.ImageSize = new Size(24,24);
			// The folder image is stored under its own key. Entries with no ImageName or no bitmap
			// are skipped, so nodes using that key find no image.
			Bitmap tmpBitMap = StyleManage.GetImage("sortfolder");
			if(tmpBitMap != null) defList.Images.Add("sortfolder",tmpBitMap);
			
			foreach(MManageSort tmpItem in myCollection)
			{
				if(string.IsNullOrEmpty(tmpItem.ImageName)) continue;
				Bitmap defBitmap = StyleManage.GetImage(tmpItem.ImageName);
				if(defBitmap == null) continue;
				defList.Images.Add(tmpItem.ImageName,defBitmap);
			}
			// Replaces the whole list, so a style refresh can swap in new icons while node keys
			// stay the same.
			this.t_tv_Module.ImageList = defList;
		}
		
		/// <summary>
		/// 创建模块树
		/// </summary>
		/// <param name="myCollection"></param>
		private void CreateSortTreeView(List<MManageSort> myCollection)
		{
			foreach(MManageSort tmpItem in myCollection)
			{
				TreeNode defNode = new TreeNode();
				defNode.Name = tmpItem.SortId;
				defNode.Text = "   "+tmpItem.SortName;
				defNode.ImageKey = tmpItem.ImageName;
				defNode.SelectedImageKey = tmpItem.ImageName;
				this.t_tv_Module.Nodes.Add(defNode);
			}
		}
		
		/// <summary>
		/// 绑定子控件
		/// </summary>
		private void BindSubControl(string sortId)
		{
			Control tmpPanel = m_CurrentPanel;
			// Takes the first entry with a matching SortId. An unknown id returns early and leaves
			// the current panel showing.
			MManageSort bindSort = m_BindCollection.Find(myItem => myItem.SortId == sortId);
			if(bindSort == null) return;
			
			// The first access creates the control through OnCreatePanel and caches it, so later
			// selections reuse the same instance. If creation throws, the AfterSelect handler
			// reports the error.
			m_CurrentPanel = bindSort.BindControl;
			// A control without a parent has not been added yet. It is added once and afterwards
			// only made visible or hidden.
			if(m_CurrentPanel.Parent == null)
			{
				this.t_spl_System.Panel2.Controls.Add(m_CurrentPanel);
			}
			//背景颜色
			m_CurrentPanel.BackColor = this.BackColor;
			m_CurrentPanel.Visible = true;
			m_CurrentPanel.Focus();
			// The old panel is hidden after the new one is shown, and only if they differ, so
			// selecting the same module again keeps it visible.
			if(tmpPanel != null && m_CurrentPanel != tmpPanel) tmpPanel.Visible = false;
			// RefreshData runs on every selection, including for reused panels.
			if(m_CurrentPanel is IManagePanel) (m_CurrentPanel as IManagePanel).RefreshData();
		}
		
		/// <summary>
		/// 创建功能界面
		/// </summary>
		private Control CreateFunctionPanel(string sortId)
		{
			Control defControl = null;
			// An id that does not convert falls back to Unknown and goes through the default
			// branch.
			SystemModules tmpModule = SwitchObject.SwitchToEnumValue<SystemModules>(sortId,SystemModules.Unknown);
			switch(tmpModule)
			{
				case SystemModules.LogoutManage:
					defControl = CreateSoftwareLogoutControl();
					break;
				default:
					defControl = FormManage.CreateFunctionPanel(tmpModule,null);
					break;
			}
			// A factory returning null becomes a CysaRelException with the resource message.
			if(defControl == null)  throw new CysaRelException(Resources.H_366,ExceptionType.UI);
			defControl.Dock = DockStyle.Fill;
			return defControl;
		}
		
		/// <summary>
		/// 创建软件退出管理
		/// </summary>
		private Control CreateSoftwareLogoutControl()
		{
			ControlFactory factory = new ControlFactory();
			Control defControl = factory.GetSoftwareLogoutControl(BeforeLogoutSoftware,AfterLogoutSoftware);
			// The extra 11 pixels of height match the 11-pixel top padding below. The width leaves
			// 12 pixels, the same as Panel2's left padding.
			defControl.Height += 11;
			defControl.Width = this.t_spl_System.Panel2.Width- 12;
			defControl.Padding = new Padding(5,11,0,0);
			return defControl;
		}
		
		/// <summary>
		/// 软件退出前
		/// </summary>
		private void BeforeLogoutSoftware(LogoutEventArgs e)
		{
			// The tree stays disabled during logout so no other module can be opened.
			// AfterLogoutSoftware decides whether to enable it again.
			this.t_tv_Module.Enabled = false;
			if(FormManage.BeforeSoftwareLogout != null) FormManage.BeforeSoftwareLogout(e);
		}
		
		/// <summary>
		/// 软件退出后
		/// </summary>
		private void AfterLogoutSoftware(LogoutResultEventArgs e)
		{
			LogoutResults tmpResult = e.LogoutResult;
			switch(tmpResult)
			{
				case LogoutResults.MainProgram:
					// For the main program, a main client or a matching local IP sets IsForceExit
					// and leaves the tree disabled. Otherwise the tree is enabled again. Results
					// not named here leave it as it is.
					if(e.MainClient || e.LocalIp == InitMonitoring.LocalIP) ManageConfig.IsForceExit = true;
					else this.t_tv_Module.Enabled = true;
					break;
				case LogoutResults.LogOff:
				case LogoutResults.Exit:
					this.t_tv_Module.Enabled = true;
					break;
			}
			// The shared hook runs after the local state has been updated.
			if(FormManage.AfterSoftwareLogout != null) FormManage.AfterSoftwareLogout(e);
		}
		
		/// <summary>
		/// 刷新模块
		/// </summary>
		private void StyleManage_OnRefreshStyle()
		{
			// Tree nodes keep their image keys, so rebuilding the list is enough to update the
			// icons.
			InitSortImageList(m_BindCollection);
		}
		#endregion

		#region [ 窗体设计 ]
		/// <summary>
		/// 释放资源
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Detaching prevents the static events from calling back into this disposed form.
				BRIRITOR.UStyle.StyleManage.SkinStyleManage.AfterStyleModeChanged -= SkinStyleManage_AfterStyleModeChanged;
				StyleManage.OnRefreshStyle -= StyleManage_OnRefreshStyle;
			}
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 初始化控件
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.t_spl_System = new USplitContainer(this.components);
			this.t_tv_Module = new UTreeView(this.components);
			this.t_lbl_Hint = new ULabel(this.components);
			((ISupportInitialize)this.t_spl_System).BeginInit();
			this.t_spl_System.Panel1.SuspendLayout();
			this.t_spl_System.Panel2.SuspendLayout();
			this.t_spl_System.SuspendLayout();
			this.SuspendLayout();
			// 
			// t_spl_System
			// 
			this.t_spl_System.Cursor = Cursors.Default;
			this.t_spl_System.Dock = DockStyle.Fill;
			this.t_spl_System.IsPaintSpliter = false;
			this.t_spl_System.IsSplitterFixed = true;
			this.t_spl_System.Location = new Point(12,44);
			this.t_spl_System.Name = "t_spl_System";
			this.t_spl_System.Panel1.Controls.Add(this.t_tv_Module);
			this.t_spl_System.Panel2.Controls.Add(this.t_lbl_Hint);
			this.t_spl_System.Panel2.Padding = new Padding(12,0,0,0);
			this.t_spl_System.Size = new Size(865,499);
			this.t_spl_System.SplitterDistance = 218;
			this.t_spl_System.SplitterWidth = 1;
			this.t_spl_System.TabIndex = 1;
			// 
			// t_tv_Module
			// 
			this.t_tv_Module.BackColor = Color.White;
			this.t_tv_Module.BorderStyle = BorderStyle.FixedSingle;
			this.t_tv_Module.Dock = DockStyle.Fill;
			this.t_tv_Module.FullRowSelect = true;
			this.t_tv_Module.HideSelection = false;
			this.t_tv_Module.ItemHeight = 36;
			this.t_tv_Module.Location = new Point(0,0);
			this.t_tv_Module.Name = "t_tv_Module";
			this.t_tv_Module.ShowLines = false;
			this.t_tv_Module.Size = new Size(218,499);
			this.t_tv_Module.TabIndex = 0;
			this.t_tv_Module.AfterSelect += new TreeViewEventHandler(this.t_tv_Module_AfterSelect);
			// 
			// t_lbl_Hint
			// 
			this.t_lbl_Hint.AutoSize = true;
			this.t_lbl_Hint.BackColor = Color.Transparent;
			this.t_lbl_Hint.Location = new Point(218,209);
			this.t_lbl_Hint.Name = "t_lbl_Hint";
			this.t_lbl_Hint.Size = new Size(209,12);
			this.t_lbl_Hint.TabIndex = 0;
			this.t_lbl_Hint.Text = "当前用户没有可管理的系统模块";
			this.t_lbl_Hint.Visible = false;
			// 
			// FrmSystemManage
			// 
			this.AutoScaleDimensions = new SizeF(6F,12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(889,553);
			this.Controls.Add(this.t_spl_System);
			this.Name = "FrmSystemManage";
			this.Padding = new Padding(12,44,12,10);
			this.Text = "系统管理";
			this.Load += new EventHandler(this.FrmSystemManage_Load);
			this.t_spl_System.Panel1.ResumeLayout(false);
			this.t_spl_System.Panel2.ResumeLayout(false);
			this.t_spl_System.Panel2.PerformLayout();
			((ISupportInitialize)this.t_spl_System).EndInit();
			this.t_spl_System.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
