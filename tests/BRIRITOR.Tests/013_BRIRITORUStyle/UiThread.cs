using System;
using System.Collections.Concurrent;
using System.Threading;

namespace BRIRITOR.Tests.P013
{
    /// <summary>
    /// One STA thread for every window of these tests: the message box and the skin are shared
    /// statics of BRIRITOR.UStyle, so their windows must all live on the same thread.
    /// </summary>
    internal static class UiThread
    {
        private static readonly BlockingCollection<Action> s_Work = new BlockingCollection<Action>();

        static UiThread()
        {
            Thread thread = new Thread(() => { foreach (Action action in s_Work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                s_Work.Add(() =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                if (!done.Wait(TimeSpan.FromSeconds(60))) throw new TimeoutException("UI work did not finish");
            }
            if (error != null) throw new Exception("UI thread: " + error.Message, error);
        }
    }
}
