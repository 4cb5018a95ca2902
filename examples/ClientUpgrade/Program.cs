// EXAMPLE: the client program's part of part 008's online upgrade (README, "The online upgrade (part 008)").
// The client program whose updater calls part 008 is not here. This small program plays that part: it installs a
// client (its main file, its updater folder with configuration.xml, its IBizConfig over a SQLite business database,
// the upgrade server's Url), and drives BRIRITOR.ClientUpdate.Bll against the replacement upgrade server
// (stubs/CenterServer, --editions) as the updater would.
//   ClientUpgradeExample.exe publish EDITIONS_DIR                    publishes the example's edition (Edition.Publish)
//   ClientUpgradeExample.exe run WORK_DIR UPGRADE_URL CONTROL_PORT   installs the clients in WORK_DIR and runs the jobs
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BRIRITOR.ClientUpdate.Model;
using Mono.Data.Sqlite;

namespace ClientUpgradeExample
{
    public static class Program
    {
        public const string SOFTWARE_ID = "EXAMPLE";
        public const string CLIENT_MAIN_NAME = "Client.exe";

        public static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "publish")
            {
                Edition.Publish(args[1]);
                return 0;
            }
            if (args.Length == 4 && args[0] == "run")
            {
                return Run(Path.GetFullPath(args[1]), args[2], int.Parse(args[3]));
            }
            Console.Error.WriteLine("usage: ClientUpgradeExample.exe publish EDITIONS_DIR | run WORK_DIR UPGRADE_URL CONTROL_PORT");
            return 2;
        }

        static int Run(string workDir, string upgradeUrl, int controlPort)
        {
            string database = Path.Combine(workDir, "Business.db");
            string main = Path.Combine(workDir, "main"), branch = Path.Combine(workDir, "branch");
            Environment.SetEnvironmentVariable(ExampleBizConfig.UPGRADE_URL_VARIABLE, upgradeUrl);
            Environment.SetEnvironmentVariable(ExampleBizConfig.BIZ_DB_VARIABLE, database);
            Directory.CreateDirectory(workDir);
            CreateBusinessDatabase(database);
            InstallClient(main, AppDomain.CurrentDomain.BaseDirectory, typeof(ExampleBizConfig));
            InstallClient(branch, AppDomain.CurrentDomain.BaseDirectory, typeof(BranchBizConfig));
            Console.WriteLine("installed:  " + Describe(database, main));

            UpgradeSession session = UpgradeSession.Open(main);
            RequestResult answer = session.Request();
            Print("request", answer, session);
            if (answer == null) return 1;
            ExecResultTypes upgraded = session.Upgrade();
            Print("upgrade", upgraded, session);
            // The updater's next run.
            session = UpgradeSession.Open(main);
            answer = session.Request();
            Print("request again", answer, session);
            Console.WriteLine("upgraded:   " + Describe(database, main));

            string package = Edition.WriteOfflinePackage(workDir, 2, "03:East");
            Print("import offline code package 2", session.Import(package), session);
            Console.WriteLine("imported:   " + Describe(database, main));

            // The enterprise path: the main client, upgraded above, serves; another client of the enterprise asks it,
            // upgrades from it, and asks again in the updater's next run.
            session.ServeEnterprise("127.0.0.1", controlPort);
            UpgradeSession branchSession = UpgradeSession.Open(branch);
            branchSession.JoinEnterprise("127.0.0.1", controlPort);
            RequestResult branchAnswer = branchSession.Request();
            Print("enterprise: the other client asks the main client", branchAnswer, branchSession);
            if (branchAnswer == null) return 1;
            ExecResultTypes branchUpgraded = branchSession.Upgrade();
            Print("enterprise: the other client upgrades", branchUpgraded, branchSession);
            branchSession = UpgradeSession.Open(branch);
            branchSession.JoinEnterprise("127.0.0.1", controlPort);
            branchAnswer = branchSession.Request();
            Print("enterprise: the other client asks again", branchAnswer, branchSession);
            Console.WriteLine("other:      " + Describe(database, branch));
            return upgraded == ExecResultTypes.Success && answer != null && answer.IsLatestVersion
                && branchUpgraded == ExecResultTypes.Success && branchAnswer != null && branchAnswer.IsLatestVersion ? 0 : 1;
        }

        static void Print(string step, object result, UpgradeSession session)
        {
            Console.WriteLine("{0}: {1}", step, result ?? "no answer (null)");
            foreach (string line in session.TakeLog())
                Console.WriteLine("    log: " + line);
        }

        /// <summary>
        /// Installs a client of version 1.0.0.0 in clientRoot: its main file, and its updater (the files of
        /// updaterFolder) in Upgrade/ with the configuration.xml that names realizeType as the client's IBizConfig.
        /// </summary>
        public static void InstallClient(string clientRoot, string updaterFolder, Type realizeType)
        {
            string upgradeDir = Path.Combine(clientRoot, "Upgrade");
            // The updater keeps its settings in Common/.
            Directory.CreateDirectory(Path.Combine(upgradeDir, "Common"));
            foreach (string file in Directory.GetFiles(updaterFolder))
                File.Copy(file, Path.Combine(upgradeDir, Path.GetFileName(file)), true);
            Edition.WriteProgram(Path.Combine(clientRoot, CLIENT_MAIN_NAME), "1.0.0.0");
            File.WriteAllText(Path.Combine(upgradeDir, "configuration.xml"),
                "<configuration><appSettings><clientPath></clientPath><clientTitle>Example client</clientTitle>" +
                "<clientMainName>" + CLIENT_MAIN_NAME + "</clientMainName>" +
                "<realizeComponent>Upgrade/" + Path.GetFileName(typeof(Program).Assembly.Location) + "</realizeComponent>" +
                "<realizeNameSpace>" + realizeType.FullName + "</realizeNameSpace></appSettings></configuration>");
        }

        /// <summary>The business database, with the table in which the updater records its versions.</summary>
        public static void CreateBusinessDatabase(string path)
        {
            Query(path, "CREATE TABLE CMPT_UPGRADE_PARAMS (PARAMS_ID VARCHAR(100) PRIMARY KEY, PARAMS_VALUE VARCHAR(200), MODIFY_TIME DATETIME, LOCK_TIME DATETIME)");
        }

        /// <summary>The first column of each row; a table that does not exist yet gives no rows.</summary>
        public static List<string> Query(string database, string sql, string parameter = null)
        {
            var rows = new List<string>();
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.Parameters.AddWithValue("@p", parameter);
                    try
                    {
                        using (var reader = command.ExecuteReader())
                            while (reader.Read()) rows.Add(Convert.ToString(reader.GetValue(0)));
                    }
                    catch (SqliteException ex) when (ex.Message.Contains("no such table")) { }
                }
            }
            return rows;
        }

        /// <summary>A stored version of the updater (UpdateParams: CodeVersion, ScriptVersion, ...).</summary>
        public static string StoredVersion(string database, string name)
        {
            List<string> rows = Query(database, "SELECT PARAMS_VALUE FROM CMPT_UPGRADE_PARAMS WHERE PARAMS_ID = @p", name);
            return rows.Count == 0 ? "-" : rows[0];
        }

        static string Describe(string database, string clientRoot)
        {
            string program = Path.Combine(clientRoot, CLIENT_MAIN_NAME);
            return string.Format("program {0} (MD5 {1}), code version {2}, script version {3}; notices [{4}]; areas [{5}]",
                FileVersionInfo.GetVersionInfo(program).FileVersion, BRIRITOR.Common.IO.FileInfo.GetFileMd5(program),
                StoredVersion(database, "CodeVersion"), StoredVersion(database, "ScriptVersion"),
                string.Join(", ", Query(database, "SELECT TITLE FROM T_EXAMPLE_NOTICE ORDER BY NOTICE_ID")),
                string.Join(", ", Query(database, "SELECT AREA_CODE || ' ' || AREA_NAME FROM T_EXAMPLE_AREA ORDER BY AREA_CODE")));
        }
    }
}
