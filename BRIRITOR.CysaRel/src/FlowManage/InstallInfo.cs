/*
 * Loads install settings (install time, business database type, connection string, server flag and
 * code creation type) into one object. The settings come from a configuration file beside the main
 * client executable, from a registry location, or from a delegate held by FrameRunConfig.
 * InitInstall is the entry point and picks the source. Callers set MainClientPath, MainExeName and
 * RegisterPath first, because the readers build paths from them. Each reader overwrites only the
 * properties it reads, so values that a source leaves out keep whatever the object already held.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.CysaRel.DataUtil;
using BRIRITOR.CysaRel.Model;
using BRIRITOR.Common.Config;
using BRIRITOR.Common.DBUtility;
using System.Reflection;
using BRIRITOR.CysaRel.Properties;

namespace BRIRITOR.CysaRel.FlowManage
{
    internal class InstallInfo
    {
        /// <summary>
        /// Paths are joined to file names by plain concatenation, so this must end with a
        /// separator, e.g. "C:\App\" + "Client.exe".
        /// </summary>
        public string MainClientPath { get; set; }
        public string MainExeName { get; set; }
        public string RegisterPath { get; set; }
        #region 加载
        public string DbConnectString { get; private set; }
        public bool IsServer { get; private set; }
        public DateTime InstallTime { get; private set; }
        public DatabaseTypes BizDbType { get; private set; }
        public string CodeCreateType { get; private set; }
        /// <summary>
        /// Install time and server flag are optional here and keep their prior values when the key
        /// is empty. The connection string and database type are always assigned, and Enum.Parse
        /// (case-insensitive) throws on an empty or unknown type name after the connection string
        /// has already been replaced.
        /// </summary>
        private void ReadRegisterInfo()
        {
            RegisterManage desRegister = new RegisterManage(this.RegisterPath);
            string strTime = desRegister.GetKeyValue(ConstConfig.C_ConstConfig_InstallTimeKey, ConstConfig.C_ConstConfig_ConfigName);
            if (!string.IsNullOrEmpty(strTime))
            {
                // DateTime.Parse uses the current culture and throws a FormatException on text it
                // cannot read.
                InstallTime = DateTime.Parse(strTime);
            }
            string dbConnectString = desRegister.GetKeyValue(ConstConfig.C_ConstConfig_BizDbConnect, ConstConfig.C_ConstConfig_ConfigName);
            this.DbConnectString = DataSecurity.Rc4Decrypt(dbConnectString);
            string strBizDbType = desRegister.GetKeyValue(ConstConfig.C_ConstConfig_BizDbType, ConstConfig.C_ConstConfig_ConfigName);
            this.BizDbType = (DatabaseTypes)Enum.Parse(typeof(DatabaseTypes), strBizDbType, true);
            string myIsServer = desRegister.GetKeyValue(ConstConfig.C_ConstConfig_IsServerKey, ConstConfig.C_ConstConfig_ConfigName);
            if (!string.IsNullOrEmpty(myIsServer))
            {
                // Convert.ToBoolean accepts only "True" or "False" in any letter case and throws
                // on any other text.
                this.IsServer = Convert.ToBoolean(myIsServer);
            }
        }
        /// <summary>
        /// Reads from the file named MainClientPath + MainExeName + a resource suffix and raises a
        /// business exception naming the executable when that file is missing. Unlike the registry
        /// reader, it also sets CodeCreateType.
        /// </summary>
        private void ReadInstallConfig()
        {
            string fileName = MainClientPath + MainExeName + BRIRITOR.CysaRel.Properties.Resources.H_033;
            if (!System.IO.File.Exists(fileName))
            {
                throw new CysaRelException(string.Format(Resources.H_005, this.MainExeName), ExceptionType.Business);
            }
            ConfigManage desConfig = new ConfigManage(fileName);
            string strTime = desConfig.GetConfiguration(ConstConfig.C_ConstConfig_InstallTimeKey);
            if (!string.IsNullOrEmpty(strTime))
            {
                InstallTime = DateTime.Parse(strTime);
            }
            string strBizDbType = desConfig.GetConfiguration(ConstConfig.C_ConstConfig_BizDbType);
            this.BizDbType = (DatabaseTypes)Enum.Parse(typeof(DatabaseTypes), strBizDbType, true);
            string dbConnectString = desConfig.GetConfiguration(ConstConfig.C_ConstConfig_BizDbConnect);
            this.DbConnectString = DataSecurity.Rc4Decrypt(dbConnectString);
            // For SQLite only, when the resource marker is found at an index above 0 (a match at
            // index 0 or no match skips this), the string is used as a format template and
            // MainClientPath replaces its {0}; malformed braces make string.Format throw.
            if (this.BizDbType == DatabaseTypes.SQLite && this.DbConnectString.IndexOf(BRIRITOR.CysaRel.Properties.Resources.H_034) > 0)
            {
                this.DbConnectString = string.Format(this.DbConnectString, this.MainClientPath);
            }
            string myIsServer = desConfig.GetConfiguration(ConstConfig.C_ConstConfig_IsServerKey);
            if (!string.IsNullOrEmpty(myIsServer))
            {
                this.IsServer = Convert.ToBoolean(myIsServer);
            }
            this.CodeCreateType = desConfig.GetConfiguration(ConstConfig.C_ConstConfig_BizCodeCreateType);
        }
        /// <summary>
        /// Requires the FrameRunConfig.ReadDBConfig delegate; an unset delegate or a null result
        /// throws. Only database type, connection string and server flag are taken, while
        /// InstallTime and CodeCreateType are left as they were.
        /// </summary>
        private void ReadCofigFromEvent()
        {
            if (FrameRunConfig.ReadDBConfig == null)
            {
                throw new CysaRelException(string.Format(Resources.H_018,
                    ConstConfig.C_ConstConfig_ReadConfigEvent), ExceptionType.Business);
            }
            MClientConnect myConnect = FrameRunConfig.ReadDBConfig();
            if (myConnect == null)
            {
                throw new CysaRelException(ExceptionType.ArgIsInValid, BRIRITOR.CysaRel.Properties.Resources.H_036);
            }
            this.BizDbType = myConnect.DbType;
            this.DbConnectString = myConnect.DbConnectString;
            this.IsServer = myConnect.IsServer;
        }
        #endregion
        private Version GetAssemblyVersion()
        {
            string versionFile = MainClientPath + MainExeName;
            if (!System.IO.File.Exists(versionFile))
            {
                throw new CysaRelException(Resources.H_010, ExceptionType.ArgIsInValid);
            }
            // Assembly.LoadFile loads the executable into the current process just to read its
            // version number.
            Assembly serverAssembly = Assembly.LoadFile(versionFile);
            return serverAssembly.GetName().Version;
        }
        /// <summary>
        /// 加载并把具体值赋给当前对象
        /// </summary>
        /// <param name="myType"></param>
        /// <param name="isFromRegister"></param>
        public void InitInstall(ConfigTypes myType, out bool isFromRegister)
        {
            // Reported true only when a registry read finishes without throwing.
            isFromRegister = false;
            // A ConfigTypes value not listed below matches no case and loads nothing.
            switch (myType)
            {
                case ConfigTypes.ConfigFile:
                    ReadInstallConfig();
                    break;
                case ConfigTypes.Register:
                    this.ReadRegisterInfo();
                    isFromRegister = true;
                    break;
                case ConfigTypes.CallbackEvent:
                    this.ReadCofigFromEvent();
                    break;
                case ConfigTypes.AutoByDBType:
                    // The configuration file is read first and stands alone for SQLite. For other
                    // database types the registry is then read on top of it, and any failure there
                    // is swallowed, so fields the registry read had not reached keep their file
                    // values. Errors from the file read still propagate.
                    this.ReadInstallConfig();
                    if (this.BizDbType != DatabaseTypes.SQLite)
                    {
                        try
                        {
                            this.ReadRegisterInfo();
                            isFromRegister = true;
                        }
                        catch 
                        {
                        }
                    }
                    break;
            }
        }
    }
}
