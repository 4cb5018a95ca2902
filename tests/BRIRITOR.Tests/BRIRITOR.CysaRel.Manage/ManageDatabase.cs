using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.CysaRel.Manage;
using BRIRITOR.CysaRel.UserLogin;

namespace BRIRITOR.Tests.P003
{
    /// <summary>
    /// 012's test database (a temp folder with a SQLite business database, handed to DataAccess with the
    /// framework's assist databases) holding the user, role and department tables, the assist databases
    /// (LocalConfig.db3, LocalDefault.db) with the tables 003 writes, a declared software (id "S003") and
    /// 003's object mappings registered. Deleted on Dispose.
    /// </summary>
    internal sealed class ManageDatabase : P012.BizDatabase
    {
        public string LocalConfigFile { get; }

        public ManageDatabase()
            : base(
                "CREATE TABLE T_SD_USERS (UserId TEXT PRIMARY KEY, UserAccount TEXT, UserName TEXT, UserPassword TEXT, CloudAccount TEXT, DepartmentId TEXT, LevelCode TEXT, UserState INT, DataAuthority INT, AccountType INT, IsSystemUser INT, Remark TEXT, CreateTime DATETIME, ModifySign TEXT)",
                "CREATE TABLE T_SD_USERROLE (UserRoleId TEXT PRIMARY KEY, UserId TEXT, RoleId TEXT)",
                "CREATE TABLE T_SD_ROLES (RoleId TEXT PRIMARY KEY, RoleName TEXT, IsSystemRole INT, Remark TEXT)",
                "CREATE TABLE T_SD_RIGHT (PopedomId TEXT PRIMARY KEY, RoleID TEXT, ModuleId TEXT)",
                "CREATE TABLE t_Department (Id TEXT PRIMARY KEY, LevelCode TEXT, DepartmentName TEXT, State INT, IsSystem INT, Remark TEXT, DELETED INT DEFAULT 0)",
                "CREATE TABLE Sys_L_Config (UUID TEXT PRIMARY KEY, Config_Id TEXT, Config_Value TEXT, Config_Type INT, User_Sign TEXT)")
        {
            LocalConfigFile = AssistFolder + "LocalConfig.db3";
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

        /// <summary>
        /// Answers every modal box with <paramref name="answer"/> every 100 ms, as a user would; dispose the timer to stop.
        /// </summary>
        public static Timer AnswerModalBoxes(DialogResult answer)
        {
            Timer closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Modal) form.DialogResult = answer;
                }
            };
            closer.Start();
            return closer;
        }
    }
}
