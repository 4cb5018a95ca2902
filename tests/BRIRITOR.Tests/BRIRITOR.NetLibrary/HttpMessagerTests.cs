/*
 * Checks HttpMessager against a LoopbackHttpServer whose handler answers with "reply:" followed by
 * the request body read as UTF-8, so each reply shows the bytes the messager sent. The tests cover
 * a whole-body POST, an inclusive slice of the body, and an error status with and without an
 * AfterException handler.
 */
using System.Linq;
using System.Text;
using BRIRITOR.NetLibrary;
using BRIRITOR.NetLibrary.Http;
using Xunit;

namespace BRIRITOR.Tests.P004
{
    public class HttpMessagerTests
    {
        private static LoopbackHttpServer EchoServer()
        {
            return new LoopbackHttpServer((req, stream, socket) =>
                LoopbackHttpServer.Reply(stream, 200, "text/xml; charset=utf-8",
                    Encoding.UTF8.GetBytes("reply:" + Encoding.UTF8.GetString(req.Body))));
        }

        [Fact]
        public void StartRequest_PostsTheMessageAndReturnsTheReply()
        {
            using (var server = EchoServer())
            {
                var messager = new HttpMessager { URL = server.BaseUrl + "/center/send" };
                object completed = null;
                messager.AfterCompleted += (sender, result) => completed = result;

                // The Chinese character takes three bytes in UTF-8, so an equal reply shows the
                // body crossed the wire without being re-encoded.
                string reply = messager.StartRequest(new MHttpMessage { Body = Encoding.UTF8.GetBytes("<protocol>中</protocol>") });

                Assert.Equal("reply:<protocol>中</protocol>", reply);
                Assert.Equal(reply, completed);
                Assert.Equal(CommStates.Complete, messager.State);
                // Single also asserts that exactly one request was made; the server records it
                // before its handler replies, so it is present once the reply is back.
                var req = server.Requests.Single();
                Assert.Equal("POST", req.Method);
                Assert.Equal("/center/send", req.Path);
                Assert.Equal("application/x-www-form-urlencoded", req.Headers["Content-Type"]);
            }
        }

        [Fact]
        public void StartRequest_PartOfTheBody_SendsStartToEndInclusive()
        {
            using (var server = EchoServer())
            {
                var messager = new HttpMessager { URL = server.BaseUrl + "/" };
                var message = new MHttpMessage { Body = Encoding.ASCII.GetBytes("0123456789"), IsWholeBody = false, StartIndex = 2, EndIndex = 5 };

                // Indices 2 to 5 of "0123456789" take four bytes, "2345", so EndIndex is included.
                Assert.Equal("reply:2345", messager.StartRequest(message));
            }
        }

        [Fact]
        public void StartRequest_ErrorReply_ThrowsCommExceptionUnlessAHandlerTakesIt()
        {
            using (var server = new LoopbackHttpServer((req, stream, socket) =>
                LoopbackHttpServer.Reply(stream, 500, "text/plain", Encoding.ASCII.GetBytes("down"))))
            {
                var messager = new HttpMessager { URL = server.BaseUrl + "/" };
                var ex = Assert.Throws<CommException>(() => messager.StartRequest(new MHttpMessage { Body = new byte[] { 1 } }));
                Assert.Equal(ExceptionTypes.Comm, ex.ExceptionType);
                Assert.Equal(CommStates.Exception, messager.State);
                Assert.Same(ex, messager.Exception);

                CommException handled = null;
                messager.AfterException += e => handled = e;
                // With a handler attached, the same failure no longer throws: the handler gets the
                // exception and the call returns an empty string.
                Assert.Equal(string.Empty, messager.StartRequest(new MHttpMessage { Body = new byte[] { 1 } }));
                Assert.Equal(ExceptionTypes.Comm, handled.ExceptionType);
            }
        }
    }
}
