using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BRIRITOR.Common.Config;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.Security;
using BRIRITOR.DataBaseTool;
using BRIRITOR.Tests.P013;
using Mono.Data.Sqlite;
using Xunit;

namespace BRIRITOR.Tests.P007
{
    /// <summary>
    /// The tool's jobs through its MainForm, on the UStyle tests' one UI thread: the window opens on the
    /// config store the build makes, a button is pressed, and each message box it shows is read and closed.
    /// </summary>
    public class DataBaseToolTests : IDisposable
    {
        private const string KEY = "BRIRITOR";
        private static readonly string s_Store;
        private readonly string m_AppPath;

        static DataBaseToolTests()
        {
            // DataAccess keeps the first store it opens, so every test shares one copy of the built store.
            s_Store = Path.Combine(Path.GetTempPath(), "p007_store_" + Guid.NewGuid().ToString("N") + ".db");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "BRIRITOR.DataBaseTool", "DBToolConfig.db"), s_Store);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete(s_Store);
            ParamsConfig.ConfigFilePath = s_Store;
        }

        public DataBaseToolTests()
        {
            m_AppPath = Path.Combine(Path.GetTempPath(), "p007_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(m_AppPath);
            ParamsConfig.AppPath = m_AppPath;
            ParamsConfig.FlagFileName = "DBTool.flag";
            ParamsConfig.StartMode = 0;
            ParamsConfig.StartParams = string.Empty;
        }

        public void Dispose()
        {
            Directory.Delete(m_AppPath, true);
        }

        [Fact]
        public void SqliteConnectionIsTestedAndSavedEncrypted()
        {
            // The panel finds the bundled database at <program dir> + <DatabaseRelativePath>\<DatabaseName>.
            Directory.CreateDirectory(m_AppPath + "Data");
            File.WriteAllBytes(m_AppPath + "Data/BRIRITOR", new byte[0]);
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            string relativePath = Uri.UnescapeDataString(new Uri(baseDirectory).MakeRelativeUri(new Uri(m_AppPath + "Data")).ToString());
            // The runner's base directory may lack the closing separator that the panel's path joins on.
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/")) relativePath = "/" + relativePath;
            SetStoreParameter("DatabaseRelativePath", relativePath);
            ParamsConfig.StartParams = "sqlite";

            List<string> boxes = PressButton("t_btn_Complete", true);

            Assert.Contains("HeaderText004", boxes.Last());
            ConfigManage config = new ConfigManage(m_AppPath + "DBConnect.config");
            Assert.Equal("SQLite", config.GetConfiguration("DbType"));
            Assert.Equal(@"Data Source=|DataDirectory|\" + relativePath + @"\BRIRITOR",
                new RC4().Decrypt(config.GetConfiguration("DbConnect"), KEY));
            DateTime.Parse(config.GetConfiguration("InstallTime"));
        }

        [Fact]
        public void MySqlConnectionToMariaDbIsTested()
        {
            SaveMySqlConnection(MariaDb());

            List<string> boxes = PressButton("t_btn_Test", false);

            Assert.Contains("HeaderText003", boxes.Last());
        }

        [Fact]
        public void ConnectionThatCannotConnectIsReportedAsFailed()
        {
            SaveMySqlConnection(MariaDb().Replace("Port=3306", "Port=1"));

            List<string> boxes = PressButton("t_btn_Test", false);

            Assert.DoesNotContain("HeaderText003", boxes.Last());
            Assert.Contains("connect", boxes.Last(), StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void FlagFileIsWrittenAfterASave()
        {
            SaveMySqlConnection(MariaDb());

            PressButton("t_btn_Complete", true);

            Assert.True(File.Exists(m_AppPath + "DBTool.flag"));
        }

        private static string MariaDb()
        {
            string connectString = Environment.GetEnvironmentVariable("BRIRITOR_TEST_MYSQL");
            Assert.False(string.IsNullOrEmpty(connectString), "BRIRITOR_TEST_MYSQL is not set (see build.sh)");
            return connectString;
        }

        /// <summary>
        /// A saved custom MySQL connection in client mode, which the window loads into the MySQL panel.
        /// </summary>
        private void SaveMySqlConnection(string connectString)
        {
            ConfigManage config = new ConfigManage(m_AppPath + "DBConnect.config");
            config.SetConfiguration("IsCustom", "true");
            config.SetConfiguration("DbConnect", new RC4().Encrypt(connectString, KEY));
            config.SetConfiguration("DbType", "MySQL");
            config.SetConfiguration("IsServer", "False");
        }

        private static void SetStoreParameter(string name, string value)
        {
            IDataHelper helper = DataHelperFactory.GetDataHelper(DatabaseTypes.SQLite, "Data Source=" + s_Store);
            helper.ExecuteCommand("update T_System_Parameter set Parameter_Value = @Value where Parameter_Name = @Name",
                new SqliteParameter("@Value", value), new SqliteParameter("@Name", name));
        }

        /// <summary>
        /// Opens MainForm, presses one of its buttons and waits for the message box that answers it (or, when the
        /// job closes the window, for the window to close). Returns the texts of every message box shown.
        /// </summary>
        private static List<string> PressButton(string buttonName, bool closesWindow)
        {
            List<string> boxes = new List<string>();
            UiThread.Run(() =>
            {
                MainForm form = new MainForm { ShowInTaskbar = false };
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
                closer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (box == null) return;
                    boxes.Add(string.Join("|", new Control[] { box }.Concat(Descendants(box)).SelectMany(TextsOf)));
                    box.Close();
                };
                closer.Start();
                try
                {
                    form.Show();
                    int shownOnLoad = boxes.Count;
                    Button button = (Button)typeof(MainForm).GetField(buttonName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    button.PerformClick();
                    DateTime end = DateTime.Now.AddSeconds(30);
                    while (DateTime.Now < end && (closesWindow ? !form.IsDisposed : boxes.Count == shownOnLoad || !button.Enabled))
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.True(closesWindow ? form.IsDisposed : boxes.Count > shownOnLoad, "the job did not finish: " + string.Join(" / ", boxes));
                }
                finally
                {
                    closer.Dispose();
                    if (!form.IsDisposed) form.Close();
                }
            });
            return boxes;
        }

        /// <summary>
        /// A control's text and the texts it draws itself (the message boxes keep them in private fields).
        /// </summary>
        private static IEnumerable<string> TextsOf(Control control)
        {
            yield return control.Text;
            foreach (FieldInfo field in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object value = field.GetValue(control);
                if (value is string) yield return (string)value;
                if (value is List<string>) foreach (string text in (List<string>)value) yield return text;
            }
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child)) yield return grandChild;
            }
        }
    }
}
