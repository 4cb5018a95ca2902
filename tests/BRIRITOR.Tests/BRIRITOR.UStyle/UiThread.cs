using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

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
                if (!done.Wait(TimeSpan.FromSeconds(90))) throw new TimeoutException("UI work did not finish");
            }
            if (error != null) throw new Exception("UI thread: " + error, error);
        }

        /// <summary>
        /// Pumps messages until the condition holds or the time runs out. Unless told otherwise, a modal box that
        /// opens meanwhile (an exception box of a failed load) is closed and fails the wait with its text.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 20000, bool closeModals = true)
        {
            string modalText = null;
            System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 300 };
            guard.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == null) return;
                modalText = string.Join(" | ", Descendants(modal).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)));
                modal.Close();
            };
            if (closeModals) guard.Start();
            try
            {
                DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
                while (!condition())
                {
                    if (modalText != null) throw new InvalidOperationException("a modal box opened: " + modalText);
                    if (DateTime.Now > end) return false;
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                return true;
            }
            finally
            {
                guard.Stop();
                guard.Dispose();
            }
        }

        public static void Pump(int times = 20)
        {
            for (int i = 0; i < times; i++) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public static IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control sub in Descendants(child)) yield return sub;
            }
        }
    }
}
