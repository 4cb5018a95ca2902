/*
 * Checks the file log operator in three tests, each with its own business mark. Each test
 * therefore writes to a fresh folder under the program's Log directory, which Dispose deletes,
 * along with Log and Config when they are left empty. The first test writes a normal log and a
 * word log to today's file, reads them back and purges them by cutoff date. The second runs a flow
 * log from start to end. The third switches the mark off in the debug configuration and shows that
 * nothing is written until SupportDebugConfig is turned off.
 */
using System;
using System.IO;
using System.Text;
using BRIRITOR.Log;
using BRIRITOR.Log.Model;
using Xunit;

namespace BRIRITOR.Tests.P001
{
    public class FileLogTests : IDisposable
    {
        // The file operator writes under the program directory: Log\<BizMark>.
        readonly string m_BizMark = "p001_" + Guid.NewGuid().ToString("N");

        string LogDirectory
        {
            get { return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), m_BizMark); }
        }

        public void Dispose()
        {
            if (Directory.Exists(LogDirectory))
                Directory.Delete(LogDirectory, true);
            // Only empty parents are removed, so logs or a LogDebug.xml left by other runs stay.
            DeleteIfEmpty(Path.GetDirectoryName(LogDirectory));
            DeleteIfEmpty(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config"));
        }

        static void DeleteIfEmpty(string myDirectory)
        {
            if (Directory.Exists(myDirectory) && Directory.GetFileSystemEntries(myDirectory).Length == 0)
                Directory.Delete(myDirectory);
        }

        BLogOperatorOfFile CreateOperator()
        {
            BLogOperatorOfFile myOperator = new BLogOperatorOfFile();
            myOperator.BizMark = m_BizMark;
            // One file per day, named <BizMark>_yyyyMMdd.log, as the first check of the first test
            // expects.
            myOperator.FileCreateType = FileCreateTypes.OfDay;
            return myOperator;
        }

        static MLogQuery Query(bool isFlowLog)
        {
            MLogQuery myQuery = new MLogQuery();
            myQuery.IsFlowLog = isFlowLog;
            return myQuery;
        }

        [Fact]
        public void LogsAreWrittenQueriedAndPurged()
        {
            BLogOperatorOfFile myOperator = CreateOperator();
            // State 7 and the detail are read back below through the id the query returns.
            myOperator.WriteNormalLog("Failed", "Stack trace", "Key", 7);
            myOperator.WriteWordLog("Request:", "Body", new byte[] { 1, 2, 3 }, "config");

            Assert.Single(Directory.GetFiles(LogDirectory, m_BizMark + "_" + DateTime.Today.ToString("yyyyMMdd") + ".log"));
            MLogInfo myInfo = myOperator.GetNormalLog(Query(false)).Find(myItem => myItem.Title == "Failed");
            Assert.Equal(7, myInfo.StateId);
            Assert.Equal("Stack trace", myOperator.GetLogDetail(myInfo.LogId, m_BizMark).GetLogDetailText());
            MLogInfo myWord = myOperator.GetNormalLog(Query(false)).Find(myItem => myItem.Title == "Request:");
            MLogDetail myWordDetail = myOperator.GetLogDetail(myWord.LogId, m_BizMark);
            // A word log keeps its bytes and remark apart from the text detail.
            Assert.Equal(new byte[] { 1, 2, 3 }, myWordDetail.WordDetail);
            Assert.Equal("config", myWordDetail.Remark);

            MLogQuery myYesterday = Query(false);
            myYesterday.DateRange = DateRanges.Custom;
            // The window covers yesterday up to one second before midnight, so today's two logs
            // fall outside it.
            myYesterday.StartDate = DateTime.Today.AddDays(-1);
            myYesterday.EndDate = DateTime.Today.AddSeconds(-1);
            Assert.Empty(myOperator.GetNormalLog(myYesterday));

            // A cutoff a day back keeps both logs; one a minute ahead removes them and leaves no
            // file.
            myOperator.DeleteLog(DateTime.Now.AddDays(-1), m_BizMark);
            Assert.Equal(2, myOperator.GetNormalLog(Query(false)).Count);
            myOperator.DeleteLog(DateTime.Now.AddMinutes(1), m_BizMark);
            Assert.Empty(myOperator.GetNormalLog(Query(false)));
            Assert.Empty(Directory.GetFiles(LogDirectory));
        }

        [Fact]
        public void FlowLogKeepsItsLinesAndEndState()
        {
            // The lines read back below carry the states as the bare numbers [0] and [2].
            BLogDebug.LogStateNames = null;
            BLogOperatorOfFile myOperator = CreateOperator();
            myOperator.StartFlowLog("Upgrade", "Normal");
            // Kept here because EndFlowLog clears FlowLogId, as checked below.
            string myFlowId = myOperator.FlowLogId;
            myOperator.WriteFlowLog("Downloading");
            myOperator.EndFlowLog("Done", "3 files", 2);

            Assert.Null(myOperator.FlowLogId);
            MLogInfo myInfo = Assert.Single(myOperator.GetNormalLog(Query(true)));
            Assert.Equal(myFlowId, myInfo.LogId);
            Assert.Equal(2, myInfo.StateId);
            string[] myLines = myOperator.GetLogDetail(myFlowId, m_BizMark).GetLogDetailText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.EndsWith("[0] Downloading", myLines[0]);
            Assert.EndsWith("[2] Done", myLines[1]);
            Assert.Equal("3 files", myLines[2]);
            // Another business mark finds no detail for the same id.
            Assert.Null(myOperator.GetLogDetail(myFlowId, "other"));
        }

        [Fact]
        public void BizMarkSwitchedOffInDebugConfigWritesNothing()
        {
            string myConfig = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config"), "LogDebug.xml");
            // A LogDebug.xml that did not exist before is deleted afterwards; an existing one is
            // left in place.
            bool isNewConfig = !File.Exists(myConfig);
            try
            {
                // Records the mark as switched off in LogDebug.xml, which the Contains check below
                // reads.
                BLogDebug.InitBizMark(m_BizMark, false);
                BLogOperatorOfFile myOperator = CreateOperator();
                myOperator.SupportDebugConfig = true;
                myOperator.WriteNormalLog("Hidden", "detail");
                myOperator.StartFlowLog("Flow");

                // With SupportDebugConfig on, neither the normal log nor the flow is written:
                // there is no folder and no flow id.
                Assert.False(Directory.Exists(LogDirectory));
                Assert.Null(myOperator.FlowLogId);
                Assert.Contains(m_BizMark, File.ReadAllText(myConfig));

                myOperator.SupportDebugConfig = false;
                // With SupportDebugConfig off the operator writes again, so exactly one log is
                // found.
                myOperator.WriteNormalLog("Shown", "detail");
                Assert.Single(myOperator.GetNormalLog(Query(false)));
            }
            finally
            {
                if (isNewConfig && File.Exists(myConfig))
                    File.Delete(myConfig);
            }
        }
    }
}
