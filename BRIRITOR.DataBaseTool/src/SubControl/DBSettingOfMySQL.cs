/*
 * A MySQL settings panel that turns the user's input into connection information, validates it,
 * and prepares the server before a connection is made. The Load handler reads configuration flags
 * and takes a snapshot of the machine's services into ServiceList, which DetectServerAndStart
 * later searches, so Load must run before validation. InitConnectInfo fills the fields from a
 * stored connection string, and GetConnectInfo builds one back from them. On the server side,
 * ValidateBeforeConnect makes sure the Windows service is running, and ExecuteFunction then
 * creates the configured database, dropping it first if the user agrees.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.DataBaseTool.Model;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.UStyle;
using System.ServiceProcess;
using System.Diagnostics;
using System.Threading;

namespace BRIRITOR.DataBaseTool.SubControl
{
    /// <summary>
    /// MySQL的数据库参数配置
    /// </summary>
    internal partial class DBSettingOfMySQL : BRIRITOR.UStyle.UUserControl, ISettingControl
    {
        public DBSettingOfMySQL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 系统中所有的服务
        /// </summary>
        private ServiceController[] ServiceList;

        private void DBSettingOfMySQL_Load(object sender, EventArgs e)
        {
            // When custom connection strings are not allowed, the checkbox and its text box are
            // both hidden, so only the server, user and password fields can be used.
            bool isCustomConnect = ParamsConfig.GetParameterValueOfBool(ParameterNames.AllowUserCustomConnect); ;
            if (!isCustomConnect)
            {
                t_chk_UserConnect.Visible = false;
                t_txt_UserConnect.Visible = false;
            }
            // The snapshot is taken once here and never reloaded. A service installed after Load
            // will not be found by DetectServerAndStart.
            ServiceList = ServiceController.GetServices();
        }

        private void t_chk_UserConnect_CheckedChanged(object sender, EventArgs e)
        {
            // The two input modes exclude each other: checking the box makes the custom string the
            // required, editable field and locks the three separate fields; unchecking reverses
            // this.
            if (t_chk_UserConnect.Checked)
            {
                t_txt_UserConnect.MustInput = true;
                t_txt_UserConnect.ReadOnly = false;

                t_txt_UserName.ReadOnly = true;
                t_txt_Password.ReadOnly = true;
                t_txt_ServerName.ReadOnly = true;
            }
            else
            {
                t_txt_UserConnect.MustInput = false;
                t_txt_UserConnect.ReadOnly = true;

                t_txt_UserName.ReadOnly = false;
                t_txt_Password.ReadOnly = false;
                t_txt_ServerName.ReadOnly = false;
            }
        }

        /// <summary>
        /// 根据底层存储的连接字符信息，初始化控件UI形态
        /// </summary>
        /// <param name="myModel"></param>
        public void InitConnectInfo(MConnectInfo myModel)
        {
            // Info saved for any other database type is ignored and leaves the fields as they are.
            if (myModel.DbType != DatabaseTypes.MySQL) return;

            if (myModel.IsCustom)
            {
                t_chk_UserConnect.Checked = true;
                t_txt_UserConnect.ReadOnly = false;

                t_txt_UserConnect.Text = myModel.ConnectString;
            }
            else
            {
                // Each segment is split on '=' and its key is trimmed and upper-cased. For
                // example, "server=db1;uid=root;pwd=x;database=app" fills the fields with db1,
                // root and x, while the database key and any segment without '=' are skipped.
                string[] connectParts = myModel.ConnectString.Split(';');
                foreach (string item in connectParts)
                {
                    string[] strValue = item.Split('=');
                    if (strValue.Length < 2)
                    {
                        continue;
                    }
                    string valueUP = strValue[0].Trim().ToUpper();
                    if ("SERVER" == valueUP)
                    {
                        t_txt_ServerName.Text = strValue[1];
                    }
                    else if ("UID" == valueUP)
                    {
                        t_txt_UserName.Text = strValue[1];
                    }
                    else if ("PWD" == valueUP)
                    {
                        t_txt_Password.Text = strValue[1];
                    }
                }
            }
        }

        /// <summary>
        /// 创建(附加)数据库。连接数据库前执行
        /// </summary>
        public bool ExecuteFunction()
        {
            //只服务端有此控制
            if (ParamsConfig.IsServer == false)
            {
                return true;
            }
            bool isAdditionDB= ParamsConfig.GetParameterValueOfBool(ParameterNames.IsAdditionDatabase);
            if (isAdditionDB==false)
            { 
                return true;
            }
            MConnectInfo myInfo = null;
            // GetConnectInfo reads control values, so it is marshalled onto the control's thread
            // through Invoke.
            if (this.Created)
            {
                this.Invoke(new AnonymityEventHandle(delegate() 
                {
                    // Passing true builds the string with the system database "mysql", because the
                    // configured database may not exist yet or may be dropped below.
                    myInfo=this.GetConnectInfo(true);
                }));
            }
            IDataHelper myDataHelper = DataHelperFactory.GetDataHelper(myInfo.DbType, myInfo.ConnectString);

            string databaseName = ParamsConfig.GetParameterValue(ParameterNames.DatabaseName);
            // Every path below ends by returning true; errors from the data helper are not caught
            // here and propagate to the caller.
            bool isExist = JudgeDatabaseIsExist(myDataHelper, databaseName);
            if (isExist)
            {
                //存在，是否做详细处理
                if (UMessageBox.Ask(Properties.Resources.HeaderText005) == DialogResult.Yes)//进行附加
                {
                    // Dropping removes the existing database and all its data, and the creation
                    // below then rebuilds it empty.
                    DetachDatabase(myDataHelper, databaseName);
                }
                else
                {
                    // Declining keeps the existing database and skips creation.
                    return true;
                }
            }
            //如果不存在，则创建.存在的话，重新创建一次
            AdditionDatabase(myDataHelper, databaseName);
            return true;
        }

        /// <summary>
        /// 根据用户输入数据，生成有效的连接字符
        /// </summary>
        /// <returns></returns>
        public MConnectInfo GetConnectInfo(bool isTest)
        {
            MConnectInfo myModel = new MConnectInfo();

            //ParamsConfig配置控制
            myModel.DbType = DatabaseTypes.MySQL;

            //界面输入
            myModel.IsCustom = t_chk_UserConnect.Checked;
            // A custom string is used exactly as typed, and isTest has no effect on it.
            if (myModel.IsCustom)
                myModel.ConnectString = t_txt_UserConnect.Text;
            else
            {
                // The test form targets the system schema "mysql", so it can connect before the
                // configured database exists.
                if (isTest)
                    myModel.ConnectString = FormatConnectString("mysql");
                else
                {
                    string DatabaseName = ParamsConfig.GetParameterValue(ParameterNames.DatabaseName);
                    myModel.ConnectString = FormatConnectString(DatabaseName);
                }
            }

            return myModel;
        }

        public bool ValidateBeforeConnect()
        {
            // A true result signals a problem; the service-failure branch also returns true.
            bool isError = false;
            if (t_chk_UserConnect.Checked)
            {
                isError = t_txt_UserConnect.IsEmptyValue(false);
            }
            else
            {
                if (t_txt_ServerName.IsEmptyValue(false) || t_txt_UserName.IsEmptyValue(false))
                    isError = true;
            }

            if (ParamsConfig.IsServer)
            {
                // The match is made on the service display name, which must be exactly "MySQL".
                bool isOk = DetectServerAndStart("MySQL");
                if (isOk == false)
                {
                    UMessageBox.Waring(Properties.Resources.HeaderText001);
                    return true;
                }
            }
            return isError;
        }

        /// <summary>
        /// 格式化连接字符
        /// </summary>
        /// <param name="databaseName">要连接数据库名称。若为空，则连接的是SQL一侧系统数据库</param>
        /// <returns></returns>
        private string FormatConnectString(string databaseName)
        {
            // The arguments go into the format string in this order: server, user, password and
            // database name.
            string output = string.Format(Properties.Resources.SecondaryText007, t_txt_ServerName.Text, t_txt_UserName.Text, t_txt_Password.Text, databaseName);
            return output;
        }

        /// <summary>
        /// 转义标识符中的结束引号字符
        /// </summary>
        private static string EscapeIdentifier(string name, string closeQuote)
        {
            // Each closing quote is doubled so the name stays one quoted identifier. For example,
            // a`b becomes a``b, and in the statement it reads `a``b`. A null or empty name is
            // returned unchanged.
            if (string.IsNullOrEmpty(name)) return name;
            return name.Replace(closeQuote, closeQuote + closeQuote);
        }

        /// <summary>
        /// 指定的数据库是否存在
        /// </summary>
        /// <param name="myDataHelper">数据库操作根对象</param>
        /// <param name="databaseName">数据库名称</param>
        /// <returns></returns>
        private bool JudgeDatabaseIsExist(IDataHelper myDataHelper, string databaseName)
        {
            // The name is looked up in the server's list, ignoring case as MySQL's schema list does.
            foreach (System.Data.DataRow row in myDataHelper.GetDataTable("SHOW DATABASES").Rows)
            {
                // Only the first column of each row is compared, so "App" matches a listed "app".
                if (string.Equals(row[0].ToString(), databaseName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 删除数据库，此操作会清空数据库
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        private void DetachDatabase(IDataHelper myDataHelper, string databaseName)
        {
            // The backtick-quoted, escaped name allows database names that contain spaces or
            // backticks.
            string special = string.Format("DROP DATABASE `{0}`", EscapeIdentifier(databaseName, "`"));
            myDataHelper.ExecuteCommand(special);
        }

        /// <summary>
        /// 附加数据库
        /// </summary>
        public void AdditionDatabase(IDataHelper myDataHelper, string databaseName)
        {
            string sql = string.Format("CREATE DATABASE `{0}` ;", EscapeIdentifier(databaseName, "`"));
            myDataHelper.ExecuteCommand(sql);
        }

        /// <summary>
        /// 检测服务器是否存在，并执行启动。
        /// true：无问题。false:存在需要启动的服务，但启动失败
        /// </summary>
        /// <param name="myName"></param>
        /// <returns></returns>
        private bool DetectServerAndStart(string myName)
        {
            try
            {
                // ServiceList must already have been filled by the Load handler. Otherwise the
                // exception lands in the catch below and the method returns false.
                foreach (ServiceController item in ServiceList)
                {
                    if (item.DisplayName == myName)
                    {
                        // A paused service is resumed and a stopped one is started; both first
                        // have their startup type set to automatic. StartPending or
                        // ContinuePending fall to the default case and only get the refresh and
                        // wait.
                        switch (item.Status)
                        {
                            case ServiceControllerStatus.Paused:
                            case ServiceControllerStatus.PausePending:
                                {
                                    //继续此服务
                                    SetServiceStartTypeAuto(myName);
                                    item.Continue();
                                }
                                break;
                            case ServiceControllerStatus.Stopped:
                            case ServiceControllerStatus.StopPending:
                                {
                                    //设置自动启动
                                    SetServiceStartTypeAuto(myName);
                                    item.Start();
                                }
                                break;
                            case ServiceControllerStatus.Running:
                                // An already-running service returns at once, without the wait
                                // below.
                                return true;
                            default:
                                break;
                        }
                        item.Refresh();
                        Thread.Sleep(3000);//等待。否则影响Server端的eMIS_ConnectionCheck执行
                        return true;
                    }
                }
                // If no service has that display name, nothing is started and the result is still
                // true, so validation goes on.
                return true;
            }
            catch
            {
                // Any failure here, such as missing rights to start or continue the service, is
                // reported as false, which leads the caller to warn the user.
                return false;
            }
        }

        private void SetServiceStartTypeAuto(string myName)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = "sc.exe";
            psi.CreateNoWindow = false;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            // Quotes are removed from the name so it stays a single quoted argument; for example,
            // the command becomes: config "MySQL" start= auto.
            psi.Arguments = "config \"" + (myName ?? string.Empty).Replace("\"", string.Empty) + "\" start= auto";
            // The process is not waited on, so the method returns before sc.exe has finished
            // changing the startup type.
            Process.Start(psi);
        }
    }
}
