/*
 * Makes Enter act like Tab for registered controls: pressing Return in one sends a Tab keystroke
 * so focus moves on in tab order. One shared instance keeps a dictionary mapping each registered
 * control to an on/off flag. Start and Stop attach the KeyDown handler the first time they see a
 * control and afterwards only flip its flag. Delete detaches the handler and drops the entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    internal sealed class BControlAutoFocus
    {
        #region --数据--
        private static BControlAutoFocus s_Instance;
        /// <summary>
        /// The flag says whether Return currently moves focus. An entry set to false keeps its
        /// handler attached, but the handler then does nothing.
        /// </summary>
        private Dictionary<Control, Boolean> m_FocusCollect;
        #endregion

        #region --构造函数--
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private BControlAutoFocus()
        { }
        #endregion

        #region --属性--
        public static BControlAutoFocus Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (s_Instance == null) s_Instance = new BControlAutoFocus();
                return s_Instance;
            }
        }

        /// <summary>
        /// Created on first read. An entry added here directly gets no KeyDown handler, since only
        /// Start and Stop attach one.
        /// </summary>
        public Dictionary<Control, Boolean> FocusCollect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (m_FocusCollect == null) m_FocusCollect = new Dictionary<Control, bool>();
                return m_FocusCollect;
            }
        }
        #endregion

        #region --方法--
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void myControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Return passes through untouched.
            if (e.KeyCode != Keys.Return) return;

            Control myControl = sender as Control;
            if (!FocusCollect.ContainsKey(myControl)) return;
            Boolean enabled = FocusCollect[myControl];
            if (!enabled) return;

            // SendKeys queues a Tab keystroke to the active application.
            System.Windows.Forms.SendKeys.Send("{TAB}");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartControlFocusByEnter(Control myControl)
        {
            if (myControl == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.OtherError, "Control instance is null .");

            // A known control only has its flag updated, so repeated Start calls never attach a
            // second handler.
            if (FocusCollect.ContainsKey(myControl))
            {
                FocusCollect[myControl] = true;
            }
            else
            {
                myControl.KeyDown += new KeyEventHandler(myControl_KeyDown);
                FocusCollect.Add(myControl, true);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StopControlFocusByEnter(Control myControl)
        {
            if (myControl == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.OtherError, "Control instance is null .");

            if (FocusCollect.ContainsKey(myControl))
            {
                FocusCollect[myControl] = false;
            }
            else
            {
                // Stop on an unknown control still registers it, with the handler attached and the
                // flag off, so a later Start only flips the flag.
                myControl.KeyDown += new KeyEventHandler(myControl_KeyDown);
                FocusCollect.Add(myControl, false);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteControlFocusByEnter(Control myControl)
        {
            if (myControl == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.OtherError, "Control instance is null .");

            // An unknown control has nothing to undo.
            if (!FocusCollect.ContainsKey(myControl)) return;

            // A new delegate for the same method and target compares equal, so this removes the
            // handler attached earlier.
            myControl.KeyDown -= new KeyEventHandler(myControl_KeyDown);
            FocusCollect.Remove(myControl);
        }
        #endregion
    }
}
