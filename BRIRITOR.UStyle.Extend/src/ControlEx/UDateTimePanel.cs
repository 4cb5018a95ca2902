/*
 * Hosts a drop-down editor for a UDateTimePicker, made of a month calendar plus optional hour and
 * minute scroll lists. InitPanel reads the owner's DateFormat to hide or fill the time lists and
 * size the panel. Value's setter pushes a date into the calendar and, in TakeMinute mode, selects
 * the matching hour and minute rows. Choosing a day commits right away except in TakeMinute mode,
 * where only the Enter button commits; either way AfterValueChanged is raised with the panel
 * itself as the argument.
 */
namespace BRIRITOR.UStyle.ControlEx
{
    using BRIRITOR.UStyle.Model;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class UDateTimePanel : UUserControl
    {
        /// <summary>
        /// The picker whose DateFormat drives the layout and whose DropMenu the Cancel button
        /// closes.
        /// </summary>
        private UDateTimePicker m_Owner;
        private DateTime m_Value;
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event ObjectParamVoidDelegate AfterValueChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UDateTimePanel(UDateTimePicker owner)
        {
            this.components = null;
            this.InitializeComponent();
            this.m_Owner = owner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closes the drop-down without changing m_Value or raising AfterValueChanged.
            this.m_Owner.DropMenu.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            // The scroll lists hold zero-based numeric strings, so the current row converts
            // straight to a number.
            int hour = Convert.ToInt32(this.t_lsb_Hour.Current);
            int minute = Convert.ToInt32(this.t_lsb_Minute.Current);
            // Date parts come from the calendar and seconds are zero, so day D with rows 09 and 30
            // gives D at 09:30:00.
            this.m_Value = new DateTime(this.t_mc_Main.SelectionEnd.Year, this.t_mc_Main.SelectionEnd.Month, this.t_mc_Main.SelectionEnd.Day, hour, minute, 0);
            if (this.AfterValueChanged != null)
            {
                this.AfterValueChanged(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitPanel()
        {
            // Date-only mode hides both time lists and shrinks the panel to the calendar.
            if (this.m_Owner.DateFormat == DateFormats.Date)
            {
                this.t_lsb_Hour.Visible = false;
                this.t_lsb_Minute.Visible = false;
                if (Environment.OSVersion.Version.Major > 5)
                {
                    base.Size = new Size(0xd9, 0xb1);
                }
                else
                {
                    base.Size = new Size(0x133, 0xa5);
                }
            }
            else
            {
                // The layout for an OS major version of 5 or lower moves the time lists and
                // buttons and shows 7 rows instead of 9.
                int visibleRows = 9;
                if (Environment.OSVersion.Version.Major > 5)
                {
                    base.Size = new Size(0x150, 0xd0);
                }
                else
                {
                    this.t_lsb_Hour.Left += 0x33;
                    this.t_lsb_Minute.Left += 0x33;
                    this.t_lsb_Hour.Height = 0x90;
                    this.t_lsb_Minute.Height = 0x90;
                    this.t_btn_Enter.Location = new Point(0xf5, 150);
                    this.t_btn_Cancel.Location = new Point(0x13c, 150);
                    visibleRows = 7;
                    base.Size = new Size(0x1ab, 0xc4);
                }
                List<string> valueList = new List<string>();
                // Builds 24 hour strings, 0 through 23; minutes below build 60, 0 through 59.
                for (int i = 0; i <= 0x17; i++)
                {
                    valueList.Add(i.ToString(EnumUtil.DTFormatString));
                }
                this.t_lsb_Hour.Init(valueList, visibleRows, 0);
                valueList = new List<string>();
                for (int j = 0; j <= 0x3b; j++)
                {
                    valueList.Add(j.ToString(EnumUtil.DTFormatString));
                }
                this.t_lsb_Minute.Init(valueList, visibleRows, 0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_mc_Main_DateSelected(object sender, DateRangeEventArgs e)
        {
            // In TakeMinute mode a day click alone does not commit, because the time still has to
            // be picked and confirmed with Enter.
            if (this.m_Owner.DateFormat != DateFormats.TakeMinute)
            {
                this.m_Value = this.t_mc_Main.SelectionEnd;
                if (this.AfterValueChanged != null)
                {
                    this.AfterValueChanged(this);
                }
            }
        }

        public DateTime Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An equal value skips re-syncing the controls, and the setter never raises
                // AfterValueChanged.
                if (!(this.m_Value == value))
                {
                    this.m_Value = value;
                    this.t_mc_Main.SelectionStart = value;
                    this.t_mc_Main.SelectionEnd = value;
                    if (this.m_Owner.DateFormat == DateFormats.TakeMinute)
                    {
                        // Rows are looked up by text, so the hour and minute are formatted with
                        // the same format string that InitPanel used to build the lists.
                        this.t_lsb_Hour.SetSelectRow(value.Hour.ToString(EnumUtil.DTFormatString));
                        this.t_lsb_Minute.SetSelectRow(value.Minute.ToString(EnumUtil.DTFormatString));
                    }
                }
            }
        }
    }
}
