/*
 * Holds the runtime settings of one application and reads its persisted values from the settings
 * database through ConfigDbEntityHelper. The system definition list is loaded lazily on first
 * access and then cached. GetConfigVersion prepares the schema and reads the stored version
 * number. GetLocalSaveDirectory resolves, persists and creates the local data folder, and
 * SaveLocalDirectory later updates that same record, so it needs GetLocalSaveDirectory to have run
 * first. The constructor hands the instance to a BDeleteManage before any property is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.Common;
using BRIRITOR.DataManage.Model;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.NetLibrary;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.DataManage.IBiz;
using BRIRITOR.DataManage.Bll.Backup;
using BRIRITOR.CysaRel.LocalConfig;

namespace BRIRITOR.DataManage.Bll
{
    class MBizConfig
    {
        //应用系统定义
        private MLocalParam m_LocalDirectory = null;
        private List<MSystemDefine> m_BizSystemList = null;
        public List<MSystemDefine> BizSystemList
        {
            get
            {
                // The query runs only while the cache is empty; the field is never cleared in this
                // class, so later database changes are not seen by this instance.
                if (m_BizSystemList == null)
                {
                    string mySql = DataResourceInfo.Text( 2596);
                    m_BizSystemList = ConfigDbEntityHelper.GetList<MSystemDefine>(mySql, false, false);
                    // A null result becomes an empty list, so callers can enumerate without a null
                    // check and the query is not retried.
                    if (m_BizSystemList == null) m_BizSystemList = new List<MSystemDefine>();
                }
                return m_BizSystemList;
            }
        }                

        public string AppType { get; set; }

        //应用名称        
        public string AppTitle { get; set; }

        //是否是主程序
        public bool IsMainApp { get; set; }

        //数据库版本号
        public int DBVersionNo { get; set; }

        //客户端版本号
        public int CodeVersionNo { get; set; }

        //客户端当前VersionNo
        public string ClientVersionNo { get; set; }

        /// <summary>
        /// 软件用户帐号
        /// </summary>
        public string SoftwareAccount { get; set; }

        /// <summary>
        /// 软件帐号
        /// </summary>
        public string SoftwareId { get; set; }

        /// <summary>
        /// 服务器帐号
        /// </summary>
        public string ServerId { get; set; }

        /// <summary>
        /// 客户端帐号
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 是否验证使用次数
        /// </summary>
        public bool AccountValidate { get; set; }

        /// <summary>
        /// 备份时产生的临时文件夹名称
        /// </summary>
        public string BackupTempDirectory { get; set; }

        /// <summary>
        /// 恢复时产生的临时文件夹名称
        /// </summary>
        public string RecoveryTempDirectory { get; set; }

        /// <summary>
        /// 当前客户端相关信息
        /// </summary>
        public MClientConnect Connection { get; set; }

        /// <summary>
        /// 软件所在数据库辅助帮助类客户端
        /// </summary>
        public BRIRITOR.Common.DBUtility.IDataHelper DbHelper { get; set; }

        public EntityExecute DbEntityHelper { get; set; }

        /// <summary>
        /// Every settings read and write in this class goes through this helper, so it must be
        /// assigned before BizSystemList, GetConfigVersion or the directory methods are used.
        /// </summary>
        public EntityExecute ConfigDbEntityHelper { get; set; }

        //配置数据库版本号
        public int ConfigDBVersion { get; private set; }

        public string Url { get; set; }

        public MNetProxy Proxy { get; set; }

        public string CAUrl { get; set; }

        //备份中心系统类型
        public string CAAppType { get; set; }

        public string AuthUserName { get; set; }

        public string AuthUserPw { get; set; }

        public string AuthBizId { get; set; }

        //是否支持云端存储文件备份
        public bool SupportRemoteBackup { get; set; }

        //是否启动备份周期功能
        public bool SupportBackupCycle { get; set; }

        //无备份的自动备份
        public bool SupportEmptyBackupHint { get; set; }

        //是否启动备份元数据缓存
        public bool SupportIncrementCache { get; set; }

        //能否进行自动备份提示
        public bool ShowBackupHint { get; set; }

        //文件备份的命名方式
        public NameFormats BackupNameFormat { get; set; }

        //备份管理对象
        public BDeleteManage DeleteManager { get; private set; }
        public MBizConfig()
        {
            // The manager receives this instance while all its settings are still unset; it sees
            // values only once callers assign them.
            DeleteManager = new BDeleteManage(this);
        }

        internal void GetConfigVersion()
        {
            // A new settings database gets its tables here, the first time it is read.
            using (StreamReader mySchema = new StreamReader(typeof(MBizConfig).Assembly.GetManifestResourceStream("BRIRITOR.DataManage.Bll.BackupConfig.sql")))
                ConfigDbEntityHelper.DbHelper.ExecuteCommand(mySchema.ReadToEnd());
            MLocalParam myLocalParams = ConfigDbEntityHelper.GetModel<MLocalParam>(DataResourceInfo.Text(2640));
            // A missing version record is treated as fatal rather than given a default.
            if (myLocalParams == null)
                throw new DataManageException(Properties.Resources.H_016, ExceptionType.Fatal);
            // int.Parse throws FormatException if the stored value is not an integer, and
            // ConfigDBVersion is set only when parsing succeeds.
            ConfigDBVersion = int.Parse(myLocalParams.ParamsValue);
        }

        /// <summary>
        /// 获取本地应用数据存储目录,保存安装磁盘符 + 统一目录 + 应用程序系统类型
        /// </summary>
        /// <returns></returns>
        internal string GetLocalSaveDirectory()
        {
            // The record is re-read on every call, so a value changed through SaveLocalDirectory
            // or elsewhere is picked up.
            m_LocalDirectory = ConfigDbEntityHelper.GetModel<MLocalParam>(DataResourceInfo.Text(2672));
            if (m_LocalDirectory == null)
            {
                // When no record exists, a default path is built and stored under the same
                // parameter id used for the lookup, so the next call finds it.
                m_LocalDirectory = new MLocalParam(true);
                m_LocalDirectory.ParamsId = DataResourceInfo.Text(2672);
                m_LocalDirectory.ParamsValue = GetLocalDefaultSaveDirectory();
                ConfigDbEntityHelper.UpdateModel(m_LocalDirectory);
            }
            if (!Directory.Exists(m_LocalDirectory.ParamsValue))
            {
                // A missing folder is recreated at its stored path only when its first letter
                // matches a fixed drive; a path on a removable or network drive, or on a letter
                // with no drive, is replaced by the default and saved.
                bool mySuccess = JudgeDrivesExists(m_LocalDirectory.ParamsValue);
                if (!mySuccess)
                {
                    m_LocalDirectory.ParamsValue = GetLocalDefaultSaveDirectory();
                    SaveLocalDirectory(m_LocalDirectory.ParamsValue);
                }
                // This runs for both the kept and the defaulted path, so the returned folder
                // exists when the method returns.
                Directory.CreateDirectory(m_LocalDirectory.ParamsValue);
            }
            return m_LocalDirectory.ParamsValue;
        }

        /// <summary>
        /// 保存本地应用数据存储目录
        /// </summary>
        /// <param name="msg"></param>
        internal void SaveLocalDirectory(string msg)
        {
            // m_LocalDirectory is set only by GetLocalSaveDirectory, so calling this method before
            // it throws.
            if (m_LocalDirectory == null)
                throw new DataManageException(ExceptionType.Critical, DataResourceInfo.Text(2712));
            m_LocalDirectory.ParamsValue = msg;
            ConfigDbEntityHelper.UpdateModel(m_LocalDirectory);
        }

        private string GetLocalDefaultSaveDirectory()
        {
            string sysDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
            // The first character of the system folder path is taken as the drive letter; for
            // C:\Windows\system32, drive is 'C' and exactDrive is 'D'.
            char drive = sysDir[0];
            char exactDrive = (char)(((int)drive) + 1);
            string exact = exactDrive.ToString() + DataResourceInfo.Text(2748);
            // The next drive letter is used only if the folder built on it already exists;
            // otherwise the system drive is used, so on a machine without that folder on D the
            // path is built on C.
            if (!Directory.Exists(exact)) exact = drive.ToString() + DataResourceInfo.Text(2748);
            exact = string.Format(DataResourceInfo.Text(2756), exact, AppType);
            return exact;
        }

        //true表示允许设置，false反之
        private bool JudgeDrivesExists(string myDirectory)
        {
            bool mySuccess = false;
            string[] myDrives = Directory.GetLogicalDrives();
            for (int i = 0; i < myDrives.Length; i++)
            {
                DriveInfo myDiskInfo = new DriveInfo(myDrives[i]);
                // Removable, network, optical and other non-fixed drives are skipped, so a path on
                // one of them yields false.
                if (myDiskInfo.DriveType != DriveType.Fixed) continue;
                // Only the first characters are compared, exactly and case-sensitively; for
                // example "D:\Data" matches the logical drive "D:\".
                if (myDirectory[0] == myDrives[i][0])
                {
                    mySuccess = true;
                    break;
                }
            }
            return mySuccess;
        }
    }
}
