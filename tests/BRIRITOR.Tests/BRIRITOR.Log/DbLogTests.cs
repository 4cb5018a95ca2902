/*
 * Drives the database log operator over a temporary SQLite file. One flow log with a start, a line
 * and an end, plus one normal log, are written under the business mark Upgrade. They are then
 * queried by time window, read back as detail text and purged by cutoff date. The file name is
 * unique per test instance, and Dispose removes the file.
 */
using System;
using System.IO;
using BRIRITOR.Log;
using BRIRITOR.Log.Model;
using Xunit;

namespace BRIRITOR.Tests.P001
{
    public class DbLogTests : IDisposable
    {
        readonly string m_DbFile = Path.Combine(Path.GetTempPath(), "p001_" + Guid.NewGuid().ToString("N") + ".db3");

        public void Dispose()
        {
            if (File.Exists(m_DbFile))
                File.Delete(m_DbFile);
        }

        [Fact]
        public void FlowLogOnSqliteIsWrittenQueriedAndPurged()
        {
            // The state names are cleared before writing; the detail lines checked below carry the
            // bare numbers [1] and [3].
            BLogDebug.LogStateNames = null;
            BLogOperatorOfDB myOperator = new BLogOperatorOfDB();
            myOperator.InitSqliteConection(m_DbFile, "");
            myOperator.BizMark = "Upgrade";
            myOperator.StartCustomFlowLog("F1", "Check", "Background");
            myOperator.WriteCustomFlowLog("F1", "Request sent", 1);
            myOperator.EndCustomFlowLog("F1", "Completed", "no update", "", 3);
            myOperator.WriteNormalLog("Plain", "text");

            MLogQuery myQuery = new MLogQuery();
            myQuery.IsFlowLog = true;
            myQuery.DateRange = DateRanges.Custom;
            myQuery.StartDate = DateTime.Now.AddMinutes(-1);
            myQuery.EndDate = DateTime.Now.AddMinutes(1);
            // Only the flow log falls in this two-minute window with IsFlowLog set; its keyword
            // and end state 3 come from the start and end calls.
            MLogInfo myInfo = Assert.Single(myOperator.GetNormalLog(myQuery));
            Assert.Equal("F1", myInfo.LogId);
            Assert.Equal("Background", myInfo.Keyword);
            Assert.Equal(3, myInfo.StateId);

            // The detail splits into the written line, the end line, then the end's extra text.
            string[] myLines = myOperator.GetLogDetail("F1", "Upgrade").GetLogDetailText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.EndsWith("[1] Request sent", myLines[0]);
            Assert.EndsWith("[3] Completed", myLines[1]);
            Assert.Equal("no update", myLines[2]);
            // Asking with the keyword instead of the business mark finds no detail.
            Assert.Null(myOperator.GetLogDetail("F1", "Background"));

            myQuery.StartDate = DateTime.Now.AddDays(-2);
            myQuery.EndDate = DateTime.Now.AddDays(-1);
            Assert.Empty(myOperator.GetNormalLog(myQuery));

            // A cutoff of yesterday keeps today's flow log; a cutoff one minute ahead removes it,
            // and the last query with IsFlowLog false shows the normal log is gone too.
            myOperator.DeleteLog(DateTime.Now.AddDays(-1), "Upgrade");
            myQuery.DateRange = DateRanges.All;
            Assert.Single(myOperator.GetNormalLog(myQuery));
            myOperator.DeleteLog(DateTime.Now.AddMinutes(1), "Upgrade");
            Assert.Empty(myOperator.GetNormalLog(myQuery));
            myQuery.IsFlowLog = false;
            Assert.Empty(myOperator.GetNormalLog(myQuery));
        }
    }
}
