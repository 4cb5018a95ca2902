/*
 * Lets the user pick a run mode (server or client) and a database type, shows a settings control
 * for that type, and then tests or saves the connection. MainForm_Load sets up the window, binds
 * the type list and shows the first settings control. Changing the selected type swaps in a
 * settings control cached on that type's MSettingInfo, and m_CurrentConnect tracks which one is
 * showing. The Test and Complete buttons validate on the UI thread, disable the interface and do
 * their connection work on a background thread, which returns to the UI through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.DataBaseTool.Bll;
using BRIRITOR.DataBaseTool.Model;
using BRIRITOR.DataBaseTool.Properties;
using BRIRITOR.DataBaseTool.SubControl;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.DataBaseTool
{
	/// <summary>
	/// 获取基础数据界面
	/// </summary>
	internal class MainForm : UBaseForm
	{
		#region Fields (2) 

		/// <summary>
		/// 设置配置文件管理类
		/// </summary>
		private BConfigManage m_ConfigManager;

		/// <summary>
		/// 当前加载的数据库连接类
		/// </summary>
		private MSettingInfo m_CurrentConnect;

		private System.ComponentModel.IContainer components = null;
		private PictureBox t_pb_Image;
		private USplitContainer t_spl_Container;
		private UGroupBox t_grp_SoftMode;
		private URadioButton t_ra_Client;
		private URadioButton t_ra_Server;
		private UGroupBox t_grp_Setting;
		private UComboBox t_cmb_DbType;
		private ULabel uLabel1;
		private USplitContainer t_spl_Connect;
		private UButton t_btn_Complete;
		private UButton t_btn_Test;
		private UProgressPanel t_pgp_Wait;

		#endregion Fields

		#region Constructors (1) 

		/// <summary>
		/// 构造函数
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			// Created here so it exists before MainForm_Load reads stored settings through
			// InitSoftMode, BindDatabaseType and GetDBSettingControl.
			m_ConfigManager = new BConfigManage();
		}

		#endregion Constructors

		#region Event Handlers (10) 

		/// <summary>
		/// 界面初始化事件
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			if (this.DesignMode)
			{
				return;
			}

			// The order matters: the combo must be bound before LoadDbSettingControl reads its
			// SelectedItem. The flag file is removed at start, and CompleteConnectInfo writes it
			// again only after a save succeeds.
			try
			{
				//初始化界面
				this.InitInterface();

				//绑定数据库列表
				this.BindDatabaseType();

				//加载数据库连接设置界面
				this.LoadDbSettingControl();

				//删除标记文件
				System.IO.File.Delete(ParamsConfig.AppPath + ParamsConfig.FlagFileName);
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// 数据库类型改变事件
		/// </summary>
		private void t_cmb_DbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only changes made while the combo has focus and an item is selected reload the
			// settings control.
			if (!this.t_cmb_DbType.Focused || this.t_cmb_DbType.SelectedIndex < 0)
			{
				return;
			}

			try
			{
				this.LoadDbSettingControl();
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// 服务模式选中触发事件
		/// </summary>
		private void t_ra_Server_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps the static ParamsConfig.IsServer in step with the radio button, including when
			// InitSoftMode or the SQLite branch of LoadDbSettingControl set Checked in code.
			ParamsConfig.IsServer = this.t_ra_Server.Checked;
		}

		/// <summary>
		/// 测试连接按钮事件
		/// </summary>
		private void t_btn_Test_Click(object sender, EventArgs e)
		{
			//进行连接前的验证
			ISettingControl mySetting = this.m_CurrentConnect.BindConfig;
			// A true result ends the handler before the interface is disabled or any thread
			// starts.
			bool validateResult = mySetting.ValidateBeforeConnect();
			if (validateResult)
			{
				return;
			}

			//树立数据库对象
			MConnectInfo myInfo = mySetting.GetConnectInfo(true);

			// The interface stays disabled, with the wait panel shown, until TestConnectInfo
			// re-enables it through Invoke on success or failure.
			this.SetInterfaceEnable(false);

			//开始连接测试动作
			Thread thread = new Thread(this.TestConnectInfo);
			// As a background thread, an unfinished test does not keep the process alive after the
			// form closes.
			thread.IsBackground = true;
			thread.Start(myInfo);
		}

		/// <summary>
		/// 完成按钮事件
		/// </summary>
		private void t_btn_Complete_Click(object sender, EventArgs e)
		{
			//进行连接前的验证
			ISettingControl mySetting = this.m_CurrentConnect.BindConfig;
			bool validateResult = mySetting.ValidateBeforeConnect();
			if (validateResult)
			{
				return;
			}

			// The settings control itself is passed, not connection info, because
			// CompleteConnectInfo reads the info twice: once before and once after
			// ExecuteFunction.
			this.SetInterfaceEnable(false);

			//开始连接保存动作
			Thread thread = new Thread(this.CompleteConnectInfo);
			thread.IsBackground = true;
			thread.Start(mySetting);
		}

		#endregion Event Handlers

		#region Methods (8)

		#region Methods (8) 

		// Private Methods (8) 

		/// <summary>
		/// 初始化界面
		/// </summary>
		private void InitInterface()
		{
			//设置窗体标题
			this.Text = ParamsConfig.GetParameterValue(ParameterNames.SoftwareName);

			//载入图片
			this.t_pb_Image.Image = ParamsConfig.GetImage(ImageNames.FormImage);

			// The form icon image is scaled to 48x48 before it is turned into an icon handle.
			Bitmap iconMap = new Bitmap(ParamsConfig.GetImage(ImageNames.FormIcon), new Size(48, 48));
			IntPtr iconHandle = iconMap.GetHicon();
			this.Icon = System.Drawing.Icon.FromHandle(iconHandle);

			//初始化软件运行模式
			this.InitSoftMode();

			//是否忽略运行模式的选择
			bool ignoreMode = ParamsConfig.GetParameterValueOfBool(ParameterNames.IgnoreModeSelect);

			//忽略选择运行模式
			if (ignoreMode)
			{
				// Collapsing Panel1 only hides the run-mode group; the mode already chosen by
				// InitSoftMode still applies.
				this.t_spl_Container.Panel1Collapsed = true;
			}
		}

		/// <summary>
		/// 初始化软件模式
		/// </summary>
		private void InitSoftMode()
		{
			// StartMode 1 locks the mode group; LoadDbSettingControl keeps this rule for
			// non-SQLite types.
			if (ParamsConfig.StartMode == 1)
			{
				this.t_grp_SoftMode.Enabled = false;
			}

			string isServer = this.m_ConfigManager.ReadConfigValue(ConfigNames.IsServer);
			// A missing stored value means server mode. Otherwise Convert.ToBoolean parses the
			// text and throws on anything but a boolean string, which MainForm_Load reports.
			if (String.IsNullOrEmpty(isServer))
			{
				this.t_ra_Server.Checked = true;
			}
			else
			{
				bool value = Convert.ToBoolean(isServer);
				if (value)
				{
					this.t_ra_Server.Checked = true;
				}
				else
				{
					this.t_ra_Client.Checked = true;
				}
			}

			// Set directly because the designer already checks t_ra_Server, so setting it true
			// again raises no CheckedChanged.
			ParamsConfig.IsServer = this.t_ra_Server.Checked;
		}

		/// <summary>
		/// 绑定数据库类型列表
		/// </summary>
		private void BindDatabaseType()
		{
			List<MSettingInfo> dbList = this.GetVisibleDBList();

			// The combo binds to the DbType and DbName properties of each MSettingInfo.
			this.t_cmb_DbType.ValueMember = "DbType";
			this.t_cmb_DbType.DisplayMember = "DbName";
			this.t_cmb_DbType.DataSource = dbList;
			this.t_cmb_DbType.Focus();

			// Priority is SqlServer, then the stored config, then the start parameters. For
			// example, start parameters "-SQLite" pick SQLite. "sqlserver" is tested first, so
			// text containing both picks SqlServer.
			DatabaseTypes dbType = DatabaseTypes.SqlServer;
			string dbTypeString = this.m_ConfigManager.ReadConfigValue(ConfigNames.DbType);
			if (!String.IsNullOrEmpty(dbTypeString))
			{
				dbType = SwitchObject.SwitchToDataStorage(dbTypeString);
			}
			//启动参数
			if (!String.IsNullOrEmpty(ParamsConfig.StartParams))
			{
				if (ParamsConfig.StartParams.ToLower().Contains("sqlserver"))
				{
					dbType = DatabaseTypes.SqlServer;
				}
				else if (ParamsConfig.StartParams.ToLower().Contains("sqlite"))
				{
					dbType = DatabaseTypes.SQLite;
				}
			}

			// If the chosen type is not in the visible list, no index is set and the combo keeps
			// its current selection.
			for (int i = 0; i < this.t_cmb_DbType.Items.Count; i++)
			{
				if ((this.t_cmb_DbType.Items[i] as MSettingInfo).DbType == dbType)
				{
					this.t_cmb_DbType.SelectedIndex = i;
					break;
				}
			}

			//是否允许用户选择数据库
			this.t_cmb_DbType.Enabled = ParamsConfig.GetParameterValueOfBool(ParameterNames.AllowUserChooseDataBase);
			return;
		}

		/// <summary>
		/// 获取可见的数据库列表
		/// </summary>
		private List<MSettingInfo> GetVisibleDBList()
		{
			// The list is comma-separated and empty entries are skipped, so "SqlServer,,SQLite"
			// gives two models, each named by its enum value. A missing list throws.
			string dbListString = ParamsConfig.GetParameterValue(ParameterNames.DatabaseList);
			if (String.IsNullOrEmpty(dbListString))
			{
				throw new DBToolException("数据库列表无法获取", ExceptionType.SystemErr);
			}

			List<MSettingInfo> dbList = new List<MSettingInfo>();
			string[] dbArray = dbListString.Split(',');
			foreach (string oneDbString in dbArray)
			{
				if (String.IsNullOrEmpty(oneDbString))
				{
					continue;
				}

				MSettingInfo myModel = new MSettingInfo();
				myModel.DbType = SwitchObject.SwitchToDataStorage(oneDbString);
				myModel.DbName = myModel.DbType.ToString();

				dbList.Add(myModel);
			}

			return dbList;
		}

		/// <summary>
		/// 读取数据库连接前的设置
		/// </summary>
		private void LoadDbSettingControl()
		{
			//读取当前选择的数据库类型
			MSettingInfo currentSelect = this.t_cmb_DbType.SelectedItem as MSettingInfo;
			// This is a reference compare, so reselecting the shown type does nothing; on first
			// load m_CurrentConnect is null.
			if (this.m_CurrentConnect == currentSelect)
			{
				return;
			}

			// SQLite forces server mode and locks the mode group.
			if (currentSelect.DbType == DatabaseTypes.SQLite)
			{
				this.t_ra_Server.Checked = true;
				this.t_grp_SoftMode.Enabled = false;
			}
			else
			{
				this.t_grp_SoftMode.Enabled = ParamsConfig.StartMode != 1;
			}

			//更新当前界面
			this.m_CurrentConnect = currentSelect;

			//读取当前已缓存的连接设置界面
			Control control = this.GetDBSettingControl(this.m_CurrentConnect);

			//重新渲染
			this.Refresh();

			//加入引用
			this.t_spl_Connect.Panel2.Controls.Add(control);
			// Controls of earlier selected types stay in Panel2; BringToFront puts the current one
			// above them.
			control.BringToFront();
		}

		/// <summary>
		/// 获取窗体对象
		/// </summary>
		/// <param name="myModel">当前连接对象</param>
		/// <returns>当前连接设置界面</returns>
		private Control GetDBSettingControl(MSettingInfo myModel)
		{
			// Each MSettingInfo builds its control once, so values entered earlier are still there
			// when the user switches back.
			if (myModel.BindConfig != null)
			{
				return myModel.BindConfig as Control;
			}

			//根据连接类型加载界面
			Control control = null;
			switch (myModel.DbType)
			{
				case DatabaseTypes.Oracle:
					control = new DBSettingOfOracle();
					break;
				case DatabaseTypes.SQLite:
					control = new DBSettingOfSQLite();
					break;
				case DatabaseTypes.SqlServer:
					control = new DBSettingOfSQLServer();
					break;
				case DatabaseTypes.MySQL:
					control = new DBSettingOfMySQL();
					break;
			}
			control.Dock = DockStyle.Fill;
			myModel.BindConfig = control as ISettingControl;

			//载入缓存的默认值
			MConnectInfo myInfo = this.m_ConfigManager.ReadConnectInfo();
			myModel.BindConfig.InitConnectInfo(myInfo);

			return control;
		}

		/// <summary>
		/// 测试数据库连接
		/// </summary>
		private void TestConnectInfo(object obj)
		{
			try
			{
				// This runs on the worker thread; the UI is touched only through Invoke.
				MConnectInfo connectInfo = obj as MConnectInfo;
				//测试数据库连接正常
				IDataHelper helper = DataHelperFactory.GetDataHelper(connectInfo.DbType, connectInfo.ConnectString);
				helper.TestConnected();

				AnonymityEventHandle eventHandle = new AnonymityEventHandle(delegate()
				{
					this.SetInterfaceEnable(true);
					UMessageBox.Enter(Resources.HeaderText003);
				});
				// Invoke needs a created window handle; if the form is gone, no result is shown.
				if (this.Created)
				{
					this.Invoke(eventHandle);
				}
			}
			catch (Exception ex)
			{
				AnonymityEventHandle eventHandle = new AnonymityEventHandle(delegate()
				{
					this.SetInterfaceEnable(true);
					UMessageBox.Exception(ex);
				});
				if (this.Created)
				{
					this.Invoke(eventHandle);
				}
			}
		}

		/// <summary>
		/// 完成数据库连接
		/// </summary>
		private void CompleteConnectInfo(object obj)
		{
			try
			{
				ISettingControl myInterface = obj as ISettingControl;
				MConnectInfo myInfo = null;

				// GetConnectInfo reads control values, so it runs on the UI thread. Invoke blocks
				// until it finishes, so myInfo is set before the test below uses it.
				AnonymityEventHandle handleBeforeFunction = new AnonymityEventHandle(delegate()
				{
					myInfo = myInterface.GetConnectInfo(true);
				});
				if (this.Created)
				{
					this.Invoke(handleBeforeFunction);
				}

				//测试数据库连接正常
				IDataHelper helper = DataHelperFactory.GetDataHelper(myInfo.DbType, myInfo.ConnectString);
				helper.TestConnected();

				//如果执行自定义函数失败
				bool result = myInterface.ExecuteFunction();
				// A false result from ExecuteFunction only re-enables the interface; this form
				// shows no message for it.
				if (!result)
				{
					if (this.Created)
					{
						this.Invoke(new AnonymityEventHandle(delegate() { this.SetInterfaceEnable(true); }));
					}
					return;
				}

				// The info is read again, now with false, after the function ran. It is saved, the
				// empty flag file is written, the user is told, and the form closes.
				AnonymityEventHandle handleAfterFunction = new AnonymityEventHandle(delegate()
				{
					myInfo = myInterface.GetConnectInfo(false);

					//保存连接配置文件
					this.m_ConfigManager.SaveConnectInfo(myInfo);

					//生成标记文件
					System.IO.File.WriteAllText(ParamsConfig.AppPath + ParamsConfig.FlagFileName, "");

					this.SetInterfaceEnable(true);
					UMessageBox.Enter(Resources.HeaderText004);
					this.Close();
				});
				if (this.Created)
				{
					this.Invoke(handleAfterFunction);
				}
			}
			catch (Exception ex)
			{
				// Any failure in the test, the function or the save is shown on the UI thread, and
				// the interface is re-enabled.
				AnonymityEventHandle eventHandle = new AnonymityEventHandle(delegate()
				{
					this.SetInterfaceEnable(true);
					UMessageBox.Exception(ex);
				});
				if (this.Created)
				{
					this.Invoke(eventHandle);
				}
			}
		}

		/// <summary>
		/// 设置界面是否启用
		/// </summary>
		/// <param name="isEnable">是否启用</param>
		private void SetInterfaceEnable(bool isEnable)
		{
			// The wait panel is visible exactly while the other controls are disabled.
			this.t_pgp_Wait.Visible = !isEnable;
			this.t_spl_Container.Enabled = isEnable;
			this.t_btn_Test.Enabled = isEnable;
			this.t_btn_Complete.Enabled = isEnable;
		}

		#endregion Methods

		#endregion Methods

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

		/// <summary>
		/// In this layout t_ra_Server starts checked and t_pgp_Wait starts hidden; the panel shows
		/// only when SetInterfaceEnable(false) runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.t_pb_Image = new PictureBox();
			this.t_spl_Container = new USplitContainer(this.components);
			this.t_grp_SoftMode = new UGroupBox(this.components);
			this.t_ra_Client = new URadioButton(this.components);
			this.t_ra_Server = new URadioButton(this.components);
			this.t_grp_Setting = new UGroupBox(this.components);
			this.t_spl_Connect = new USplitContainer(this.components);
			this.t_cmb_DbType = new UComboBox(this.components);
			this.uLabel1 = new ULabel(this.components);
			this.t_btn_Complete = new UButton(this.components);
			this.t_btn_Test = new UButton(this.components);
			this.t_pgp_Wait = new UProgressPanel();
			((System.ComponentModel.ISupportInitialize)(this.t_pb_Image)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.t_spl_Container)).BeginInit();
			this.t_spl_Container.Panel1.SuspendLayout();
			this.t_spl_Container.Panel2.SuspendLayout();
			this.t_spl_Container.SuspendLayout();
			this.t_grp_SoftMode.SuspendLayout();
			this.t_grp_Setting.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.t_spl_Connect)).BeginInit();
			this.t_spl_Connect.Panel1.SuspendLayout();
			this.t_spl_Connect.SuspendLayout();
			this.SuspendLayout();
			// 
			// t_pb_Image
			// 
			this.t_pb_Image.Location = new Point(12, 46);
			this.t_pb_Image.Name = "t_pb_Image";
			this.t_pb_Image.Size = new Size(190, 340);
			this.t_pb_Image.SizeMode = PictureBoxSizeMode.CenterImage;
			this.t_pb_Image.TabIndex = 6;
			this.t_pb_Image.TabStop = false;
			// 
			// t_spl_Container
			// 
			this.t_spl_Container.Cursor = Cursors.Default;
			this.t_spl_Container.FixedPanel = FixedPanel.Panel1;
			this.t_spl_Container.IsPaintSpliter = false;
			this.t_spl_Container.IsSplitterFixed = true;
			this.t_spl_Container.Location = new Point(209, 46);
			this.t_spl_Container.Name = "t_spl_Container";
			this.t_spl_Container.Orientation = Orientation.Horizontal;
			this.t_spl_Container.Panel1.Controls.Add(this.t_grp_SoftMode);
			this.t_spl_Container.Panel2.Controls.Add(this.t_grp_Setting);
			this.t_spl_Container.Size = new Size(350, 306);
			this.t_spl_Container.SplitterDistance = 52;
			this.t_spl_Container.TabIndex = 7;
			// 
			// t_grp_SoftMode
			// 
			this.t_grp_SoftMode.CaptionTextFont = new Font(ResourceStrings.StringTable.GetString(276), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.t_grp_SoftMode.Controls.Add(this.t_ra_Client);
			this.t_grp_SoftMode.Controls.Add(this.t_ra_Server);
			this.t_grp_SoftMode.DrawType = UGroupBoxDrawTypes.LineBorder;
			this.t_grp_SoftMode.Location = new Point(4, 5);
			this.t_grp_SoftMode.Name = "t_grp_SoftMode";
			this.t_grp_SoftMode.Size = new Size(342, 44);
			this.t_grp_SoftMode.TabIndex = 0;
			this.t_grp_SoftMode.TabStop = false;
			this.t_grp_SoftMode.Text = ResourceStrings.StringTable.GetString(316);
			// 
			// t_ra_Client
			// 
			this.t_ra_Client.AutoSize = true;
			this.t_ra_Client.BackColor = Color.Transparent;
			this.t_ra_Client.Location = new Point(202, 22);
			this.t_ra_Client.Name = "t_ra_Client";
			this.t_ra_Client.Size = new Size(59, 16);
			this.t_ra_Client.TabIndex = 4;
			this.t_ra_Client.Text = ResourceStrings.StringTable.GetString(356);
			this.t_ra_Client.UseVisualStyleBackColor = false;
			// 
			// t_ra_Server
			// 
			this.t_ra_Server.AutoSize = true;
			this.t_ra_Server.BackColor = Color.Transparent;
			this.t_ra_Server.Checked = true;
			this.t_ra_Server.Location = new Point(95, 22);
			this.t_ra_Server.Name = "t_ra_Server";
			this.t_ra_Server.Size = new Size(71, 16);
			this.t_ra_Server.TabIndex = 1;
			this.t_ra_Server.TabStop = true;
			this.t_ra_Server.Text = ResourceStrings.StringTable.GetString(392);
			this.t_ra_Server.UseVisualStyleBackColor = false;
			this.t_ra_Server.CheckedChanged += new EventHandler(this.t_ra_Server_CheckedChanged);
			// 
			// t_grp_Setting
			// 
			this.t_grp_Setting.CaptionTextFont = new Font(ResourceStrings.StringTable.GetString(276), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.t_grp_Setting.Controls.Add(this.t_spl_Connect);
			this.t_grp_Setting.DrawType = UGroupBoxDrawTypes.LineBorder;
			this.t_grp_Setting.Location = new Point(4, 4);
			this.t_grp_Setting.Name = "t_grp_Setting";
			this.t_grp_Setting.Size = new Size(342, 243);
			this.t_grp_Setting.TabIndex = 0;
			this.t_grp_Setting.TabStop = false;
			this.t_grp_Setting.Text = ResourceStrings.StringTable.GetString(434);
			// 
			// t_spl_Connect
			// 
			this.t_spl_Connect.Cursor = Cursors.Default;
			this.t_spl_Connect.Dock = DockStyle.Fill;
			this.t_spl_Connect.FixedPanel = FixedPanel.Panel1;
			this.t_spl_Connect.IsPaintSpliter = false;
			this.t_spl_Connect.IsSplitterFixed = true;
			this.t_spl_Connect.Location = new Point(3, 17);
			this.t_spl_Connect.Name = "t_spl_Connect";
			this.t_spl_Connect.Orientation = Orientation.Horizontal;
			this.t_spl_Connect.Panel1.Controls.Add(this.t_cmb_DbType);
			this.t_spl_Connect.Panel1.Controls.Add(this.uLabel1);
			this.t_spl_Connect.Size = new Size(336, 223);
			this.t_spl_Connect.SplitterDistance = 28;
			this.t_spl_Connect.TabIndex = 0;
			// 
			// t_cmb_DbType
			// 
			this.t_cmb_DbType.BackColor = Color.White;
			this.t_cmb_DbType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.t_cmb_DbType.DropMenuHeight = 106;
			this.t_cmb_DbType.FormattingEnabled = true;
			this.t_cmb_DbType.IntegralHeight = false;
			this.t_cmb_DbType.Location = new Point(95, 7);
			this.t_cmb_DbType.Name = "t_cmb_DbType";
			this.t_cmb_DbType.SelectedRecord = null;
			this.t_cmb_DbType.Size = new Size(202, 20);
			this.t_cmb_DbType.TabIndex = 3;
			this.t_cmb_DbType.SelectedIndexChanged += new EventHandler(this.t_cmb_DbType_SelectedIndexChanged);
			// 
			// uLabel1
			// 
			this.uLabel1.AutoSize = true;
			this.uLabel1.BackColor = Color.Transparent;
			this.uLabel1.Location = new Point(24, 11);
			this.uLabel1.Name = "uLabel1";
			this.uLabel1.Size = new Size(65, 12);
			this.uLabel1.TabIndex = 2;
			this.uLabel1.Text = ResourceStrings.StringTable.GetString(522);
			// 
			// t_btn_Complete
			// 
			this.t_btn_Complete.BackColor = Color.Transparent;
			this.t_btn_Complete.Location = new Point(482, 363);
			this.t_btn_Complete.Name = "t_btn_Complete";
			this.t_btn_Complete.Size = new Size(70, 23);
			this.t_btn_Complete.TabIndex = 9;
			this.t_btn_Complete.Text = ResourceStrings.StringTable.GetString(568);
			this.t_btn_Complete.UseVisualStyleBackColor = false;
			this.t_btn_Complete.Click += new EventHandler(this.t_btn_Complete_Click);
			// 
			// t_btn_Test
			// 
			this.t_btn_Test.BackColor = Color.Transparent;
			this.t_btn_Test.Location = new Point(406, 363);
			this.t_btn_Test.Name = "t_btn_Test";
			this.t_btn_Test.Size = new Size(70, 23);
			this.t_btn_Test.TabIndex = 8;
			this.t_btn_Test.Text = ResourceStrings.StringTable.GetString(608);
			this.t_btn_Test.UseVisualStyleBackColor = false;
			this.t_btn_Test.Click += new EventHandler(this.t_btn_Test_Click);
			// 
			// t_pgp_Wait
			// 
			this.t_pgp_Wait.BackColor = Color.White;
			this.t_pgp_Wait.BorderStyle = BorderStyle.FixedSingle;
			this.t_pgp_Wait.DescriptionFont = new Font(ResourceStrings.StringTable.GetString(276), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.t_pgp_Wait.Location = new Point(129, 161);
			this.t_pgp_Wait.Name = "t_pgp_Wait";
			this.t_pgp_Wait.Size = new Size(315, 79);
			this.t_pgp_Wait.TabIndex = 0;
			this.t_pgp_Wait.TitleFont = new Font(ResourceStrings.StringTable.GetString(276), 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
			this.t_pgp_Wait.Visible = false;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CanResize = false;
			this.ClientSize = new Size(572, 401);
			this.Controls.Add(this.t_pgp_Wait);
			this.Controls.Add(this.t_btn_Complete);
			this.Controls.Add(this.t_btn_Test);
			this.Controls.Add(this.t_spl_Container);
			this.Controls.Add(this.t_pb_Image);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = ResourceStrings.StringTable.GetString(692);
			this.Load += new EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.t_pb_Image)).EndInit();
			this.t_spl_Container.Panel1.ResumeLayout(false);
			this.t_spl_Container.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.t_spl_Container)).EndInit();
			this.t_spl_Container.ResumeLayout(false);
			this.t_grp_SoftMode.ResumeLayout(false);
			this.t_grp_SoftMode.PerformLayout();
			this.t_grp_Setting.ResumeLayout(false);
			this.t_spl_Connect.Panel1.ResumeLayout(false);
			this.t_spl_Connect.Panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.t_spl_Connect)).EndInit();
			this.t_spl_Connect.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
