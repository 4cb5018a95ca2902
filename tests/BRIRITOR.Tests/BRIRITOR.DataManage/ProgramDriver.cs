using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BRIRITOR.Tests.P010
{
    /// <summary>
    /// Runs Program.Main inside the AppDomain of a program folder (see ProgramFolder) on a UI thread, and plays the user:
    /// every dialog the program shows is noted (its type and message) and closed, and the main window, once shown, is
    /// noted with the buttons it shows and closed. Returns what was seen, in order.
    /// </summary>
    public class ProgramDriver : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public string[] Run(string[] args)
        {
            List<string> seen = new List<string>();
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
                user.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.Visible) continue;
                        if (form is BRIRITOR.DataManage.FrmMain)
                        {
                            seen.Add("FrmMain:" + string.Join(",", Descendants(form)
                                .Where(c => c.Visible && c.Name.StartsWith("t_btn_")).Select(c => c.Name).OrderBy(n => n)));
                            form.Close();
                        }
                        else if (form.Modal && form.GetType().Name != "FrmWelCome")
                        {
                            seen.Add(form.GetType().Name + ":" + Message(form));
                            form.Close();
                        }
                    }
                };
                user.Start();
                try
                {
                    typeof(BRIRITOR.DataManage.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                        .Invoke(null, new object[] { args });
                }
                catch (TargetInvocationException ex)
                {
                    error = ex.InnerException;
                }
                user.Stop();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (!ui.Join(TimeSpan.FromSeconds(90)))
                throw new TimeoutException("the program did not end: " + string.Join(" | ", seen));
            if (error != null)
                throw new Exception("Program.Main: " + error, error);
            return seen.ToArray();
        }

        /// <summary>
        /// The text a message box draws (013 MessageContent keeps it in m_MessageContent); for an exception box, the first
        /// line of its details (the exception's type and message).
        /// </summary>
        private static string Message(Form box)
        {
            FieldInfo details = box.GetType().GetField("t_txtMoreInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            if (details != null) return ((Control)details.GetValue(box)).Text.Split('\n')[0].Trim();
            foreach (Control control in Descendants(box))
            {
                FieldInfo field = control.GetType().GetField("m_MessageContent", BindingFlags.NonPublic | BindingFlags.Instance);
                List<string> content = field == null ? null : field.GetValue(control) as List<string>;
                if (content != null) return string.Join(" ", content);
            }
            return box.Text;
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child)) yield return grandChild;
            }
        }
    }
}
