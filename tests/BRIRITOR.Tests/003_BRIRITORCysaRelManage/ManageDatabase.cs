using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.CysaRel.Manage;
using BRIRITOR.CysaRel.UserLogin;
using Mono.Data.Sqlite;

namespace BRIRITOR.Tests.P003
{
    /// <summary>
    /// A temp folder with a SQLite business database holding the user, role and department tables,
    /// the framework's assist databases (LocalConfig.db3, LocalDefault.db) with the tables 003 writes,
    /// a declared software (id "S003") and 003's object mappings registered. Deleted on Dispose.
    /// </summary>
    internal sealed class ManageDatabase : IDisposable
    {
        public string Folder { get; }
        public string BizFile { get; }
        public string LocalConfigFile { get; }

        public ManageDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "p003_" + Guid.NewGuid().ToString("N")) + "/";
            string assist = Folder + "Assist/";
            Directory.CreateDirectory(Folder);
            BizFile = Folder + "Biz.db";
            SqliteConnection.CreateFile(BizFile);
            Execute(BizFile,
                "CREATE TABLE T_SD_USERS (UserId TEXT PRIMARY KEY, UserAccount TEXT, UserName TEXT, UserPassword TEXT, CloudAccount TEXT, DepartmentId TEXT, LevelCode TEXT, UserState INT, DataAuthority INT, AccountType INT, IsSystemUser INT, Remark TEXT, CreateTime DATETIME, ModifySign TEXT)",
                "CREATE TABLE T_SD_USERROLE (UserRoleId TEXT PRIMARY KEY, UserId TEXT, RoleId TEXT)",
                "CREATE TABLE T_SD_ROLES (RoleId TEXT PRIMARY KEY, RoleName TEXT, IsSystemRole INT, Remark TEXT)",
                "CREATE TABLE T_SD_RIGHT (PopedomId TEXT PRIMARY KEY, RoleID TEXT, ModuleId TEXT)",
                "CREATE TABLE t_Department (Id TEXT PRIMARY KEY, LevelCode TEXT, DepartmentName TEXT, State INT, IsSystem INT, Remark TEXT, DELETED INT DEFAULT 0)",
                "CREATE TABLE Sys_L_Config (UUID TEXT PRIMARY KEY, Config_Id TEXT, Config_Value TEXT, Config_Type INT, User_Sign TEXT)");

            // The default helper is made once per process; each test points it at its own folder.
            typeof(DataAccess).GetField("m_LocalDefaultHelper", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            MClientConnect connect = new MClientConnect();
            connect.DbType = DatabaseTypes.SQLite;
            connect.DbConnectString = string.Format(DataAccess.SQLITE_CONNECTION_FORMAT, BizFile);
            connect.IsServer = true;
            DataAccess.InitConfig(connect, assist);
            LocalConfigFile = assist + "LocalConfig.db3";
            Execute(LocalConfigFile,
                "CREATE TABLE SYS_Notice (NoticeId TEXT PRIMARY KEY, SoftwareId TEXT, Title TEXT, NoticeContent TEXT, CreateDate DATETIME, ExpirationDate DATETIME, State INT, UserId TEXT, NoticeType INT, NoticeGrade INT)",
                "CREATE TABLE T_SD_OFF_LOGGER (UserId TEXT, UserPassword TEXT, STATE INT)");
            DataAccess.LocalDefaultHelper.DbHelper.ExecuteCommand(
                "CREATE TABLE Sys_C_Links_Sort (SortId TEXT PRIMARY KEY, SortName TEXT, Describle TEXT);" +
                "CREATE TABLE Sys_C_Links (LinksId TEXT PRIMARY KEY, SortId TEXT, Title TEXT, Describle TEXT, CmdText TEXT, ItemImage BLOB, ParamsNames TEXT, SeqNo INT)");

            UserPersonalize.ModuleCollection = new List<MModuleDefine>();
            MSoftwareDefine software = new MSoftwareDefine();
            software.AppType = "P003Test";
            software.SoftwareId = "S003";
            typeof(FrameRunConfig).GetProperty("SoftwareDefine").SetValue(null, software);

            // Registers 003's object mappings; the report, rule, dynamic-form, print and storage
            // engines stay off.
            ManageConfig.InitReport = false;
            ManageConfig.InitRule = false;
            ManageConfig.InitDynamic = false;
            ManageConfig.InitPrint = false;
            ManageConfig.InitFileStorage = false;
            ManageConfig.Init();
        }

        /// <summary>
        /// Makes the user the logged-in one with this login cache. (UserPersonalize.SetLoginUser
        /// also writes the cache file through 012's BLoginCache, whose XmlSerializer refuses
        /// MLoginCache; the two session values are set directly.)
        /// </summary>
        public static void SetLoggedInUser(MUserDefine user, MLoginCache cache)
        {
            typeof(UserPersonalize).GetProperty("UserInfo").SetValue(null, user);
            typeof(UserPersonalize).GetProperty("UserConfig").SetValue(null, cache);
        }

        public static void Execute(string file, params string[] sqls)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file + ";Version=3;"))
            {
                conn.Open();
                foreach (string sql in sqls)
                {
                    using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        public static object Scalar(string file, string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file + ";Version=3;"))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                {
                    return cmd.ExecuteScalar();
                }
            }
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
