/*
 * Positions a form at a corner or the center of either a parent form or the screen working area.
 * With a parent, the point is computed in the parent's client coordinates and converted to screen
 * coordinates. The parent's LocationChanged event is also hooked, so the shown form follows the
 * parent by the same offset on each move. Without a parent, coordinates are measured from the
 * screen origin. Margins fall back to twice the system frame border size while they are zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle.ControlEx
{
    internal sealed class UTipPostition
    {
        private Point m_ParentLocation;
        private Form m_ParentForm;
        private Form m_CurrentForm;
        private int m_MarginHorizontal;
        private int m_MarginVertical;

        public int MarginVertical
        {
            get
            {
                // Zero means unset, so the getter computes the default on first read; assigning 0
                // later restores the default on the next read.
                if (m_MarginVertical == 0)
                { 
                        m_MarginVertical = SystemInformation.FrameBorderSize.Width * 2;
                }
                return m_MarginVertical;
            }
            set
            {
                m_MarginVertical = value;
            }
        }
        public int MarginHorizontal
        {
            get
            {
                if (m_MarginHorizontal == 0)
                { 
                        m_MarginHorizontal = SystemInformation.FrameBorderSize.Height * 2;
                    
                }
                return m_MarginHorizontal;
            }
            set
            {
                m_MarginHorizontal = value;
            }
        }

        private void parentForm_LocationChanged(object sender, EventArgs e)
        {
            if (m_ParentForm == null) return;
            // Shifts the form by however far the parent moved since its last recorded position;
            // for example, a parent moving from (100,100) to (130,90) moves this form by
            // (+30,-10). The stored position is then updated so the next move is measured from
            // here.
            int controlX = m_CurrentForm.Location.X - (m_ParentLocation.X - m_ParentForm.Location.X);
            int contolY = m_CurrentForm.Location.Y - (m_ParentLocation.Y - m_ParentForm.Location.Y);
            Point p = new Point(controlX, contolY);
            m_CurrentForm.Location = p;
            m_ParentLocation = m_ParentForm.Location;
        }
        internal void SetFormShowPostition(Form showForm, Form parentForm, FormLocations myLocation)
        {
            // A Manual start position is needed so that showing the form keeps the Location
            // assigned below.
            showForm.StartPosition = FormStartPosition.Manual;
            this.m_CurrentForm = showForm;
            if (parentForm != null)
            {
                SetShowPostition(showForm, parentForm, myLocation );
                parentForm.Activate();
                // Removing the handler first keeps it from being attached twice when the same
                // parent is passed again.
                parentForm.LocationChanged -= parentForm_LocationChanged;
                parentForm.LocationChanged += parentForm_LocationChanged;
                // This is the baseline for the delta computed in parentForm_LocationChanged.
                this.m_ParentLocation = parentForm.Location;
                this.m_ParentForm = parentForm;
            }
            else
            {
                SetShowPostition(showForm , myLocation);
            }
        }
        private void SetShowPostition(Form showForm, Form parentForm, FormLocations myLocation) 
        {
            if (parentForm == null) throw new UStyleException(BRIRITOR.Common.ExceptionType.Information, "父窗体为空，无法设置父窗体相对的显示位置"); 
            int x = 0;
            int y = 0;
            // For a bordered parent, Size includes the caption bar, but PointToScreen measures
            // from the client area, so the caption height is subtracted from the vertical extents.
            // For example, with parent height 400, form height 100, caption 23 and margin 8,
            // LeftBottom gives y = 269.
            int captionHeight = parentForm.FormBorderStyle == FormBorderStyle.None ? 0 : SystemInformation.CaptionHeight;
            switch (myLocation)
            {
                case FormLocations.LeftTop:
                    x = 0;
                    y = 0;
                    break;
                case FormLocations.LeftBottom:
                    x = 0;
                    y = parentForm.Size.Height - showForm.Height - captionHeight - MarginVertical;
                    break;
                case FormLocations.RightTop:
                    x = parentForm.Size.Width - showForm.Width - MarginHorizontal;
                    y = 0;
                    break;
                case FormLocations.RightBottom:
                    x = parentForm.Size.Width - showForm.Width - MarginHorizontal;
                    y = parentForm.Size.Height - showForm.Height - captionHeight - MarginVertical;
                    break;
                case FormLocations.MiddleCenter:
                    x = (parentForm.Size.Width - showForm.Width - MarginHorizontal) / 2;
                    y = (parentForm.Size.Height - showForm.Height - captionHeight - MarginVertical) / 2;
                    break;
            }
            Point p = new Point(x, y);
            // Any enum value not matched above leaves (0,0), the top-left of the parent's client
            // area.
            showForm.Location = parentForm.PointToScreen(p);
        }
        private void SetShowPostition(Form showForm, FormLocations myLocation)
        {
            int x = 0;
            int y = 0;
            
            switch (myLocation)
            {
                case FormLocations.LeftTop:
                    x = 0;
                    y = 0;
                    break;
                case FormLocations.LeftBottom:
                    x = 0;
                    y = SystemInformation.WorkingArea.Height - showForm.Height;
                    break;
                case FormLocations.RightTop:
                    x = SystemInformation.WorkingArea.Width - showForm.Width;
                    y = 0;
                    break;
                case FormLocations.RightBottom:
                    x = SystemInformation.WorkingArea.Width - showForm.Width;
                    y = SystemInformation.WorkingArea.Height - showForm.Height;
                    break;
                case FormLocations.MiddleCenter:
                    // Centering halves the remaining space; for example, a working area width of
                    // 1920 and a form width of 320 give x = 800.
                    x = (SystemInformation.WorkingArea.Width - showForm.Width) / 2;
                    y = (SystemInformation.WorkingArea.Height - showForm.Height) / 2;
                    break;
            } 
            showForm.Location = new Point(x,y);
        }

    }
}
