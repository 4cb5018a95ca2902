/*
 * A WinForms user control that lays out one left-docked column panel for each column configuration
 * returned by a host-assigned delegate, then resizes, refreshes state, restyles and locks those
 * child panels. OnReadColumnConfig must be set before InitPanel, and InitPanel records the
 * baseline width that RefreshInterfaceLayout shares out. RefreshValidateResult runs on the UI
 * thread and either rebuilds every column or only refreshes their state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.Monitoring.Model.FlowControl;


namespace BRIRITOR.CysaRel.Manage.MainForm.SysPanel
{
	/// <summary>
	/// 警务综合信息基层面板
	/// </summary>
	public class UecBizBasePanel : UserControl
	{
		private ReadColumnConfigEventHandle m_OnReadColumnConfig;
		/// <summary>
		/// Width captured on the first InitPanel call; zero means not yet captured, so later
		/// rebuilds keep the original baseline.
		/// </summary>
		private int m_NormalWidth = 0;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Dll:实时监控提供的接口：获取监控列配置; 由主窗口wndMain来赋值
		/// </summary>
		public ReadColumnConfigEventHandle OnReadColumnConfig
		{
			get{ return m_OnReadColumnConfig;}
			set{ m_OnReadColumnConfig = value;}
		}
		/// <summary>
		/// 获取此基面板所有列配置
		/// </summary>
		public List<MColumnConfig> ColumnConfigList { get; private set; }

		public UecBizBasePanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returning null gives the object an unlimited remoting lifetime lease.
		/// </summary>
		public override Object InitializeLifetimeService()
		{
			return null;
		}


		/// <summary>
		/// 初始化面板
		/// </summary>
		public void InitPanel()
		{
			if(m_NormalWidth == 0) m_NormalWidth = this.Width;

			// Without a delegate the list stays null and no columns are built.
			ColumnConfigList = OnReadColumnConfig == null ? null :
				OnReadColumnConfig();

			if(ColumnConfigList == null) return;

			//逆序追加,保证LeftDock顺序正确
			for( int xi = ColumnConfigList.Count - 1;xi >= 0 ;xi--) 
			{	
				MColumnConfig myItem   = ColumnConfigList[xi];
				UecModulePanel myPanel = new UecModulePanel();
				myPanel.Dock		   = DockStyle.Left;
				myPanel.Width		   = myItem.ColumnWidth;
				myPanel.BackColor	   = Color.Transparent;
				// The column's config is kept in Tag so later layout passes can recompute widths
				// from it.
				myPanel.Tag			   = myItem;

				// 绑定此列数据相应模块列表
				myPanel.BindModuleList(myItem);
				this.Controls.Add(myPanel);
			}
		}


		/// <summary>
		/// 重新布局【监控面板全局尺寸变更】
		/// </summary>
		public void RefreshInterfaceLayout()
		{
			int xJustWidth = 0;
			if(this.Controls.Count > 0)
				xJustWidth = (this.Width - m_NormalWidth) / this.Controls.Count;

			this.SuspendLayout();

			// Every child is expected to be a UecModulePanel whose Tag holds an MColumnConfig.
			foreach(UecModulePanel myPanel in this.Controls)
			{
				MColumnConfig myConfig   = myPanel.Tag as MColumnConfig;
				myPanel.Width = myConfig.ColumnWidth + xJustWidth; //调整列宽
				myPanel.RefreshInterfaceLayout();
				this.Invalidate();
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// 更新各个模块当前的状态信息
		/// </summary>
		public void RefreshModuleState ()
		{
			for(int xi = 0; xi < this.Controls.Count; xi++)
			{
				UecModulePanel myPanel = this.Controls[xi] as UecModulePanel;
				if(myPanel == null) continue;
				myPanel.RefreshModuleState ();		
			}
			this.Invalidate();
		}

		/// <summary>
		/// 根据监控模块验证情况来更新界面
		/// </summary>
		public void RefreshValidateResult (MValidateResult model)
		{
			Action myUpdate = () => 
				{
					//更新布局？
					if(model.IsUpdateModule)
					{
						//删除旧模块
						this.SuspendLayout();
						// Clear removes the children without disposing them, so they are copied
						// out first and disposed afterwards.
						Control[] myOldPanels = new Control[this.Controls.Count];
						this.Controls.CopyTo(myOldPanels, 0);
						this.Controls.Clear();
						foreach(Control myOld in myOldPanels) myOld.Dispose();

						//创建新模块
						this.InitPanel(); 

						this.ResumeLayout();
					}
					else 
					{
						//修改状态
						RefreshModuleState();
					}

				};

			// Invoke runs the update synchronously on the UI thread; before the handle exists the
			// update is skipped.
			if(this.Created) 
				this.Invoke(myUpdate);
		}


		/// <summary>
		/// 根据用户自定义样式重新绘制界面
		/// </summary>
		public void RefreshUserStyle ()
		{
			for(int xi = 0; xi < this.Controls.Count; xi++)
			{
				UecModulePanel myPanel = this.Controls[xi] as UecModulePanel;
				if(myPanel == null) continue;
				// Panels whose ColumnId is not in the current config list are left unchanged.
				MColumnConfig  myConfig = ColumnConfigList.Find((myItem) => myItem.ColumnId == myPanel.CurrentConfig.ColumnId);
                if (myConfig == null) continue;

				myPanel.RefreshPanelImage (myConfig);

			}
		}
		
		/// <summary>
		/// 设置界面禁用
		/// </summary>
		/// <param name="isLock">禁用还是恢复</param>
		internal void SetInterfaceState (bool isLock)
		{
			for(int xi = 0; xi < this.Controls.Count; xi++)
			{
				UecModulePanel myPanel = this.Controls[xi] as UecModulePanel;
				if(myPanel == null) continue;
				myPanel.SetInterfaceState (isLock);		
			}
		}


		/// <summary>
		/// 释放资源
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			this.DoubleBuffered = true;
			this.Padding = new Padding(60, 20, 0, 0);
			this.Size = new Size(880, 350);
			this.ResumeLayout(false);
		}
	}
}
