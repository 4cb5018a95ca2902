/*
 * A WinForms control that collects SQL Server connection settings and attaches a bundled database
 * file to a local instance. Settings come either from server, authentication, user and password
 * fields or from one raw connection string. Public methods fill the fields from a saved
 * MConnectInfo (InitConnectInfo), check them (ValidateBeforeConnect, where true means a problem),
 * build a connection string (GetConnectInfo) and attach the database (ExecuteFunction). Load
 * stores a snapshot of the installed Windows services in ServiceList, which validation in server
 * mode uses to start the local SQL Server services. ParamsConfig.IsServer decides whether the
 * chosen server must be this machine or another one.
 */
namespace BRIRITOR.DataBaseTool.SubControl
{
    #region Namespace by Default

    using BRIRITOR.Common;
    using BRIRITOR.Common.DBUtility;
    using BRIRITOR.DataBaseTool.Bll;
    using BRIRITOR.DataBaseTool.Model;
    using BRIRITOR.UStyle;
    using BRIRITOR.UStyle.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.ServiceProcess;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// 设置数据库连接类，目前只实现了SQLServerDB的
    /// </summary>
    internal class DBSettingOfSQLServer : UUserControl, ISettingControl
    {
        /// <summary>
        ///  SQL服务，枚举后保存起来，因为后面还需要重启这些服务
        /// </summary>
        private ServiceController[] ServiceList;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Holds a whole connection string typed by the user; it is editable and required only
        /// while t_chk_UserConnect is checked.
        /// </summary>
        private UTextBox t_txt_UserConnect;
        private UCheckBox t_chk_UserConnect;
        private UTextBox t_txt_Password;
        private UTextBox t_txt_UserName;
        /// <summary>
        /// Index 0 is Windows authentication and index 1 is SQL Server authentication, per the
        /// items added in InitializeComponent.
        /// </summary>
        private UComboBox t_cmb_AuthType;
        private ULabel uLabel4;
        private ULabel uLabel3;
        private ULabel uLabel2;
        private ULabel uLabel1;
        /// <summary>
        /// Editable server list; InitConnectInfo puts real server names at the front and a browse
        /// entry (HeaderText011) after them.
        /// </summary>
        private UComboBox t_txt_ServerName;

        /// <summary>
        /// 构造方法
        /// </summary>
        public DBSettingOfSQLServer()
        {
            // InitializeComponent also wires the Load and SelectedIndexChanged/CheckedChanged
            // handlers, so the fields stay empty until InitConnectInfo fills them.
            InitializeComponent();
        }

        /// <summary>
        /// 加载数据库服务器列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DBSettingOfSQLServer_Load(object sender, EventArgs e)
        {
            // 设计模式下，不执行下面的方法，跳出
            if (DesignMode)
            {
                // In the designer, ParamsConfig and the service list are not touched, so
                // ServiceList stays null.
                return;
            }

            try
            {
                // 是否允许自定义连接，否则不显示
                bool IsCustom = ParamsConfig.GetParameterValueOfBool(ParameterNames.AllowUserCustomConnect);
                // When custom strings are not allowed, both the checkbox and its text box are
                // hidden, so the user can only use the field-based mode.
                if (IsCustom == false)
                {
                    this.t_chk_UserConnect.Visible   = false;
                    this.t_txt_UserConnect .Visible = false;
                }

                // If this throws, ServiceList stays null; DetectServerAndStart's foreach then
                // throws into its own catch and returns false.
                ServiceList = ServiceController.GetServices();// 服务，枚举后保存起来，因为后面还需要重启这些服务
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 选中数据时
        /// </summary>
        private void t_txt_ServerName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 不是光标状态，跳过
            if (!this.t_txt_ServerName.Focused)
            {
                // Only user-driven selections open the search dialog; InitConnectInfo sets
                // SelectedIndex while the combo normally has no focus, so it does not trigger it.
                return;
            }

            // 选择的不是搜索条目，跳过
            if (this.t_txt_ServerName.Text != Properties.Resources.HeaderText011)
            {
                // Only the browse entry opens the dialog; picking a real server name just keeps
                // that text.
                return;
            }

            try
            {
                // 打开搜索SQLServer的窗口
                FrmSearchSQLServer frm = new FrmSearchSQLServer();
                DialogResult drst = frm.ShowDialog();
                
                if (drst == DialogResult.OK)
                {
                    // 将新的项插入到第0个位置
                    if (!this.t_txt_ServerName.Items.Contains(frm.SelectedServer))
                    {
                        // A server found by search goes to the front, is not duplicated, and the
                        // browse entry stays at the end of the list.
                        this.t_txt_ServerName.Items.Insert(0, frm.SelectedServer);
                    }
                    this.t_txt_ServerName.Text = frm.SelectedServer;
                }
                else
                {
                    // On cancel, the selection moves back to the first item so the browse text
                    // does not remain as the server name.
                    this.t_txt_ServerName.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 选中事件时，设置登录模式
        /// </summary>
        private void t_cmb_AuthType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.t_cmb_AuthType.SelectedIndex == 0)
            {
                // Windows authentication needs no user name or password, so both boxes become
                // read-only and optional.
                SetAuthControlEnable(false);
            }
            else
            {
                SetAuthControlEnable(true);
            }
        }

        /// <summary>
        /// 选中事件时，设置自定义模式
        /// </summary>
        private void t_chk_UserConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (this.t_chk_UserConnect.Checked)
            {
                //自定义联接
                t_txt_UserConnect.MustInput = true;
                // Custom mode locks the field-based inputs so the raw string is the only source
                // used by GetConnectInfo.
                t_txt_UserConnect.ReadOnly = false;
                this.t_txt_UserName.ReadOnly = true;
                this.t_txt_Password.ReadOnly = true;
                this.t_txt_ServerName.ReadOnly = true;
                this.t_cmb_AuthType.Enabled = false;
            }
            else
            {
                // 恢复之前模式
                t_txt_UserConnect.MustInput = false;
                t_txt_UserConnect.ReadOnly = true;
                // Re-runs the authentication handler (it ignores sender and e) so the user name
                // and password boxes return to the state matching the current authentication
                // choice.
                t_cmb_AuthType_SelectedIndexChanged(null, null);
                this.t_txt_ServerName.ReadOnly = false;
                this.t_cmb_AuthType.Enabled = true;
            }
        }

        /// <summary>
        /// 初始化连接参数
        /// </summary>
        public void InitConnectInfo(MConnectInfo myModel)
        {
            // 初始选中第一个
            this.t_cmb_AuthType.SelectedIndex = 0;

            // 添加浏览信息
            this.t_txt_ServerName.Items.Add(Properties.Resources.HeaderText011);

            // 避免另一个数据库模式下的数据影响当前设置
            if (myModel.DbType != DatabaseTypes.SqlServer)
            {
                // 本机的服务器信息
                this.t_txt_ServerName.Items.Insert(0, DnsAnalysis.GetServerName());
                // A saved connection for another database type is ignored; the local server name
                // from DnsAnalysis is offered and selected.
                this.t_txt_ServerName.SelectedIndex = 0;  
                return;
            }

            // Checking the box raises CheckedChanged, which locks the other fields; in this branch
            // the server combo gets no selection.
            if (myModel.IsCustom == true)
            {
                // 自定义联接
                this.t_chk_UserConnect.Checked = true;
                t_txt_UserConnect.ReadOnly = false;
                this.t_txt_UserConnect.Text = myModel.ConnectString;
            }
            else
            {
                // 代码初始化值
                if (string.IsNullOrEmpty(myModel.ConnectString))
                {
                    // With no saved string, the local server name becomes the first item and is
                    // selected by the line after the else block.
                    this.t_txt_ServerName.Items.Insert(0,DnsAnalysis.GetServerName());
                }
                else
                {
                    // The check is case-insensitive because the string is upper-cased first; any
                    // string without that key is treated as SQL Server authentication.
                    if(myModel.ConnectString.ToUpper().Contains("INTEGRATED SECURITY"))
                    {
                        this.t_cmb_AuthType.SelectedIndex = 0;
                    }
                    else
                    {
                        this.t_cmb_AuthType.SelectedIndex = 1;                    
                    }

                    // 将Model中的数据反算到自定义数据中去
                    string[] ParamArray = myModel.ConnectString.Split(';');
                    foreach (string Param in ParamArray)
                    {
                        // Splitting only at the first '=' keeps values that contain '=', e.g.
                        // "Password=a=b" gives key "Password" and value "a=b".
                        string[] tmpArray = Param.Split(new char[] { '=' }, 2);
                        // Parts without '=', such as an empty part after a trailing ';', are
                        // skipped.
                        if (tmpArray.Length < 2)
                        {
                            continue;
                        }

                        // Keys are matched trimmed and upper-cased, but values are taken
                        // untrimmed.
                        switch (tmpArray[0].Trim().ToUpper())
                        {
                            case "DATA SOURCE":
                            case "SERVER":
                                // Each server key inserts at the front, so if the string has both
                                // "Data Source" and "Server" the later one ends up selected.
                                this.t_txt_ServerName.Items.Insert(0, tmpArray[1]);
                                break;
                            case "USER ID":
                                this.t_txt_UserName.Text = tmpArray[1];
                                break;
                            case "PASSWORD":
                                this.t_txt_Password.Text = tmpArray[1];
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Selects the parsed or local server name, which sits ahead of the browse entry.
                this.t_txt_ServerName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 附加数据库
        /// </summary>
        /// <returns>是否完成功能</returns>
        public bool ExecuteFunction()
        {
            // 判断是否为服务器，是则继续，否则退出
            bool IsServer = ParamsConfig.IsServer;
            if (IsServer == false)
            {
                // Only the server installation attaches the database; on clients this step counts
                // as done.
                return true;
            }

            // 判断是否为附加源，否则直接退出
            bool IsUse = ParamsConfig.GetParameterValueOfBool(ParameterNames.IsAdditionDatabase);
            if (IsUse == false)
            {
                // Attaching is also skipped unless the IsAdditionDatabase parameter is set.
                return true;
            }

            // 初始化SQL参数
            MConnectInfo myInfo = null;
            if (this.Created)
            {
                // The controls are read on the UI thread through Invoke, so this method can run on
                // a worker thread. GetConnectInfo(true) targets the Master database so the
                // connection works before the target database is attached.
                this.Invoke((AnonymityEventHandle)(() => 
                { 
                    myInfo = GetConnectInfo(true); 
                }));
            }

            // 初始化连接
            IDataHelper myDataHelper = DataHelperFactory.GetDataHelper(myInfo.DbType, myInfo.ConnectString);

            // 判断是否已存在附加数据库
            string databaseName = ParamsConfig.GetParameterValue(ParameterNames.DatabaseName);
            // The existence check and the detach/attach commands all run on the connection built
            // from the Master-based string.
            bool IsExist = JudgeDatabaseIsExist(myDataHelper, databaseName);

            // 存在数据库则解除附加
            if (IsExist  == true)
            {
                // An existing database of the same name is only detached with the user's consent;
                // declining leaves it attached and skips the new attach.
                DialogResult isOk = UMessageBox.Ask(Properties.Resources.HeaderText005, DialogSizes.Wide);
                if (isOk == DialogResult.Yes)
                {
                    // 分离资源
                    DetachDatabase(myDataHelper, databaseName);
                }
                else
                {
                    // 不附加，直接返回
                    return true;
                }
            }

            // 附加新的数据库
            AdditionDatabase(myDataHelper, databaseName);
            // Every path that completes returns true; exceptions from the database calls are not
            // caught here and reach the caller.
            return true;
        }

        /// <summary>
        /// 获取连接信息
        /// </summary>
        /// <param name="isTest">是否为测试需求</param>
        /// <returns>连接信息</returns>
        public MConnectInfo GetConnectInfo(bool isTest)
        {
            // DbType is always SqlServer here, whatever mode the fields are in.
            MConnectInfo myModel = new MConnectInfo();
            myModel.DbType = DatabaseTypes.SqlServer;

            // 配置模式
            myModel.IsCustom = this.t_chk_UserConnect.Checked;
            if (myModel.IsCustom)
            {
                // 自定义模式
                myModel.ConnectString = this.t_txt_UserConnect.Text;
            }
            else
            {
                // 标准化模式
                if (isTest)
                {
                    // The test string uses Master; the saved string uses the configured
                    // DatabaseName.
                    myModel.ConnectString = FormatConnectString("Master");
                }
                else
                {
                    string databaseName = ParamsConfig.GetParameterValue(ParameterNames.DatabaseName);
                    myModel.ConnectString = FormatConnectString(databaseName);
                }
            }
            // In custom mode the user's string is returned unchanged, so the isTest choice has no
            // effect there.
            return myModel;
        }

        /// <summary>
        /// 验证连接数据完整性和合法性
        /// </summary>
        public bool ValidateBeforeConnect()
        {
            // Returns true when something is wrong and false when the input may be used.
            bool IsError = false;

            // 判断是自定义模式还是参数模式
            if (this.t_chk_UserConnect.Checked)
            {
                IsError = this.t_txt_UserConnect.IsEmptyValue();
            }
            else
            {
                // Windows安全模式下，判断IP文本框是否为空
                // SQLServer权限模式下，IP、账号、密码文本框不允许为空
                if (this.t_cmb_AuthType.SelectedIndex == 0)
                {
                    // Under Windows authentication only the server name is required.
                    IsError = this.t_txt_ServerName.IsEmptyValue();
                }
                else if ((this.t_txt_ServerName.IsEmptyValue()) ||
                        (this.t_txt_UserName.IsEmptyValue()) ||
                        (this.t_txt_Password.IsEmptyValue()))
                {
                    IsError = true;
                }
            }

            // 判断是否本机或远程客户机
            BSQLInstanceManage myManage = new BSQLInstanceManage();
            // This check runs in custom mode too, and it reads the server combo text, not the
            // custom string.
            bool isLocalMachine = myManage.JudgeIsLocalMachine(this.t_txt_ServerName.Text.Trim());

            // 服务模式
            if (ParamsConfig.IsServer == true)
            {
                // 不是本机类型
                if (isLocalMachine == false)
                {
                    // Server installations must use the SQL Server on this machine; the warning is
                    // shown and true is returned even if the fields themselves were filled.
                    UMessageBox.Waring(Properties.Resources.HeaderText010, DialogSizes.Standard);
                    this.t_txt_ServerName.Focus();
                    return true;
                }

                // 检查附加源的数据文件是否存在，不存在则退出
                string databaseName = ParamsConfig.GetParameterValue(ParameterNames.DatabaseName);
                string relativePath = ParamsConfig.GetParameterValue(ParameterNames.DatabaseRelativePath);
                // AppPath is joined directly to the relative folder, e.g. AppPath "C:\App\",
                // relative path "Data", name "Db" gives "C:\App\Data\Db.mdf".
                string databasePath = string.Format("{0}{1}\\{2}.mdf",ParamsConfig.AppPath,relativePath,databaseName);
                if (File.Exists(databasePath) == false)
                {
                    UMessageBox.Waring(Properties.Resources.HeaderText008, DialogSizes.Standard);
                    return true;
                }

                // 下面这段代码表示必定为本机安装的SQLServer
                // 启动SQLServer服务
                bool IsSucceed = DetectSQLServerAndStart(this.t_txt_ServerName.Text);
                if (IsSucceed == false)
                {
                    UMessageBox.Waring(Properties.Resources.HeaderText001, DialogSizes.Standard);
                    return true;
                }
            }
            else
            {
                if (isLocalMachine)
                {
                    // Client installations must point at another machine; a local server is
                    // rejected.
                    UMessageBox.Waring(Properties.Resources.HeaderText009, DialogSizes.Standard);
                    this.t_txt_ServerName.Focus();
                    return true;
                }
            }

            // Reached only when the mode-specific checks pass; the result then depends only on the
            // empty-field checks.
            return IsError;
        }

        /// <summary>
        /// 设置身份认证控件可用性
        /// </summary>
        /// <param name="isEnable">【是，否】可用性</param>
        private void SetAuthControlEnable(bool isEnable)
        {
            //设置用户名、密码、可用性
            this.t_txt_UserName.ReadOnly = (!isEnable);
            // MustInput is kept as the opposite of ReadOnly, so locked boxes are never required.
            this.t_txt_Password.ReadOnly = (!isEnable);
            this.t_txt_UserName.MustInput = isEnable;
            this.t_txt_Password.MustInput = isEnable;
        }

        /// <summary>
        /// 格式化连接字符串。
        /// </summary>
        /// <param name="databaseName">指定数据库名</param>
        /// <returns>连接字符串</returns>
        private string FormatConnectString(string databaseName)
        {
            string connectString = string.Empty;

            // The combo index is parsed as the numeric value of SQLAuthTypes. An index matching
            // neither case, such as -1, parses to an undefined value and leaves the result empty.
            SQLAuthTypes authType = (SQLAuthTypes)Enum.Parse(typeof(SQLAuthTypes), this.t_cmb_AuthType.SelectedIndex.ToString());
            switch (authType)
            {
                case SQLAuthTypes.SqlServerIdentities:
                    // The two resource formats take their arguments in different orders: server,
                    // user, password, database here, and database, server below.
                    connectString = string.Format(Properties.Resources.SecondaryText004, this.t_txt_ServerName.Text,
                                                                   this.t_txt_UserName.Text, this.t_txt_Password.Text, databaseName);
                    break;

                case SQLAuthTypes.WindowsIdentities:
                    connectString = string.Format(Properties.Resources.SecondaryText005, databaseName, this.t_txt_ServerName.Text);
                    break;
            }
            return connectString;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>转义后的值</returns>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null)
            {
                return value;
            }

            // Doubling single quotes keeps the name inside a T-SQL string literal, e.g. O'Brien
            // becomes O''Brien.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 判断指定的数据库是否存在
        /// </summary>
        /// <param name="myDataHelper">数据库连接</param>
        /// <param name="databaseName">数据库名</param>
        /// <returns>【有，无】</returns>
        private bool JudgeDatabaseIsExist(IDataHelper myDataHelper, string databaseName)
        {
            string cmdJudge = string.Format("Select 1 From sys.Databases Where [name] = '{0}'", EscapeSqlLiteral(databaseName));
            object result = myDataHelper.GetObject(cmdJudge);
            // No matching row gives null, which means the database does not exist.
            if (result == null)
            {
                return false;
            }

            // Only a scalar whose text is exactly "1" counts as existing.
            bool IsExist = (result.ToString() == "1");
            return IsExist;
        }

        /// <summary>
        /// 将数据库从数据库实例中分离出来
        /// </summary>
        /// <param name="myDataHelper">数据库连接</param>
        /// <param name="databaseName">数据库名</param>
        private void DetachDatabase(IDataHelper myDataHelper, string databaseName)
        {
            StringBuilder cmdBuilder = new StringBuilder();

            // The N prefix makes the name a Unicode literal, so non-ASCII database names are
            // passed unchanged.
            cmdBuilder.Append("EXEC sp_detach_db @dbname = N'");
            cmdBuilder.Append(EscapeSqlLiteral(databaseName) + "'");

            myDataHelper.ExecuteCommand(cmdBuilder.ToString().Trim());
        }

        /// <summary>
        /// 附加数据库
        /// </summary>
        /// <param name="myDataHelper">数据库连接</param>
        /// <param name="databaseName">数据库名</param>
        private void AdditionDatabase(IDataHelper myDataHelper, string databaseName)
        {
            // 数据文件路径
            string relativeDir  = ParamsConfig.GetParameterValue(ParameterNames.DatabaseRelativePath);
            // Builds both file paths the same way as ValidateBeforeConnect; the log file is
            // expected as "<name>_log.ldf" in the same folder.
            string databasePath = string.Format("{0}{1}\\{2}.mdf", ParamsConfig.AppPath, relativeDir, databaseName);
            string logPath      = string.Format("{0}{1}\\{2}_log.ldf", ParamsConfig.AppPath, relativeDir, databaseName);

            // 设置数据文件和日志文件的权限
            FileInfo myInfo = new FileInfo(databasePath);
            FileSecurity accessControl = myInfo.GetAccessControl();
            // Grants the current Windows user full control of the data file before SQL Server is
            // asked to attach it.
            accessControl.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name,FileSystemRights.FullControl,AccessControlType.Allow));
            myInfo.SetAccessControl(accessControl);
            myInfo.Refresh();

            myInfo = new FileInfo(logPath);
            accessControl = myInfo.GetAccessControl();
            accessControl.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name,FileSystemRights.FullControl,AccessControlType.Allow));
            myInfo.SetAccessControl(accessControl);
            myInfo.Refresh();

            // Pauses two seconds after the permission changes before the attach procedure runs.
            Thread.Sleep(2000);

            SqlParameter pDBName = new SqlParameter("@DBName", databaseName);
            SqlParameter pFilePath = new SqlParameter("@FilePath", databasePath);
            SqlParameter pLogPath = new SqlParameter("@LogPath", logPath);
            // The attach is done by the stored procedure U_P_AdditionDatabase, which receives the
            // name and both file paths.
            myDataHelper.RunProcedure("U_P_AdditionDatabase", new SqlParameter[] { pDBName, pFilePath, pLogPath });

            // 视图时间调整
            pDBName = new SqlParameter("@DBName", databaseName);
            SqlParameter pField = new SqlParameter("@FieldName", "RequestTime");
            SqlParameter pType = new SqlParameter("@Type", "2");
            myDataHelper.RunProcedure("U_P_RefreshView", new SqlParameter[] { pDBName, pField, pType });
        }

        /// <summary>
        /// 检测SqlServer或SQLExperss行为，必要时执行启动
        /// </summary>
        /// <param name="serverName">服务器名</param>
        /// <returns>是成功，否则失败</returns>
        private bool DetectSQLServerAndStart(string serverName)
        {
            // 得到服务器列表
            List<string> myList = GetDatabaseServerList(serverName);

            // 依次尝试服务器列表的服务和重启
            foreach (string item in myList)
            {
                // Stops at the first name whose check fails; names with no matching service count
                // as success.
                bool isOk = DetectServerAndStart(item);
                if (isOk == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 得到服务器列表
        /// </summary>
        private List<string> GetDatabaseServerList(string serverName)
        {
            List<string> dblist = new List<string>();

            // The default instance's display name is always checked first, then a name derived
            // from the server text, e.g. "HOST\SQLEXPRESS" adds "mssql$SQLEXPRESS" and an empty
            // name adds "".
            dblist.Add("SQL Server (MSSQLSERVER)");
            string myServerName = GetSQLServerName(serverName);
            dblist.Add(myServerName);

            return dblist;
        }

        /// <summary>
        /// 得到名为 mssql$SERVER
        /// </summary>
        /// <param name="serverName">服务名</param>
        /// <returns></returns>
        private string GetSQLServerName(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                return "";
            }

            // 如果是形如:服务器\SQLExpress 这种类型，取第二部分
            if (serverName.Trim().Contains("\\"))
            {
                string[] serveraddr = serverName.Trim().Split('\\');
                // Only the second segment is used. "HOST\SQLEXPRESS" gives "mssql$SQLEXPRESS",
                // and "A\B\C" gives "mssql$B".
                return "mssql$"+serveraddr[1].ToString();
            }
            else
            {
                // Without a backslash this fixed text is returned; DetectServerAndStart compares
                // whole names for equality, not by prefix.
                return "SQL Server (";
            }
        }

        /// <summary>
        /// 发现服务器状态，必要时执行启动，完成后退出
        /// </summary>
        /// <param name="myName">服务器名称。</param>
        /// <returns>【是，否】成功</returns>
        private bool DetectServerAndStart(string myName)
        {
            // 遍历列表，检查有否该名称的服务器服务 
            try
            {
                // Statuses come from the snapshot taken at load, so a service changed since then
                // is seen in its old state. Only the first service with a matching display name or
                // service name is handled.
                foreach (ServiceController item in ServiceList)
                {
                    // Display names are compared exactly and case-sensitively; service names are
                    // compared ignoring case, so "mssql$SQLEXPRESS" matches a service named
                    // "MSSQL$SQLEXPRESS".
                    if (item.DisplayName != myName && !string.Equals(item.ServiceName, myName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // 和msserver一样，有的则判断状态
                    switch (item.Status)
                    {
                        case ServiceControllerStatus.Paused:
                        case ServiceControllerStatus.PausePending:
                            // The start type is set to automatic before resuming, so the service
                            // also starts after a reboot.
                            SetServiceStartTypeAuto(item.ServiceName);
                            item.Continue();
                            break;

                        case ServiceControllerStatus.Stopped:
                        case ServiceControllerStatus.StopPending:
                            SetServiceStartTypeAuto(item.ServiceName);
                            // Start only sends the request; the code does not wait for the Running
                            // state, only for the one-second pause below.
                            item.Start();
                            break;

                        case ServiceControllerStatus.Running:
                            // A running service needs nothing, so the method returns at once
                            // without waiting.
                            return true;
                    }

                    // 等待1秒
                    item.Refresh();
                    // StartPending and ContinuePending fall through to here without any action,
                    // and still count as success after one second.
                    Thread.Sleep(1000);
                    return true;
                }

                // 没有就退出
                return true;
            }
            catch (Exception ex)
            {
                // Failures such as missing rights to control the service are shown to the user and
                // reported as false.
                UMessageBox.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// 设置服务启动类型为自动
        /// </summary>
        /// <param name="myName">服务名</param>
        private void SetServiceStartTypeAuto(string myName)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = "sc.exe";
            info.CreateNoWindow = false;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            // Quotes are removed from the name so it cannot end the quoted argument early; sc.exe
            // expects the space after "start=".
            info.Arguments = "config \"" + (myName ?? string.Empty).Replace("\"", string.Empty) + "\" start= auto";
            // The process is not waited for; the fixed one-second pause below stands in for its
            // completion.
            Process.Start(info);

            // 等待1秒，确保设置完成。
            Thread.Sleep(1000);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed component container is disposed, and only when called from Dispose
            // rather than a finalizer.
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
            this.t_txt_UserConnect = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_chk_UserConnect = new BRIRITOR.UStyle.UCheckBox(this.components);
            this.t_txt_Password = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_txt_UserName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_cmb_AuthType = new BRIRITOR.UStyle.UComboBox(this.components);
            this.uLabel4 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_ServerName = new BRIRITOR.UStyle.UComboBox(this.components);
            this.SuspendLayout();
            // 
            // t_txt_UserConnect
            // 
            this.t_txt_UserConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_UserConnect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserConnect.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserConnect.GoToNextControlByEnter = true;
            this.t_txt_UserConnect.Location = new System.Drawing.Point(95, 132);
            this.t_txt_UserConnect.Multiline = true;
            this.t_txt_UserConnect.Name = "t_txt_UserConnect";
            this.t_txt_UserConnect.ReadOnly = true;
            this.t_txt_UserConnect.Size = new System.Drawing.Size(202, 37);
            this.t_txt_UserConnect.TabIndex = 22;
            // 
            // t_chk_UserConnect
            // 
            this.t_chk_UserConnect.AutoSize = true;
            this.t_chk_UserConnect.BackColor = System.Drawing.Color.Transparent;
            this.t_chk_UserConnect.GoToNextControlByEnter = true;
            this.t_chk_UserConnect.Location = new System.Drawing.Point(95, 111);
            this.t_chk_UserConnect.Name = "t_chk_UserConnect";
            this.t_chk_UserConnect.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Standard;
            this.t_chk_UserConnect.Size = new System.Drawing.Size(120, 16);
            this.t_chk_UserConnect.TabIndex = 21;
            this.t_chk_UserConnect.Text = "自定义连接字符串";
            this.t_chk_UserConnect.UseVisualStyleBackColor = false;
            this.t_chk_UserConnect.CheckedChanged += new System.EventHandler(this.t_chk_UserConnect_CheckedChanged);
            // 
            // t_txt_Password
            // 
            this.t_txt_Password.BackColor = System.Drawing.Color.White;
            this.t_txt_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Password.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Password.GoToNextControlByEnter = true;
            this.t_txt_Password.Location = new System.Drawing.Point(95, 83);
            this.t_txt_Password.Name = "t_txt_Password";
            this.t_txt_Password.Size = new System.Drawing.Size(202, 21);
            this.t_txt_Password.TabIndex = 20;
            this.t_txt_Password.UseSystemPasswordChar = true;
            // 
            // t_txt_UserName
            // 
            this.t_txt_UserName.BackColor = System.Drawing.Color.White;
            this.t_txt_UserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserName.GoToNextControlByEnter = true;
            this.t_txt_UserName.Location = new System.Drawing.Point(95, 56);
            this.t_txt_UserName.Name = "t_txt_UserName";
            this.t_txt_UserName.Size = new System.Drawing.Size(202, 21);
            this.t_txt_UserName.TabIndex = 19;
            // 
            // t_cmb_AuthType
            // 
            this.t_cmb_AuthType.BackColor = System.Drawing.Color.White;
            this.t_cmb_AuthType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_AuthType.DropMenuHeight = 106;
            this.t_cmb_AuthType.FormattingEnabled = true;
            this.t_cmb_AuthType.GoToNextControlByEnter = true;
            this.t_cmb_AuthType.IntegralHeight = false;
            this.t_cmb_AuthType.Items.AddRange(new object[] {
            "Windows 身份验证",
            "SQL Server 身份验证"});
            this.t_cmb_AuthType.Location = new System.Drawing.Point(95, 30);
            this.t_cmb_AuthType.Name = "t_cmb_AuthType";
            this.t_cmb_AuthType.SelectedRecord = null;
            this.t_cmb_AuthType.Size = new System.Drawing.Size(202, 20);
            this.t_cmb_AuthType.TabIndex = 18;
            this.t_cmb_AuthType.SelectedIndexChanged += new System.EventHandler(this.t_cmb_AuthType_SelectedIndexChanged);
            // 
            // uLabel4
            // 
            this.uLabel4.AutoSize = true;
            this.uLabel4.BackColor = System.Drawing.Color.Transparent;
            this.uLabel4.Location = new System.Drawing.Point(60, 87);
            this.uLabel4.Name = "uLabel4";
            this.uLabel4.Size = new System.Drawing.Size(29, 12);
            this.uLabel4.TabIndex = 16;
            this.uLabel4.Text = "密码:";
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(36, 60);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 15;
            this.uLabel3.Text = "登录账号:";
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(36, 33);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 14;
            this.uLabel2.Text = "验证模式:";
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(24, 6);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(65, 12);
            this.uLabel1.TabIndex = 13;
            this.uLabel1.Text = "服务器名称:";
            // 
            // t_txt_ServerName
            // 
            this.t_txt_ServerName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_ServerName.DropMenuHeight = 106;
            this.t_txt_ServerName.FormattingEnabled = true;
            this.t_txt_ServerName.GoToNextControlByEnter = true;
            this.t_txt_ServerName.IntegralHeight = false;
            this.t_txt_ServerName.Location = new System.Drawing.Point(95, 2);
            this.t_txt_ServerName.MustInput = true;
            this.t_txt_ServerName.Name = "t_txt_ServerName";
            this.t_txt_ServerName.SelectedRecord = null;
            this.t_txt_ServerName.Size = new System.Drawing.Size(202, 20);
            this.t_txt_ServerName.TabIndex = 23;
            this.t_txt_ServerName.SelectedIndexChanged += new System.EventHandler(this.t_txt_ServerName_SelectedIndexChanged);
            // 
            // DBSettingOfSQLServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_txt_ServerName);
            this.Controls.Add(this.t_txt_UserConnect);
            this.Controls.Add(this.t_chk_UserConnect);
            this.Controls.Add(this.t_txt_Password);
            this.Controls.Add(this.t_txt_UserName);
            this.Controls.Add(this.t_cmb_AuthType);
            this.Controls.Add(this.uLabel4);
            this.Controls.Add(this.uLabel3);
            this.Controls.Add(this.uLabel2);
            this.Controls.Add(this.uLabel1);
            this.Name = "DBSettingOfSQLServer";
            this.Size = new System.Drawing.Size(313, 205);
            this.Load += new System.EventHandler(this.DBSettingOfSQLServer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
