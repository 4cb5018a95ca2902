using System;
using System.IO;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.Check;
using Mono.Data.Sqlite;

namespace BRIRITOR.Tests.P012
{
    /// <summary>
    /// A temp folder with a SQLite business database (tables given by the test) and the framework's
    /// assist folder, both handed to DataAccess.InitConfig. Deleted on Dispose. (011's and 003's test databases
    /// build on it.)
    /// </summary>
    internal class BizDatabase : IDisposable
    {
        public string Folder { get; }
        public string AssistFolder { get; }
        public string BizFile { get; }
        public MClientConnect Connect { get; }

        public BizDatabase(params string[] ddl)
        {
            Folder = Path.Combine(Path.GetTempPath(), "p012_" + Guid.NewGuid().ToString("N")) + "/";
            AssistFolder = Folder + "Assist/";
            Directory.CreateDirectory(Folder);
            BizFile = Folder + "Biz.db";
            SqliteConnection.CreateFile(BizFile);
            Execute(BizFile, ddl);
            MClientConnect connect = new MClientConnect();
            connect.DbType = DatabaseTypes.SQLite;
            connect.DbConnectString = string.Format(DataAccess.SQLITE_CONNECTION_FORMAT, BizFile);
            connect.IsServer = true;
            Connect = connect;
            // LocalDefault.db is opened once per run (a lazy static helper): a new folder needs it opened anew.
            typeof(DataAccess).GetField("m_LocalDefaultHelper", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            DataAccess.InitConfig(connect, AssistFolder);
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
