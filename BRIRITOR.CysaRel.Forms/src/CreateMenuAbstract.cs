/*
 * Builds Windows Forms tool strip items: a plain button, a split button holding one menu entry, or
 * a drop-down button that can hold one menu entry. Each builder reads the image, name, title,
 * tooltip and shortcut properties at the moment it runs, so these must be set beforehand, and
 * later changes do not reach items already built. Every click path on every item is wired to
 * ExecuteButtonFunction, which forwards the clicked item to the OnClickBillsButton subscribers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Forms
{
    public abstract class CreateMenuAbstract
    {
        /// <summary>
        /// Raised from ExecuteButtonFunction for every wired click; with no subscribers, clicks do
        /// nothing.
        /// </summary>
        internal event ClickMenuItemEvent OnClickBillsButton;

        internal Image ButtonImage { get; set; }

        internal string ButtonName { get; set; }

        internal string ButtonTitle { get; set; }

        internal Keys SubButtonKeys { get; set; }

        internal string ToolTipText { get; set; }

        /// <summary>
        /// Derived classes decide which of the builders below produces their item.
        /// </summary>
        internal abstract ToolStripItem CreateButton();


        internal ToolStripButton CreateNormalButton()
        {
            ToolStripButton ctrl = new ToolStripButton();
            ctrl.Image = ButtonImage;
            ctrl.ImageTransparentColor = Color.Magenta;
            // The main control gets the "TsbBt" prefix and any menu entry gets "TsbtSub", so both
            // names come from one ButtonName without clashing.
            ctrl.Name = "TsbBt" + ButtonName;
            ctrl.Size = new System.Drawing.Size(52, 22);
            ctrl.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            ctrl.Text = ButtonTitle;
            ctrl.ToolTipText = ToolTipText;
            ctrl.Click += new System.EventHandler(ExecuteButtonFunction);
            return ctrl;
        }

        /// <summary>
        /// Exceptions from subscribers are caught here and shown through UMessageBox, so they do
        /// not escape the click event.
        /// </summary>
        internal virtual void ExecuteButtonFunction(object sender, EventArgs e)
        {
            if (OnClickBillsButton == null) return;
            try
            {
                this.OnClickBillsButton(sender as ToolStripItem);
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        internal ToolStripSplitButton CreateDropDownSplitButton()
        {
            ToolStripMenuItem subButton = new ToolStripMenuItem();
            subButton.Image = ButtonImage;
            subButton.Name = "TsbtSub" + ButtonName;
            // Only the menu entry carries the shortcut; the top-level split button has none.
            subButton.ShortcutKeys = SubButtonKeys;
            subButton.Size = new System.Drawing.Size(165, 22);
            subButton.Text = ButtonTitle;
            subButton.Click += new System.EventHandler(ExecuteButtonFunction);

            ToolStripSplitButton ctrl = new ToolStripSplitButton();
            ctrl.DropDownItems.AddRange(new ToolStripItem[] { subButton });
            ctrl.Image = ButtonImage;
            ctrl.ImageTransparentColor = Color.Magenta;
            ctrl.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            ctrl.Name = "TsbBt" + ButtonName;
            ctrl.Size = new System.Drawing.Size(82, 21);
            ctrl.Text = ButtonTitle;
            ctrl.ToolTipText = ToolTipText;
            // ButtonClick fires for the main face only, not the arrow, so the face and the menu
            // entry run the same handler.
            ctrl.ButtonClick += new System.EventHandler(ExecuteButtonFunction);
            return ctrl;
        }

        internal ToolStripDropDownButton CreateDropDownButton(bool createSub)
        {
            ToolStripDropDownButton ctrl = new ToolStripDropDownButton();
            ctrl.Image = ButtonImage;
            ctrl.ImageTransparentColor = Color.Magenta;
            ctrl.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            ctrl.Name = "TsbBt" + ButtonName;
            ctrl.Size = new System.Drawing.Size(82, 21);
            ctrl.Text = ButtonTitle;
            ctrl.ToolTipText = ToolTipText;

            // When false, the button is returned with an empty drop-down list and no click
            // handler.
            if (createSub)
            {
                ToolStripMenuItem subButton = new ToolStripMenuItem();
                subButton.Image = ButtonImage;
                subButton.Name = "TsbtSub" + ButtonName;
                subButton.ShortcutKeys = SubButtonKeys;
                subButton.Size = new System.Drawing.Size(165, 22);
                subButton.Text = ButtonTitle;
                subButton.Click += new System.EventHandler(ExecuteButtonFunction);
                ctrl.DropDownItems.AddRange(new ToolStripItem[] { subButton });
            }
            return ctrl;
        }
    }
}
