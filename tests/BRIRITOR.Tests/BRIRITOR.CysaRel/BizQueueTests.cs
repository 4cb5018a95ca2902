/*
 * Checks BizQueueManage's worker on three points: messages queued before Start run in order and
 * end in the Complated state; a queue that has drained and stopped takes new work on a later
 * Start; and a message whose body throws is handed to AfterQueueExcepton and left in the Exception
 * state. Messages run away from the test thread, so each test waits on a ManualResetEvent that a
 * callback sets. A 10-second limit turns a stuck queue into a failed assertion instead of a hung
 * run.
 */
using System;
using System.Threading;
using BRIRITOR.CysaRel.SysQueue;
using Xunit;

namespace BRIRITOR.Tests.P012
{
    public class BizQueueTests
    {
        /// <summary>
        /// Lets each test supply the message's work as a delegate. ExecuteMsg just invokes Body.
        /// </summary>
        private sealed class TestMsg : QueueMsgAbstract
        {
            public Action Body;
            public override void ExecuteMsg() { Body(); }
        }

        [Fact]
        public void QueuedMessages_RunInOrder_AndComplete()
        {
            string log = string.Empty;
            ManualResetEvent done = new ManualResetEvent(false);
            TestMsg first = new TestMsg { QueueName = "first", Body = () => log += "1" };
            TestMsg second = new TestMsg { QueueName = "second", Body = () => log += "2" };
            // Only the second message signals. Waiting on it covers the first too, as long as the
            // queue runs messages in order, and the log then confirms that order: "12" rather than
            // "21" or "2".
            second.AfterComplated = sender => done.Set();

            BizQueueManage queue = new BizQueueManage();
            queue.AddQueueMsg(first);
            queue.AddQueueMsg(second);
            queue.Start();

            Assert.True(done.WaitOne(10000));
            Assert.Equal("12", log);
            Assert.Equal(QueueMsgStates.Complated, first.State);
            Assert.Equal(QueueMsgStates.Complated, second.State);
        }

        [Fact]
        public void DrainedQueue_RunsAMessageAddedLater_OnStart()
        {
            ManualResetEvent done = new ManualResetEvent(false);
            BizQueueManage queue = new BizQueueManage();
            queue.AddQueueMsg(new TestMsg { QueueName = "first", Body = () => { }, AfterComplated = sender => done.Set() });
            queue.Start();
            Assert.True(done.WaitOne(10000));
            // The worker looks at the queue again a second after the message completes, finds it empty and ends.
            Thread.Sleep(2500);

            // Cleared so that the wait below can only be satisfied by the second message's
            // callback, not by the Set already done for the first.
            done.Reset();
            queue.AddQueueMsg(new TestMsg { QueueName = "second", Body = () => { }, AfterComplated = sender => done.Set() });
            // Start is called again after the worker has ended. This passes only if Start launches
            // processing anew for the newly added message.
            queue.Start();

            Assert.True(done.WaitOne(10000));
        }

        [Fact]
        public void FailingMessage_IsReportedToTheQueue()
        {
            ManualResetEvent done = new ManualResetEvent(false);
            QueueMsgAbstract failed = null;
            Exception error = null;
            TestMsg msg = new TestMsg { QueueName = "bad", Body = () => { throw new InvalidOperationException("boom"); } };

            BizQueueManage queue = new BizQueueManage();
            // The handler stores the failing message and its exception before signalling, so the
            // asserts below read them once the wait returns. If the error never reached this
            // handler, the wait would time out.
            queue.AfterQueueExcepton = (sender, ex) => { failed = sender; error = ex; done.Set(); };
            queue.AddQueueMsg(msg);
            queue.Start();

            Assert.True(done.WaitOne(10000));
            Assert.Same(msg, failed);
            Assert.Equal("boom", error.Message);
            Assert.Equal(QueueMsgStates.Exception, msg.State);
        }
    }
}
