/*
 * Runs the updater's online jobs, each test in a fresh work folder from the shared
 * UpgradeServerFixture. A test installs one or two example clients, opens an UpgradeSession on
 * each, and calls Request before any upgrade call on that session. The test then checks the offer,
 * the session's log, the client's program file and the versions and rows stored in the work
 * folder's Business.db. Md5 compares file hashes to show that a file was copied unchanged, and
 * Resources supplies the log messages that are expected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Tests.P006;
using ClientUpgradeExample;
using Xunit;
using Md5 = BRIRITOR.Common.IO.FileInfo;
using Resources = BRIRITOR.ClientUpdate.Bll.Properties.Resources;

namespace BRIRITOR.Tests.P008
{
    /// <summary>
    /// The online jobs of the updater against the replacement upgrade server, through BUpgradeManage as the example
    /// (examples/ClientUpgrade, UpgradeSession) calls it. Every client starts at version 1.0.0.0; the server offers
    /// program 2.0.0.0, script package 1 and code table version 1.
    /// </summary>
    public class OnlineUpgradeTests : IClassFixture<UpgradeServerFixture>
    {
        readonly UpgradeServerFixture m_Server;

        public OnlineUpgradeTests(UpgradeServerFixture server)
        {
            m_Server = server;
        }

        static string ProgramVersion(string client)
        {
            // The main program file's FileVersion shows whether the upgrade replaced the program.
            return FileVersionInfo.GetVersionInfo(Path.Combine(client, Program.CLIENT_MAIN_NAME)).FileVersion;
        }

        [Fact]
        public void UpgradeAppliesTheOfferedEditionAndTheNextRequestAnswersLatest()
        {
            string work = m_Server.NewWork();
            // Installs one client named main in the work folder, with the example's business
            // configuration.
            string client = m_Server.Install(work, "main", typeof(ExampleBizConfig));
            UpgradeSession session = UpgradeSession.Open(client);

            RequestResult offer = session.Request();
            Assert.Equal("2.0.0.0", offer.ProgramVersion);
            Assert.Equal("1", offer.CodeVersion);
            // The first request needs both a code upgrade and a program upgrade, so the client is
            // not at the latest version.
            Assert.True(offer.IsNeedUpgradeCode && offer.IsNeedUpgradeAssembly && !offer.IsLatestVersion);
            // The request and its response are logged (BReportLog).
            string reports = File.ReadAllText(Path.Combine(client, "Upgrade", "Log", "ClientUpdate", "ClientUpdate.log"));
            // The log holds entries titled Request: and Response:.
            Assert.Contains("Title=\"Request:\"", reports);
            Assert.Contains("Title=\"Response:\"", reports);

            Assert.Equal(ExecResultTypes.Success, session.Upgrade());

            // The updater's next run.
            Assert.True(UpgradeSession.Open(client).Request().IsLatestVersion);
            string published = Path.Combine(m_Server.Editions, Program.SOFTWARE_ID, "Client", "2.0.0.0", Program.CLIENT_MAIN_NAME);
            Assert.Equal(Md5.GetFileMd5(published), Md5.GetFileMd5(Path.Combine(client, Program.CLIENT_MAIN_NAME)));
            // The upgrade writes to Business.db in the work folder. Script version 1 and code
            // version 1 match the package and code table on offer.
            string database = Path.Combine(work, "Business.db");
            Assert.Equal("1", Program.StoredVersion(database, "ScriptVersion"));
            Assert.Equal("1", Program.StoredVersion(database, "CodeVersion"));
            // The notice row and the two area rows come from the script package and the code
            // table.
            Assert.Equal(new[] { "Client 2.0 is out" }, Program.Query(database, "SELECT TITLE FROM T_EXAMPLE_NOTICE"));
            Assert.Equal(new[] { "01 North", "02 South" },
                Program.Query(database, "SELECT AREA_CODE || ' ' || AREA_NAME FROM T_EXAMPLE_AREA ORDER BY AREA_CODE"));
        }

        [Fact]
        public void SilentUpgradeAppliesTheOfferedEdition()
        {
            string work = m_Server.NewWork();
            string client = m_Server.Install(work, "main", typeof(ExampleBizConfig));
            UpgradeSession session = UpgradeSession.Open(client);
            // SilentUpgrade acts on the offer this request fetched.
            session.Request();

            Assert.Equal(ExecResultTypes.Success, session.SilentUpgrade());

            Assert.Equal("2.0.0.0", ProgramVersion(client));
            Assert.Equal("1", Program.StoredVersion(Path.Combine(work, "Business.db"), "CodeVersion"));
        }

        [Fact]
        public void ToolAndSoftwareRequestsAnswerForTheToolAndTheProgram()
        {
            string client = m_Server.Install(m_Server.NewWork(), "main", typeof(ExampleBizConfig));
            UpgradeSession session = UpgradeSession.Open(client);
            session.Request();
            string execInfo;

            // The tool request answers with the tool's own name and its offered version.
            RequestResult tool = session.ToolRequest(UpgradeServerFixture.TOOL_ID, out execInfo);
            Assert.Equal(UpgradeServerFixture.TOOL_ID, tool.SoftwareName);
            Assert.Equal(new[] { UpgradeServerFixture.TOOL_ID + " 1.1.0.0" }, tool.Tools);
            // An empty tool id is refused before anything is sent.
            Assert.Null(session.ToolRequest("", out execInfo));
            // The refused request still fills execInfo with a message.
            Assert.NotEmpty(execInfo);

            RequestResult software = session.SoftwareRequest(out execInfo);
            Assert.Equal("2.0.0.0", software.ProgramVersion);
            // SoftwareUpgrade after SoftwareRequest replaces the program alone.
            Assert.Equal(ExecResultTypes.Success, session.SoftwareUpgrade());
            Assert.Equal("2.0.0.0", ProgramVersion(client));
        }

        [Fact]
        public void EnterpriseClientAsksTheMainClientAndUpgradesFromIt()
        {
            string work = m_Server.NewWork();
            string main = m_Server.Install(work, "main", typeof(ExampleBizConfig));
            string branch = m_Server.Install(work, "branch", typeof(BranchBizConfig));
            // A free loopback port on which the main client serves the enterprise clients.
            int port = CenterServerFixture.FreePort();
            UpgradeSession mainSession = UpgradeSession.Open(main);
            mainSession.ServeEnterprise("127.0.0.1", port);
            UpgradeSession branchSession = UpgradeSession.Open(branch);
            branchSession.JoinEnterprise("127.0.0.1", port);

            // The main client holds no policy yet: it answers that it is fetching it, and fetches it from the server.
            Assert.Null(branchSession.Request());
            // The branch's log holds the message that the main client is still fetching its
            // policy.
            Assert.Contains(Resources.H_035, branchSession.TakeLog());
            // The policy file the main client writes after fetching from the server.
            string policy = Path.Combine(main, "Upgrade", "Policy", Program.CLIENT_MAIN_NAME, "Assembly", "Client.xml");
            string text = string.Empty;
            // Polls for up to 300 tries at 100 ms, about 30 seconds, until the closing tag shows
            // the file is complete. IOException is ignored because the file may not exist yet or
            // may be in the middle of a write.
            for (int i = 0; i < 300 && !text.Contains("</MAssembleInfo>"); i++)
            {
                Thread.Sleep(100);
                try { text = File.ReadAllText(policy); } catch (IOException) { }
            }
            // If the polling timed out, this assertion fails.
            Assert.Contains("<AssemblyVersion>1.0.0.0</AssemblyVersion>", text);

            // Once the main client is upgraded, it offers its edition; the other client upgrades from it.
            mainSession.Request();
            Assert.Equal(ExecResultTypes.Success, mainSession.Upgrade());
            // The branch is now answered from the upgraded main client's edition.
            RequestResult offer = branchSession.Request();
            Assert.Equal("2.0.0.0", offer.ProgramVersion);
            Assert.True(offer.IsNeedUpgradeAssembly && !offer.IsLatestVersion);
            Assert.Equal(ExecResultTypes.Success, branchSession.Upgrade());
            Assert.Equal("2.0.0.0", ProgramVersion(branch));
            // Equal hashes mean the branch got a byte-identical copy of the main client's program.
            Assert.Equal(Md5.GetFileMd5(Path.Combine(main, Program.CLIENT_MAIN_NAME)), Md5.GetFileMd5(Path.Combine(branch, Program.CLIENT_MAIN_NAME)));

            // The other client's next run.
            branchSession = UpgradeSession.Open(branch);
            // A new session has to join the enterprise again before it can request.
            branchSession.JoinEnterprise("127.0.0.1", port);
            Assert.True(branchSession.Request().IsLatestVersion);
        }

        [Fact]
        public void RequestWithTheServerDownGivesNoAnswerAndLogsTheFailure()
        {
            // The work folder's server URL names a free port that nothing listens on, so the
            // upgrade server is unreachable.
            string work = m_Server.NewWork("http://127.0.0.1:" + CenterServerFixture.FreePort() + "/ClientUpgrade");
            UpgradeSession session = UpgradeSession.Open(m_Server.Install(work, "main", typeof(ExampleBizConfig)));

            Assert.Null(session.Request());
            // With no answer, the request returns null and the session logs the failure message.
            Assert.Contains(Resources.H_306, session.TakeLog());
        }
    }
}
