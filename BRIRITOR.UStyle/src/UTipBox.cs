/*
 * Shows short tip messages in one shared, lazily created UStateMessageBox that nests a centred
 * MessageContent control. Every public overload funnels into Show, which records the parent, hooks
 * its closing to hide the tip, resets size, title, close button, auto-close span and message,
 * positions the box against the parent, then shows it or only repaints it if already visible.
 * Whenever the box's visibility changes, the recorded parent is reactivated.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.BaseForm;
using BRIRITOR.UStyle.BaseControl;
using System.Drawing;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 提供消息提示的功能
    /// </summary>
    public sealed class UTipBox
    {
        /// <summary>
        /// Static, so every call in the application domain reuses the same box and content control.
        /// </summary>
        static UStateMessageBox s_BaseTipBox;
        static MessageContent s_TipControl;
        /// <summary>
        /// Each Show resets the box to this 325 x 135 size before positioning it.
        /// </summary>
        static Size s_StandardSize=new Size(325, 135);
        /// <summary>
        /// Parent from the latest Show call; it is the form reactivated when the tip box shows or
        /// hides.
        /// </summary>
        static Form m_ParentForm;
        static UTipPostition m_UTipPostition;

        static UTipPostition UTipPostitionInstance
        {
            get
            {
                if (m_UTipPostition == null)
                {
                    m_UTipPostition = new UTipPostition();
                }
                return m_UTipPostition;
            }
        }

        static MessageContent TipControl
        {
            get
            {
                if (s_TipControl != null)
                    return s_TipControl;
                s_TipControl = new MessageContent();
                s_TipControl.TextAlignment = StringAlignment.Center;
                return s_TipControl;
            }
        }

        /// <summary>
        /// Built on first use; the VisibleChanged handler and nested content control are attached
        /// only here, once per box.
        /// </summary>
        static UStateMessageBox BaseTipBox
        {
            get
            {
                if (s_BaseTipBox != null)
                    return s_BaseTipBox;

                s_BaseTipBox = new UStateMessageBox();
                s_BaseTipBox.VisibleChanged += BaseTipBoxVisibleChanged;
                s_BaseTipBox.AddNestingControl(TipControl);
                return s_BaseTipBox;
            }
        }

        /// <summary>
        /// Fires on both show and hide; it returns activation and focus to the recorded parent only
        /// if that form still exists and is visible.
        /// </summary>
        static void BaseTipBoxVisibleChanged(object sender, EventArgs e)
        {
            if (m_ParentForm != null && !m_ParentForm.IsDisposed)
            {
                if (m_ParentForm.Visible)
                {
                    m_ParentForm.Activate();
                    m_ParentForm.Focus();
                }
            }
        }

        /// <summary>
        /// Hide rather than Close keeps the shared box alive for later calls.
        /// </summary>
        static void parentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            BaseTipBox.Hide();
        }

        /// <summary>
        /// 默认采用操作窗体本身屏幕位置,右下角的显示的自动关闭提示框,如果是连续调用多个实例,则采用多窗体模式
        /// </summary>
        /// <param name="hitMessage"></param>
        public static void ShowAuto(string hitMessage,bool singleMode=true)
        {
            // Auto overloads pass 2 as the auto-close span and the manual ones pass 0, which is
            // the only difference in how they call Show.
            Show(hitMessage, Form.ActiveForm, FormLocations.RightBottom,2,singleMode);
        }
        /// <summary>
        /// 默认采用操作窗体本身屏幕位置,右下角的显示的自动关闭提示框,如果是连续调用多个实例,则采用多窗体模式
        /// </summary>
        /// <param name="hitMessage"></param>
        public static void ShowAuto(string hitMessage, Form parentForm, FormLocations myLocation, bool singleMode = true)
        {
            Show(hitMessage, parentForm, myLocation, 2, singleMode);
        }
        /// <summary>
        /// 默认采用操作窗体本身屏幕位置,右下角的显示的手动关闭提示框
        /// </summary>
        /// <param name="hitMessage"></param>
        public static void ShowManual(string hitMessage)
        {
            Show(hitMessage, Form.ActiveForm, FormLocations.RightBottom,0,false);
        }
        /// <summary>
        /// 默认采用操作窗体本身屏幕位置,右下角的显示的手动关闭提示框
        /// </summary>
        /// <param name="hitMessage"></param>
        public static void ShowManual(string hitMessage, Form parentForm, FormLocations myLocation, bool singleMode = false)
        {
            Show(hitMessage, parentForm, myLocation, 0, singleMode);
        }
        /// <summary>
        /// 英雄榜提示窗体 singleMode是否采用模式窗体
        /// </summary>
        public static void Show(string myMessage, Form parentForm, FormLocations myLocation,int autoCloseTimeSpan,
            bool singleMode = false,string myTitle="",bool showIcon=false, MessageBoxTypes myImgaeType = MessageBoxTypes.None)
        {
            m_ParentForm = parentForm;
            // A null parent gets no closing hook and is never reactivated.
            if (parentForm!=null)
                parentForm.FormClosing += parentForm_FormClosing;
            BaseTipBox.Text = myTitle;
            BaseTipBox.Size = s_StandardSize;
            BaseTipBox.IsShowCloseButton = true;
            BaseTipBox.AutoCloseTimeSpan = autoCloseTimeSpan;
            TipControl.ShowIcon = showIcon;
            TipControl.SetMessageContent(myMessage, myImgaeType,singleMode,!showIcon);
            // Positioned before showing, so the box appears at the requested spot relative to the
            // parent.
            UTipPostitionInstance.SetFormShowPostition(BaseTipBox, parentForm, myLocation);
            // A box already on screen is only invalidated so the new message repaints in place; a
            // newly shown box is owned by the currently active form, not necessarily parentForm.
            if (!BaseTipBox.Visible)
                BaseTipBox.Show(Form.ActiveForm);
            else
                BaseTipBox.Invalidate();
        }

        /// <summary>
        /// 关闭当前提示窗口
        /// </summary>
        public static void Close()
        {
            // Hides the shared box; it stays allocated and the next Show reuses it.
            BaseTipBox.Hide();
        }
    }
}
