using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Check;
using Mono.Data.Sqlite;

namespace BRIRITOR.Tests.P011
{
    /// <summary>
    /// A temp folder with a SQLite business database (tables given by the test) handed to DataAccess,
    /// and a logged-in user "u1" with module "01". Deleted on Dispose.
    /// </summary>
    internal sealed class BizDatabase : IDisposable
    {
        public string Folder { get; }
        public string BizFile { get; }

        public BizDatabase(params string[] ddl)
        {
            Folder = Path.Combine(Path.GetTempPath(), "p011_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(Folder);
            BizFile = Folder + "Biz.db";
            SqliteConnection.CreateFile(BizFile);
            foreach (string sql in ddl)
            {
                Execute(sql);
            }
            MClientConnect connect = new MClientConnect();
            connect.DbType = DatabaseTypes.SQLite;
            connect.DbConnectString = string.Format(DataAccess.SQLITE_CONNECTION_FORMAT, BizFile);
            connect.IsServer = true;
            DataAccess.InitConfig(connect, Folder + "Assist/");
            typeof(FrameRunConfig).GetProperty("DBConnectionConfig").SetValue(null, connect);
            BRIRITOR.CysaRel.FlowManage.MSoftwareDefine software = new BRIRITOR.CysaRel.FlowManage.MSoftwareDefine();
            typeof(BRIRITOR.CysaRel.FlowManage.MSoftwareDefine).GetProperty("ClientVerion").SetValue(software, new Version(1, 0));
            typeof(FrameRunConfig).GetProperty("SoftwareDefine").SetValue(null, software);
            // The forms' settings (and their mapping resources) as the program's start sets them up.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BRIRITOR.CysaRel.Forms.FormConfig).TypeHandle);
            UserPersonalize.ModuleCollection = new List<MModuleDefine> { new MModuleDefine { ModuleId = "01", ModuleName = "Bills" } };
            typeof(UserPersonalize).GetProperty("UserInfo").SetValue(null, new MUserDefine { UserId = "u1" });
        }

        public void Execute(string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + BizFile + ";Version=3;"))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public object Scalar(string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + BizFile + ";Version=3;"))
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
