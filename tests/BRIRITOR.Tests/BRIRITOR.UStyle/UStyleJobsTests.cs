/*
 * Tests the UStyle controls by driving them from code instead of a real user. Each test that needs
 * controls runs its body through UiThread.Run and pumps messages with Application.DoEvents so that
 * handles, focus and selection settle before the asserts. Keys reach the controls through two
 * nested subclasses that call the protected OnKeyPress directly. Modal dialogs are answered by a
 * WinForms timer that ticks inside the dialog's own message loop. The skin test changes the static
 * SkinStyleManage settings and puts them back in a finally block, so later tests see the default
 * skin.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using Xunit;

namespace BRIRITOR.Tests.P013
{
    /// <summary>
    /// The jobs of the base controls, each under Xvfb on the one UI thread.
    /// </summary>
    public class UStyleJobsTests
    {
        /// <summary>
        /// Builds a skinned form with one control of each common kind and checks that all of them
        /// get handles, show, and go away with the form.
        /// </summary>
        [Fact]
        public void SkinnedFormWithTheCommonControlsOpensAndCloses()
        {
            UiThread.Run(() =>
            {
                UBaseForm form = new UBaseForm { Text = "013", Size = new Size(520, 360), ShowInTaskbar = false };
                UButton button = new UButton { Text = "OK", Location = new Point(20, 50) };
                UTextBox text = new UTextBox { Location = new Point(120, 50), Width = 150 };
                UComboBox combo = new UComboBox { Location = new Point(300, 50) };
                combo.Items.AddRange(new object[] { "one", "two" });
                UDataGridView grid = new UDataGridView { Location = new Point(20, 100), Size = new Size(460, 200) };
                grid.Columns.Add("a", "A");
                grid.Rows.Add("1");
                form.Controls.AddRange(new Control[] { button, text, combo, grid });

                form.Show();
                combo.SelectedIndex = 1;
                // Twenty rounds of DoEvents with 10 ms pauses give Show time to create handles and
                // lay out the controls before the visibility asserts.
                for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(10); }
                Assert.True(form.Visible);
                Assert.True(new Control[] { button, text, combo, grid }.All(c => c.IsHandleCreated && c.Visible));
                // Setting SelectedIndex to 1 must surface as the second item's text through
                // SelectedRecord.
                Assert.Equal("two", combo.SelectedRecord);

                // A form opened with Show, not ShowDialog, is disposed by Close, and the pumped
                // messages finish that before IsDisposed is read.
                form.Close();
                Application.DoEvents();
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void MessageBoxShowsAndReturnsTheAnswerClicked()
        {
            UiThread.Run(() =>
            {
                string shownText = null;
                // Ask blocks until the box closes, so the answer can only come from a timer on
                // this thread, whose ticks still run inside the modal loop.
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 300 };
                answer.Tick += (s, e) =>
                {
                    // Until the box is open there is no modal form, and the tick returns to try
                    // again 300 ms later.
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (box == null) return;
                    // Stopping first keeps a later tick from clicking a second time while the box
                    // closes.
                    answer.Stop();
                    shownText = box.Text;
                    // The button is found by its Tag and by being visible, not by its caption.
                    UButton no = UiThread.Descendants(box).OfType<UButton>().First(b => b.Visible && (b.Tag as string) == "No");
                    no.PerformClick();
                };
                answer.Start();

                DialogResult result = UMessageBox.Ask("Delete it?");

                // Stops the timer as well when Ask returned before any tick found the box.
                answer.Stop();
                Assert.Equal(DialogResult.No, result);
                // A recorded title proves the click came from the timer while the box was open,
                // not from some other way of closing it.
                Assert.NotNull(shownText);
            });
        }

        [Fact]
        public void AskAfterATimedMessageWaitsForTheAnswer()
        {
            UiThread.Run(() =>
            {
                // This message closes itself after about two seconds; the question after it must not.
                UMessageBox.Enter("Saved.", DialogSizes.Standard, 1);

                DateTime asked = DateTime.Now;
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 300 };
                answer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    // The click waits until 3.5 s after asking, longer than the timed message
                    // lives. If the question shared its self-closing, Ask would already have
                    // returned with another result and the No assert would fail.
                    if (box == null || DateTime.Now - asked < TimeSpan.FromSeconds(3.5)) return;
                    answer.Stop();
                    UiThread.Descendants(box).OfType<UButton>().First(b => b.Visible && (b.Tag as string) == "No").PerformClick();
                };
                answer.Start();

                DialogResult result = UMessageBox.Ask("Delete it?");

                answer.Stop();
                Assert.Equal(DialogResult.No, result);
            });
        }

        [Fact]
        public void TextBoxInputRulesRefuseWhatTheyShould()
        {
            UiThread.Run(() =>
            {
                using (ProbeTextBox box = new ProbeTextBox())
                {
                    box.InputValueType = InputValueTypes.Numeric;
                    // Handled false means the key is let through and true means it is refused, so
                    // a digit passes in numeric mode and a letter does not.
                    Assert.False(box.Refuses('7'));
                    Assert.True(box.Refuses('a'));

                    box.InputValueType = InputValueTypes.All;
                    box.DoubleByteControlMode = DoubleByteControlModes.DisAllow;
                    // The full-width letter is refused under DisAllow, while its plain ASCII form
                    // still passes.
                    Assert.True(box.Refuses('Ａ'));
                    Assert.False(box.Refuses('A'));

                    // Counted in bytes of the code page: a Chinese character takes two.
                    box.MaxLengthControlMode = MaxLengthControlModes.CharNum;
                    box.MaxLength = 4;
                    box.Text = "ab汉字";
                    // Trace: "ab" takes 2 bytes and 汉 takes 2 more, which reaches the limit of 4.
                    // 字 would make 6, so the setter cuts it off.
                    Assert.Equal("ab汉", box.Text);
                }
            });
        }

        [Fact]
        public void SkinLoadsFromAFolder()
        {
            // A fresh folder name per run keeps runs from reading each other's skin files.
            string folder = Path.Combine(Path.GetTempPath(), "p013_skin_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The using blocks close the resource file before the skin manager opens it.
                using (Bitmap button = new Bitmap(100, 30))
                using (ResourceWriter writer = new ResourceWriter(Path.Combine(folder, "Blue.resources")))
                {
                    // The colour is stored as a comma-separated RGB string, and the button image
                    // as a bitmap under the button key.
                    writer.AddResource(UStyleSkinConfig.CommonBackColor, "10,20,30");
                    writer.AddResource(UStyleSkinConfig.Button, button);
                    writer.Generate();
                }
                SkinStyleManage.CustomStyleDirectory = folder;
                // The style name matches the file name without its extension, which is how the
                // skin manager finds Blue.resources in the folder.
                SkinStyleManage.CustomStyleName = "Blue";
                try
                {
                    IUStyleSkin skin = SkinStyleManage.CurrentSkin;
                    // Colours are compared through ToArgb because Color equality also compares
                    // names, and a parsed colour would not equal a known colour of the same RGB.
                    Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), skin.CommonBackColor.ToArgb());
                    // The button strip holds five states: 100 pixels give 20 a state.
                    Assert.Equal(20, skin.CurrentButton.Width);
                    // What the folder lacks comes from the default skin.
                    Assert.NotNull(skin.CurrentCheckBox.ButtonBackImage);
                    Assert.Equal(Color.White.ToArgb(), skin.NormalBackColor.ToArgb());
                }
                finally
                {
                    // Both static settings are cleared even when an assert fails, so the custom
                    // skin cannot leak into other tests.
                    SkinStyleManage.CustomStyleName = null;
                    SkinStyleManage.CustomStyleDirectory = null;
                }
                // Once the settings are cleared, CurrentSkin no longer reports the custom colour,
                // so the skin is read again rather than kept from before.
                Assert.NotEqual(Color.FromArgb(10, 20, 30).ToArgb(), SkinStyleManage.CurrentSkin.CommonBackColor.ToArgb());
            }
            finally
            {
                // The folder is deleted only after the settings are cleared and the skin has been
                // read.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void WaitBoxRunsTheWorkerToItsEnd()
        {
            UiThread.Run(() =>
            {
                int steps = 0;
                UThreadWatingBox box = new UThreadWatingBox();
                // Start returns only after the worker has finished: the counter the worker raises
                // is read right afterwards and is already 3, and the worker's return value comes
                // back as Start's result.
                object result = box.Start(args =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // ShowInfo passes progress text to the box once per step.
                        args.ShowInfo("step " + i);
                        Thread.Sleep(50);
                        steps++;
                    }
                    return "done";
                });
                Assert.Equal("done", result);
                Assert.Equal(3, steps);
            });
        }

        [Fact]
        public void WaitBoxPassesTheWorkersExceptionToTheCaller()
        {
            UiThread.Run(() =>
            {
                UThreadWatingBox box = new UThreadWatingBox();
                // The exception thrown by the worker reaches the caller of Start with its type and
                // message kept.
                InvalidOperationException thrown = Assert.Throws<InvalidOperationException>(() => box.Start(args => { throw new InvalidOperationException("disk full"); }));
                Assert.Equal("disk full", thrown.Message);
            });
        }

        /// <summary>Shows a date text box on a form and runs the typing on it.</summary>
        private static void OnDateText(Action<TypingDateText> typing)
        {
            UiThread.Run(() =>
            {
                // The box is shown on a disposable form so it has a handle while typing. Disposing
                // the form disposes the box with it.
                using (Form form = new Form { ShowInTaskbar = false })
                {
                    TypingDateText box = new TypingDateText();
                    form.Controls.Add(box);
                    form.Show();
                    typing(box);
                    form.Close();
                }
            });
        }

        [Fact]
        public void DateTextIgnoresADigitTypedWhereItHasNoPlace()
        {
            OnDateText(box =>
            {
                // Positions 8 and 9 hold the day digits, so the caret sits on the last one.
                box.Text = "2026-12-10";
                box.SelectionStart = 9;

                // the last day digit puts the caret at the end of this date-only text
                box.Type("31");

                // Trace: the 3 overwrites the last day digit and moves the caret to position 10,
                // the end of this date-only text. With nowhere to go, the 1 is dropped.
                Assert.Equal("2026-12-13", box.Text);

                // a text without a value has no place for a digit either
                box.Text = "";
                box.Type("2");
                Assert.Equal("", box.Text);
            });
        }

        [Fact]
        public void DateTextWithoutAValueKeepsItsTextWhenTheClipboardHoldsNoDate()
        {
            OnDateText(box =>
            {
                // Text that is not a date on the clipboard must leave an empty box unchanged.
                Clipboard.SetText("no date");

                // Ctrl+V
                box.Type("\u0016");

                Assert.Equal("", box.Text);
            });
        }

        // Backspace right after the space between date and time, and on the selected second minute digit.
        [Theory]
        [InlineData(11, 0, "2026-12-13 20:15:30", 10)]
        [InlineData(15, 1, "2026-12-13 20:10:30", 15)]
        public void DateTextBackspaceClearsOnlyTheDigitItShould(int caret, int selected, string expected, int caretAfter)
        {
            OnDateText(box =>
            {
                box.Text = "2026-12-13 20:15:30";
                box.SelectionStart = caret;
                box.SelectionLength = selected;

                // Backspace
                box.Type("\b");

                // Trace of the first case: the caret after the space only steps back over it to
                // 10, and no digit changes. In the second case the selected second minute digit
                // becomes 0, and the caret stays at 15.
                Assert.Equal(expected, box.Text);
                Assert.Equal(caretAfter, box.SelectionStart);
            });
        }

        [Fact]
        public void DateTextWithPasteDisabledIgnoresCtrlV()
        {
            OnDateText(box =>
            {
                box.Text = "2026-12-13 20:15:30";
                // The clipboard holds a valid date, so only DisablePaste keeps the text and the
                // caret as they were.
                box.DisablePaste = true;
                box.SelectionStart = 5;
                Clipboard.SetText("2020-01-02 03:04:05");

                // Ctrl+V
                box.Type("\u0016");

                Assert.Equal("2026-12-13 20:15:30", box.Text);
                Assert.Equal(5, box.SelectionStart);
            });
        }

        [Fact]
        public void DateTextTypedThenLeftByKeyboardTakesTheTypedValue()
        {
            OnDateText(box =>
            {
                Form form = box.FindForm();
                // A second focusable control gives SelectNextControl somewhere to move.
                form.Controls.Add(new TextBox());
                box.Value = new DateTime(2026, 12, 13, 20, 15, 30);
                box.Focus();
                // Focus messages are pumped before typing, and the caret is then set again so the
                // typing starts at the first year digit.
                Application.DoEvents();
                box.SelectionStart = 0;

                // The four digits overwrite the year only, leaving month, day and time alone.
                box.Type("2020");
                // as Tab (or Enter with GoToNextControlByEnter) moves on: Validating comes before LostFocus
                form.SelectNextControl(box, true, true, true, true);
                Application.DoEvents();

                // The value taken when focus leaves comes from the typed text, not from the value
                // set before typing.
                Assert.Equal(new DateTime(2020, 12, 13, 20, 15, 30), box.Value);
            });
        }

        // Digits typed into the empty mask: an hour from 20 on, and a day before the year is typed.
        [Theory]
        [InlineData(0, "2026121320", "2026-12-13 20:__:__")]
        [InlineData(8, "1", "____-__-1_ __:__:__")]
        public void EmptyDateTextTakesTypedDigits(int caret, string digits, string expected)
        {
            OnDateText(box =>
            {
                // SetEmptyValue shows the bare mask, with an underscore for each digit.
                box.SetEmptyValue();
                box.SelectionStart = caret;

                box.Type(digits);

                // Trace of the first case: ten digits fill year, month, day and hour, the caret
                // skipping each separator, and the hour 20 is accepted. In the second case a
                // single 1 lands on the first day digit while the year is still empty.
                Assert.Equal(expected, box.Text);
            });
        }

        [Fact]
        public void RequiredFieldCheckFindsTheFirstEmptyFieldInTabOrder()
        {
            UiThread.Run(() =>
            {
                using (UBaseForm form = new UBaseForm { ShowInTaskbar = false })
                {
                    UPanel panel = new UPanel { Dock = DockStyle.Fill };
                    UTextBox filled = new UTextBox { TabIndex = 0, MustInput = true, Text = "x" };
                    UComboBox combo = new UComboBox { TabIndex = 1, MustInput = true };
                    combo.Items.AddRange(new object[] { "one", "two" });
                    UTextBox empty = new UTextBox { TabIndex = 2, MustInput = true };
                    // This combo is required but read-only.
                    UComboBox readOnly = new UComboBox { TabIndex = 3, MustInput = true, ReadOnly = true };
                    // Added out of tab order: the check must follow TabIndex, not the order of Controls.
                    panel.Controls.AddRange(new Control[] { readOnly, empty, combo, filled });
                    form.Controls.Add(panel);
                    form.Show();
                    Application.DoEvents();

                    // The filled text box comes first in tab order, so the first empty field is
                    // the combo with no selection.
                    Assert.Same(combo, panel.GetEmptyMustInputControl());
                    combo.SelectedIndex = 0;
                    // Once the combo has a selection, the empty text box with the next TabIndex is
                    // reported.
                    Assert.Same(empty, panel.GetEmptyMustInputControl());
                    empty.Text = "y";
                    // A read-only field is never reported, though it is required and empty.
                    Assert.Null(panel.GetEmptyMustInputControl());
                    form.Close();
                }
            });
        }

        [Fact]
        public void RuleCodedTreeNestsEachCodeUnderItsPrefix()
        {
            UiThread.Run(() =>
            {
                System.Data.DataTable table = new System.Data.DataTable();
                table.Columns.Add("Code");
                table.Columns.Add("Name");
                // Each code is its parent's code plus two more digits, and the rows come in an
                // order where a shallower code follows a deeper one.
                foreach (string code in new[] { "01", "0101", "010101", "0102", "02" }) table.Rows.Add(code, "n" + code);
                using (UTreeView tree = new UTreeView())
                {
                    // AutoMatchingCode turns on nesting by code prefix. Each node's Name is the
                    // code taken from ValueMember.
                    tree.BindTreeView(new BRIRITOR.UStyle.ControlEx.UTreeViewSource { BindSource = table, DisplayMember = "Name", ValueMember = "Code", AutoMatchingCode = true });

                    Assert.Equal(new[] { "01", "02" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Name));
                    // After the deeper 010101, its uncle 0102 still goes under 01.
                    Assert.Equal(new[] { "0101", "0102" }, tree.Nodes["01"].Nodes.Cast<TreeNode>().Select(n => n.Name));
                    Assert.Equal("010101", tree.Nodes["01"].Nodes["0101"].Nodes[0].Name);
                }
            });
        }

        /// <summary>
        /// Raises KeyPress from code. KeyDown is not raised, so only the control's KeyPress
        /// handling runs.
        /// </summary>
        private sealed class TypingDateText : UDateTimeText
        {
            public void Type(string keys)
            {
                foreach (char c in keys) OnKeyPress(new KeyPressEventArgs(c));
            }
        }

        /// <summary>
        /// Presses a key on a UTextBox the way the keyboard does.
        /// </summary>
        private sealed class ProbeTextBox : UTextBox
        {
            /// <summary>
            /// Clearing the text first keeps earlier text and length limits from affecting the
            /// answer, which is whether the control marked the key as handled.
            /// </summary>
            public bool Refuses(char key)
            {
                Text = string.Empty;
                KeyPressEventArgs e = new KeyPressEventArgs(key);
                OnKeyPress(e);
                return e.Handled;
            }
        }
    }
}
