using System;
using System.Windows.Forms;
using Xunit;

namespace BRIRITOR.Tests.P011
{
    /// <summary>
    /// Runs a step of the forms while watching for the exception box they show on a failure: the box
    /// (modal, it would hold the test) is closed and its text fails the test.
    /// </summary>
    internal static class ExceptionBoxes
    {
        public static void Run(Action step, Func<bool> waitFor = null)
        {
            string error = Watch(step, waitFor);
            Assert.True(error == null, error);
            if (waitFor != null) Assert.True(waitFor());
        }

        /// <summary>Runs the step, closing each exception box it shows; gives the last box's text, or null.</summary>
        public static string Watch(Action step, Func<bool> waitFor = null)
        {
            string error = null;
            using (Timer watch = new Timer { Interval = 50 })
            {
                watch.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open.GetType().Name != "UExceptionBox") continue;
                        error = AllText(open);
                        open.Close();
                        break;
                    }
                };
                watch.Start();
                step();
                DateTime until = DateTime.Now.AddSeconds(10);
                while (waitFor != null && !waitFor() && error == null && DateTime.Now < until)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
            return error;
        }

        private static string AllText(Control sender)
        {
            string text = sender.Text;
            foreach (Control child in sender.Controls) text += " | " + AllText(child);
            return text;
        }
    }
}
