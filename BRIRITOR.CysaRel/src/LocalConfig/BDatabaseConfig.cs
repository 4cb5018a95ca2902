/*
 * Prepares database access from an MAppConnection. CreateConnectString first checks, for a server
 * using SQL Server, whether the configured database is reachable through has_dbaccess. If it is
 * not, the .mdf and .ldf files are opened to Everyone, sp_addDatabase is run and sp_addlogin is
 * tried. It then builds a connection string for Access, Windows authentication or a SQL login.
 * UpdateAppConfig RC4-encrypts such a string and writes it, with the type, server flag and run
 * directory, to the config file, and for SQL Server also to the registry.
 */
namespace BRIRITOR.CysaRel.LocalConfig
{
    using System;
    using System.Data.SqlClient;
    using System.IO;
    using System.ServiceProcess;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Threading;
    using System.Security;

    using BRIRITOR.Common;
    using BRIRITOR.Common.Config;
    using BRIRITOR.Common.DBUtility;
    using BRIRITOR.CysaRel;

    public class BDatabaseConfig
    {
        /// <summary>
        /// Supplies every path, name and credential used here; it is set once by the constructor
        /// and is non-null from then on.
        /// </summary>
        private MAppConnection m_CurrentConfig;

        public BDatabaseConfig(MAppConnection myConfig)
        {
            // A null config is rejected here so every later member can read m_CurrentConfig
            // without a null check.
            if (myConfig == null)
            {
                throw new CysaRelException(ExceptionType.WrongOperate, "当前配置信息为空");
            }
            m_CurrentConfig = myConfig;
        }

        private void AdditionDatabase(IDataHelper myDataHelper, string databaseName)
        {
            // DatabaseDirectory is RunDirectory plus DatabaseDirectoryName and throws if that
            // folder is missing. For example, "E:/App/Data/database" with name "Cysa" gives
            // "E:/App/Data/database\Cysa.mdf" and "...\Cysa_log.ldf".
            string mdfPath = string.Format(@"{0}\{1}.mdf", m_CurrentConfig.DatabaseDirectory, databaseName);
            string ldfPath = string.Format(@"{0}\{1}_log.ldf", m_CurrentConfig.DatabaseDirectory, databaseName);
            FileInfo myFileInfo = new FileInfo(mdfPath);
            // Adds an allow rule giving Everyone full control to the .mdf's existing ACL and
            // writes it back; GetAccessControl throws if the file does not exist, before any SQL
            // runs.
            FileSecurity myFileSecurity = myFileInfo.GetAccessControl();
            myFileSecurity.AddAccessRule(new FileSystemAccessRule(@"Everyone", FileSystemRights.FullControl, AccessControlType.Allow));
            myFileInfo.SetAccessControl(myFileSecurity);
            myFileInfo.Refresh();

            // The same rule is added to the log file, which must also exist.
            FileInfo myFileInfo2 = new FileInfo(ldfPath);
            myFileSecurity = myFileInfo2.GetAccessControl();
            myFileSecurity.AddAccessRule(new FileSystemAccessRule(@"Everyone", FileSystemRights.FullControl, AccessControlType.Allow));
            myFileInfo2.SetAccessControl(myFileSecurity);
            myFileInfo2.Refresh();

            // Waits two seconds after both ACL changes before the attach procedure runs.
            Thread.Sleep(2000);

            SqlParameter myDBName = new SqlParameter("@dbname", databaseName);
            SqlParameter myFileName = new SqlParameter("@sFile", mdfPath);
            SqlParameter myLdfFileName = new SqlParameter("@lFile", ldfPath);

            // An exception from sp_addDatabase propagates to the caller, so the login step below
            // runs only after this call returns.
            myDataHelper.RunProcedure("sp_addDatabase", myDBName, myFileName, myLdfFileName);
            try
            {
                myDBName = new SqlParameter("@dbname", databaseName);
                SqlParameter myValue = new SqlParameter("@name", "dbo.databaseVersion.fall");

                SqlParameter myPass = new SqlParameter("@passwd", "PASSWORD_PLACEHOLDER");
                // Any exception from sp_addlogin is caught and discarded, so the method returns
                // normally even if this step fails.
                myDataHelper.RunProcedure("sp_addlogin", myDBName, myValue, myPass);
            }
            catch
            {
            }
        }

        private void ValidateAndAddition()
        {
            // Only a server using SQL Server goes on; every other combination returns without
            // touching the database.
            if (!m_CurrentConfig.IsServer || m_CurrentConfig.DatabaseType != DatabaseTypes.SqlServer)
            {//不是服务器或不是 SqlServer 不需要无附加数据库
                return;
            }

            string conString = null;
            // The check connects without a catalog: Windows authentication uses a user instance,
            // otherwise a SQL login over TCP/IP (DBMSSOCN).
            if (m_CurrentConfig.IsWindowsAuth)
            {
                conString = string.Format(@"Data Source={0};Integrated Security=True;Pooling=False;User Instance=True", m_CurrentConfig.SqlServerAddress);
            }
            else
            {

                conString = string.Format(@"Data Source={0};User ID={1};Password={2};Initial Catalog=;Network Library=DBMSSOCN;", m_CurrentConfig.SqlServerAddress, m_CurrentConfig.AuthUserName, m_CurrentConfig.AuthPassword);
            }
            IDataHelper myDataHelper = DataHelperFactory.GetDataHelper(m_CurrentConfig.DatabaseType, conString);
            // Single quotes are doubled and null becomes empty, e.g. O'Brien gives N'O''Brien'.
            // has_dbaccess returns 1 when the login can use the database, 0 when not, and NULL for
            // an unknown name.
            string sqlFind = string.Format(@"select has_dbaccess(N'{0}')", (m_CurrentConfig.DatabaseName ?? string.Empty).Replace("'", "''"));
            object myObj = myDataHelper.GetObject(sqlFind);
            // A null result, a DBNull (whose ToString is empty) and 0 all differ from "1", so each
            // leads to attaching the files.
            if (myObj == null || myObj.ToString() != "1")
            {//如果 没有附加过数据库 需要附加
                this.AdditionDatabase(myDataHelper, m_CurrentConfig.DatabaseName);
            }
        }

        public string CreateConnectString()
        {
            // For a server on SQL Server, the database is attached before a string naming it is
            // returned; a failure there throws before any string is built.
            this.ValidateAndAddition();
            string myConnectString = null;
            if (m_CurrentConfig.DatabaseType == DatabaseTypes.Access)
            {
                // DatabaseName is used as the whole file name here, so for Access it must carry
                // its extension, unlike the SQL Server branches that append .mdf.
                string dbFullPath = string.Format(@"{0}\{1}", m_CurrentConfig.DatabaseDirectory, m_CurrentConfig.DatabaseName);
                myConnectString = string.Format("Driver={{Microsoft Access Driver (*.mdb)}};Dbq={0};Uid=Admin;Pwd=PASSWORD_PLACEHOLDER", dbFullPath);
                //默认加上 访问权限字符串 数据库账号固定为 admin  密码可以由用户提交

                if (!string.IsNullOrEmpty(m_CurrentConfig.AuthPassword))
                {
                    // A non-empty AuthPassword adds a further Pwd segment after the fixed one.
                    myConnectString += string.Format(";Pwd={0}", m_CurrentConfig.AuthPassword);
                }
            }
            else if (m_CurrentConfig.IsWindowsAuth)
            {
                // Windows authentication attaches the .mdf by file name in a user instance,
                // without pooling.
                myConnectString = string.Format("AttachDbFilename={0}\\{1}.mdf;Data Source={2};Integrated Security=True;Pooling=False;User Instance=True", m_CurrentConfig.DatabaseDirectory, m_CurrentConfig.DatabaseName, m_CurrentConfig.SqlServerAddress);
            }
            else
            {
                // A SQL login names the database as Initial Catalog, which ValidateAndAddition
                // attached when missing; timeout is 20 seconds and pooling is off.
                myConnectString = string.Format(@"Data Source={0};User ID={1};Password={2};Initial Catalog={3};Timeout=20;Persist Security Info=True;Network Library=DBMSSOCN;Pooling=False;MultipleActiveResultSets=False", m_CurrentConfig.SqlServerAddress, m_CurrentConfig.AuthUserName, m_CurrentConfig.AuthPassword, m_CurrentConfig.DatabaseName);
            }
            return myConnectString;
        }

        public void UpdateAppConfig(string myConnectString)
        {
            if (string.IsNullOrEmpty(myConnectString))
            {
                throw new CysaRelException(ExceptionType.WrongOperate, BRIRITOR.CysaRel.Properties.Resources.H_023);
            }
            // The connection string is stored only in RC4-encrypted form, both in the file and in
            // the registry.
            string mdEncrypt = DataSecurity.Rc4Encrypt(myConnectString);
            // The config path is RunDirectory plus the file name, e.g. "E:/App/" +
            // "App.exe.config"; both getters throw if unset.
            ConfigManage myConfigManage = new ConfigManage(m_CurrentConfig.RunDirectory + m_CurrentConfig.ConfigFileName);
            myConfigManage.SetConfiguration("DatabaseType", m_CurrentConfig.DatabaseType.ToString());
            myConfigManage.SetConfiguration("DatabaseConfig", mdEncrypt);
            myConfigManage.SetConfiguration("IsServer", m_CurrentConfig.IsServer.ToString());
            myConfigManage.SetConfiguration("RunDirectory", m_CurrentConfig.RunDirectory);

            // Only SQL Server also writes the same four values under SOFTWARE\RJCysaRel\ plus
            // RegisterNodeName, whose getter throws if empty.
            if (m_CurrentConfig.DatabaseType == DatabaseTypes.SqlServer)
            {// 如果是SQLServer 需要向本机的注册表录入数据库配置信息
                RegisterManage myRegisterManage = new RegisterManage(@"SOFTWARE\RJCysaRel\" + m_CurrentConfig.RegisterNodeName);
                myRegisterManage.SetKeyValue("DatabaseType", m_CurrentConfig.DatabaseType.ToString());
                myRegisterManage.SetKeyValue("DatabaseConfig", mdEncrypt);
                myRegisterManage.SetKeyValue("IsServer", m_CurrentConfig.IsServer.ToString());
                myRegisterManage.SetKeyValue("RunDirectory", m_CurrentConfig.RunDirectory);
            }
        }
    }
}
