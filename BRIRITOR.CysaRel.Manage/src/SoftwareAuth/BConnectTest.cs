///文件名:BConnectTest.cs
///修改日期:2010-11-23
///这个类是专门检测切换软件服务器状态
using Monitoring=BRIRITOR.Monitoring;
using BRIRITOR.NetLibrary.Http;
using BRIRITOR.Monitoring.Model.FlowControl;
using System.Threading;

namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
    /// <summary>
    /// 连接检测
    /// </summary>
    internal class BConnectTest
    {
        /// <summary>
        /// Checks whether the activation address answers over HTTP and hands the result to a
        /// caller-supplied handler, either once on a thread-pool thread or repeatedly on a timer.
        /// Both entry points store the handler in m_AfterValidate, so the most recent call decides
        /// which handler every later check reports to, including ticks of a timer started earlier.
        /// Each check builds a fresh result and tests the address through the configured proxy. The
        /// handler runs on a background thread, not the caller's thread.
        /// </summary>
        private Monitoring.ValidateEventHandle m_AfterValidate;
        private Timer m_ValidateTimer;

        /// <summary>
        /// 连接检测
        /// </summary>
        /// <param name="afterComplete">校验完成的动作</param>
        public void ConnectLoopTest(Monitoring.ValidateEventHandle afterComplete, int loopTimespan)
        {
            m_AfterValidate = afterComplete;
            // loopTimespan counts 15-second units: 4 gives 4 * 15 * 1000 = 60000 ms between
            // checks, and 0 gives a period of 0, so the timer fires only once.
            int myPeriod = loopTimespan * 15 * 1000;

            // The first check runs 100 ms after start, and keeping the timer in a field keeps it
            // referenced while the loop runs.
            m_ValidateTimer = new Timer(ValidateTimerCallback, null, 100, myPeriod);
        }
        /// <summary>
        /// 连接检测
        /// </summary>
        /// <param name="afterComplete">校验完成的动作</param>
        public void ConnectTest(Monitoring.ValidateEventHandle afterComplete)
        {
            m_AfterValidate = afterComplete;

            TimerCallback timeCallback = new TimerCallback(ValidateTimerCallback);
            // BeginInvoke runs one check on a thread-pool thread and returns at once, without
            // waiting for the result.
            timeCallback.BeginInvoke(null, null, null);
        }


        /// <summary>
        /// 连接状态验证回调
        /// </summary>
        /// <param name="state">上下文</param>
        private void ValidateTimerCallback(object state)
        {
            //校验结果
            MValidateResult refValidate = new MValidateResult();
            // SoftwareState is always set to 正常 here; only ConnectStatus and ExceInfo vary with
            // the test.
            refValidate.SoftwareState = Monitoring.Model.FlowControl.SoftwareStates.正常;
            refValidate.ConnectStatus = default(Monitoring.Model.ConnectStatus);

            string exceInfo = string.Empty;

            HttpMessager httpClient = new HttpMessager();
            httpClient.Proxy = BRIRITOR.Monitoring.InitMonitoring.Proxy;
            bool successed = httpClient.TestUrl(Monitoring.InitMonitoring.ActivateAddress, out exceInfo);
            if (successed)
            {
                refValidate.ConnectStatus = Monitoring.Model.ConnectStatus.Success;
            }
            else
            {
                refValidate.ConnectStatus = Monitoring.Model.ConnectStatus.Failed;
                // ExceInfo is filled only on failure, with the message that TestUrl returned.
                refValidate.ExceInfo = exceInfo;
            }

            // With no handler, the result is built and dropped.
            if (null != m_AfterValidate)
                m_AfterValidate(refValidate);
        }
    }
}
