using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BRIRITOR.Tests.P010
{
    /// <summary>
    /// The user's steps on a form of the program in this process: its controls (private fields of the Designer code)
    /// read and set, a button's handler run, all on an STA thread; a message box the form shows (a failure) is closed
    /// and fails the test.
    /// </summary>
    internal static class FormSteps
    {
        public static object Get(Form form, string name, string property)
        {
            object control = Field(form, name);
            return control.GetType().GetProperty(property).GetValue(control, null);
        }

        public static void Set(Form form, string name, string property, object value)
        {
            object control = Field(form, name);
            control.GetType().GetProperty(property).SetValue(control, value, null);
        }

        public static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        public static void OnUiThread(Action action)
        {
            Exception error = null;
            List<string> boxes = new List<string>();
            Thread ui = new Thread(() =>
            {
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 300 };
                user.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        boxes.Add(box.GetType().Name);
                        box.Close();
                    }
                };
                user.Start();
                try { action(); }
                catch (Exception ex) { error = ex; }
                user.Stop();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            if (error != null) throw new Exception(error.Message, error);
            Assert.Empty(boxes);
        }

        private static object Field(Form form, string name)
        {
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
