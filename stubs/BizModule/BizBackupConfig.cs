// STAND-IN for the business product's module BRIRITOR.DataManage.Biz.dll (see README, "stubs/").
// The backup program (part 010) loads the business module that the business product installs, by reflection, through the
// entry of <program folder>s/d/BizReflect.config, and backs up that product's database. The business product is not part
// of this source; this small module stands in for it: a SQLite business database (BizData.db beside the module, made from
// BizData.sql when missing: the framework tables the login reads, an administrator, and a few sales tables with a business
// date), its entries in the program's settings database BackupConfig\BackupConfig.db (BackupTables.sql), and its identity
// and center settings, read from BRIRITOR.DataManage.Biz.dll.config beside it (Url: the replacement center, stubs/CenterServer,
// on 127.0.0.1).
// The program makes the object in a child AppDomain and reads it from its own domain, so it is a MarshalByRefObject; what it
// hands back crosses the domain boundary (MClientConnect is serializable; GetNetProxy gives no proxy).
using System;
using System.Configuration;
using System.IO;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.DataManage.IBiz;
using BRIRITOR.DataManage.Model;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.DataManage.Biz
{
    public class BizBackupConfig : MarshalByRefObject, IBackupConfig
    {
        private readonly string m_Directory = Path.GetDirectoryName(typeof(BizBackupConfig).Assembly.Location);
        private KeyValueConfigurationCollection m_Settings;

        private string Setting(string key)
        {
            if (m_Settings == null)
                m_Settings = ConfigurationManager.OpenExeConfiguration(typeof(BizBackupConfig).Assembly.Location).AppSettings.Settings;
            KeyValueConfigurationElement item = m_Settings[key];
            return item == null ? string.Empty : item.Value;
        }

        /// <summary>
        /// Makes the business database when it is missing, and enters the tables to back up in the program's settings
        /// database (the program folder is this domain's base directory).
        /// </summary>
        public void InitConfig(object tag)
        {
            string bizDb = Path.Combine(m_Directory, "BizData.db");
            if (!File.Exists(bizDb))
                Execute(DatabaseTypes.SQLite, Connection.DbConnectString, "BizData.sql");
            string configDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackupConfig");
            Directory.CreateDirectory(configDir);
            string config = "Data Source=" + Path.Combine(configDir, "BackupConfig.db");
            using (Stream schema = typeof(IBackupConfig).Assembly.GetManifestResourceStream("BRIRITOR.DataManage.Bll.BackupConfig.sql"))
                DataHelperFactory.GetDataHelper(DatabaseTypes.SQLite, config).ExecuteCommand(new StreamReader(schema).ReadToEnd());
            Execute(DatabaseTypes.SQLite, config, "BackupTables.sql");
        }

        private void Execute(DatabaseTypes type, string connection, string script)
        {
            string sql;
            using (Stream stream = typeof(BizBackupConfig).Assembly.GetManifestResourceStream(script))
                sql = new StreamReader(stream).ReadToEnd();
            IDataHelper helper = DataHelperFactory.GetDataHelper(type, connection);
            helper.ExecuteCommand(sql.Replace("{SoftwareAccount}", SoftwareAccount));
            helper.CloseConnect();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public string AppType { get { return Setting("AppType"); } }

        public string Title { get { return Setting("Title"); } }

        public int DBVerionNo { get { return int.Parse(Setting("DBVersionNo")); } }

        public int CodeVersionNo { get { return int.Parse(Setting("CodeVersionNo")); } }

        public string ClientVersionNo { get { return typeof(BizBackupConfig).Assembly.GetName().Version.ToString(); } }

        public string SoftwareAccount { get { return Setting("SoftwareAccount"); } }

        public string SoftwareId { get { return Setting("SoftwareId"); } }

        public string ServerId { get { return Setting("ServerId"); } }

        public string ClientId { get { return Setting("ClientId"); } }

        public MClientConnect Connection
        {
            get
            {
                MClientConnect connect = new MClientConnect();
                connect.DbType = DatabaseTypes.SQLite;
                connect.DbConnectString = "Data Source=" + Path.Combine(m_Directory, "BizData.db");
                connect.IsServer = false;
                return connect;
            }
        }

        public string WarningInfo { get { return string.Empty; } }

        public string Url { get { return Setting("Url"); } }

        public MNetProxy GetNetProxy()
        {
            return null;
        }

        public string CAUrl { get { return Setting("Url"); } }

        public string CAAppType { get { return AppType; } }

        public string AuthUserName { get { return SoftwareAccount; } }

        public string AuthUserPw { get { return Setting("SoftwarePassword"); } }

        public string AuthBizId { get { return SoftwareId; } }

        public bool AccountValidate { get { return false; } }

        public bool SupportRemoteBackup { get { return true; } }

        public bool SupportBackupCycle { get { return true; } }

        public bool SupportEmptyBackupHint { get { return true; } }

        public bool SupportIncrementCache { get { return false; } }

        public bool ShowBackupHint { get { return true; } }

        public NameFormats BackupNameFormat { get { return NameFormats.AppType; } }
    }
}
