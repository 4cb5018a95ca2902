/*
 * Sends one report through the shared center server fixture, reads it back by its destination, and
 * checks that each field and the body survive the round trip. It then deletes the report by
 * message id and expects the count to drop from 1 to 0. The test relies on the acc2/CU destination
 * holding no other reports.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIRITOR.NetLibrary.Center2;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using Xunit;

namespace BRIRITOR.Tests.P006
{
    /// <summary>
    /// Membership in the "center" collection gives this class the CenterServerFixture shared with
    /// the other classes in that collection. xUnit runs a collection's tests one at a time, so they
    /// never reach the server in parallel.
    /// </summary>
    [Collection("center")]
    public class ReportMessagerTests
    {
        private readonly CenterServerFixture m_Center;

        public ReportMessagerTests(CenterServerFixture center) { m_Center = center; }

        [Fact]
        public void SentReport_IsReceivedBackCountedAndDeleted()
        {
            var messager = new ReportMessager { BaseUrl = m_Center.BaseUrl, CommAuth = m_Center.Auth("tester", "secret") };
            var report = new MCenterReport
            {
                MessageId = "m1", SourceId = "acc1", SourceApp = "DM", DestinationId = "acc2", DestinationApp = "CU",
                ReportType = "R1", BizField1 = "f1", Body = Encoding.UTF8.GetBytes("<data>hello</data>")
            };

            Assert.True(messager.SendReport(report).IsSuccess);

            // The query selects by destination, the account and app the report was addressed to,
            // not by its source.
            var query = new MCenterQuery { DestinationId = "acc2", DestinationApp = "CU" };
            MCenterResult received = messager.ReceiveReport(query);
            // Single fails the test if the destination holds no report or more than one, so a
            // report left over by another test would break it.
            MCenterReport back = received.Items.Single();
            Assert.Equal("m1", back.MessageId);
            Assert.Equal("acc1", back.SourceId);
            Assert.Equal("R1", back.ReportType);
            Assert.Equal("f1", back.BizField1);
            // ActionType is not set in the initializer, so whatever value the report starts with
            // must come back unchanged.
            Assert.Equal(report.ActionType, back.ActionType);
            Assert.Equal("<data>hello</data>", Encoding.UTF8.GetString(back.Body));
            Assert.Equal(1, messager.GetReportCount(query));

            // MessageIds is a string, here holding the one id that was sent.
            messager.DeleteReport(new List<MCenterDelete> { new MCenterDelete { DestinationId = "acc2", MessageIds = "m1" } });
            Assert.Equal(0, messager.GetReportCount(query));
        }
    }
}
