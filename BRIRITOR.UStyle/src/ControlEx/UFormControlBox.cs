/*
 * Tracks the close, maximize and minimize buttons drawn at the top right of a UBaseForm: their hit
 * rectangles, their visual states and the tooltip shown over them. The owner feeds mouse events
 * into ProcessMouseOperate, which routes move, down, up and leave to handlers. These handlers
 * switch each button between Normal, Hover, Pressed and PressedLeave. Each real state change
 * invalidates that button's rectangle, so the form repaints only that area. The rectangles are
 * computed lazily from the current skin images, laid out right to left starting from the close
 * button, and cached until RefreshControlBox clears them. A release over a button that is still
 * pressed closes the owner, minimizes it or toggles maximize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 窗体右上角控制按钮块
    /// </summary>
    internal class UFormControlBox : IDisposable
    {
        #region 私有字段

        /// <summary>
        /// 控制箱所属的窗体
        /// </summary>
        private UBaseForm m_Owner;

        /// <summary>
        /// 用于处理窗体是否被鼠标按下
        /// </summary>
        private bool m_IsMouseDown = false;

        /// <summary>
        /// 关闭按钮的状态
        /// </summary>
        private ControlBoxStates m_CloseBoxState;

        /// <summary>
        /// 最小化按钮的状态
        /// </summary>
        private ControlBoxStates m_MinimizeBoxState;

        /// <summary>
        /// 最大化按钮的状态
        /// </summary>
        private ControlBoxStates m_MaximizeBoxState;

        /// <summary>
        /// 关闭按钮的位置
        /// </summary>
        private Rectangle m_CloseBoxRect;

        /// <summary>
        /// 最大化按钮的位置
        /// </summary>
        private Rectangle m_MaximizeBoxRect;

        /// <summary>
        /// 最小化按钮的位置
        /// </summary>
        private Rectangle m_MinimizeBoxRect;

        #endregion

        #region 构造函数

        /// <summary>
        /// 窗体右边按钮块的构造函数
        /// </summary>
        /// <param name="owner">所属的窗体</param>
        public UFormControlBox(UBaseForm owner)
        {
            // The owner is kept until Dispose. Most members dereference it without a null check,
            // so they need it to be set.
            m_Owner = owner;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 关闭按钮是否可见
        /// </summary>
        internal bool CloseBoxVisible
        {
            get
            {
                // The close button depends only on the form's ControlBox flag. The maximize and
                // minimize buttons also need their own form flags.
                return m_Owner.ControlBox;
            }
        }

        /// <summary>
        /// 最大化按钮是否可见
        /// </summary>
        internal bool MaximizeBoxVisible
        {
            get
            {
                return m_Owner.ControlBox && m_Owner.MaximizeBox;
            }
        }

        /// <summary>
        /// 最小化按钮是否可见
        /// </summary>
        internal bool MinimizeBoxVisible
        {
            get
            {
                return m_Owner.ControlBox && m_Owner.MinimizeBox;
            }
        }

        /// <summary>
        /// 控制按钮块之间的间距
        /// </summary>
        internal int ControlBoxSpace
        {
            get
            {
                // A zero gap means the buttons sit edge to edge, each placed immediately left of
                // the one to its right.
                return 0;
            }
        }

        /// <summary>
        /// 关闭按钮的状态
        /// </summary>
        public ControlBoxStates CloseBoxState
        {
            get
            {
                return m_CloseBoxState;
            }
            protected set
            {
                // Assigning the current state does nothing, so repeated mouse-move events over the
                // same button do not trigger repeated repaints.
                if (m_CloseBoxState != value)
                {
                    m_CloseBoxState = value;
                    // Only this button's own rectangle is invalidated, not the whole form.
                    if (m_Owner != null) m_Owner.Invalidate(CloseBoxRect);//刷新关闭按钮区域
                }
            }
        }

        /// <summary>
        /// 最小化按钮的状态
        /// </summary>
        public ControlBoxStates MinimizeBoxState
        {
            get
            {
                return m_MinimizeBoxState;
            }
            protected set
            {
                if (m_MinimizeBoxState != value)
                {
                    m_MinimizeBoxState = value;
                    if (m_Owner != null) m_Owner.Invalidate(MinimizeBoxRect);//刷新最小化按钮区域
                }
            }
        }

        /// <summary>
        /// 最大化按钮的状态
        /// </summary>
        public ControlBoxStates MaximizeBoxState
        {
            get
            {
                return m_MaximizeBoxState;
            }
            protected set
            {
                if (m_MaximizeBoxState != value)
                {
                    m_MaximizeBoxState = value;
                    if (m_Owner != null) m_Owner.Invalidate(MaximizeBoxRect);//刷新最大化按钮区域
                }
            }
        }

        /// <summary>
        /// 关闭按钮的位置
        /// </summary>
        internal Rectangle CloseBoxRect
        {
            get
            {
                // A hidden button reports Rectangle.Empty. No point lies inside an empty
                // rectangle, so every hit test on a hidden button fails.
                if (!CloseBoxVisible)
                {
                    return Rectangle.Empty;
                }

                // Rectangle.Empty doubles as the "not yet computed" marker. The layout is worked
                // out once from the skin and reused until RefreshControlBox or the setter resets
                // it.
                if (m_CloseBoxRect == Rectangle.Empty)
                {
                    Point offset = m_Owner.ControlBoxOffset;
                    ImageObject closeImage = SkinStyleManage.CurrentSkin.CurrentFormClose;
                    // The close button is right-aligned. For example, with a form width of 800, an
                    // offset of (4, 2) and a 30×20 image, it lands at X = 800 − 4 − 30 = 766, Y =
                    // 2.
                    m_CloseBoxRect = new Rectangle(m_Owner.Width - offset.X - closeImage.Width,
                        offset.Y, closeImage.Width, closeImage.Height);
                }
                return m_CloseBoxRect;
            }
            set
            {
                m_CloseBoxRect = value;
            }
        }

        /// <summary>
        /// 最大化按钮的位置
        /// </summary>
        internal Rectangle MaximizeBoxRect
        {
            get
            {
                if (MaximizeBoxVisible)
                {
                    if (m_MaximizeBoxRect == Rectangle.Empty)
                    {
                        Point offset = m_Owner.ControlBoxOffset;
                        ImageObject maximizeImage = SkinStyleManage.CurrentSkin.CurrentFormMaximize;
                        // The maximize button is placed directly left of the close button.
                        // Continuing the example, a 30-pixel image gives X = 766 − 0 − 30 = 736.
                        // Reading CloseBoxRect here may also compute and cache that rectangle.
                        m_MaximizeBoxRect = new Rectangle(CloseBoxRect.X - ControlBoxSpace - maximizeImage.Width, offset.Y, maximizeImage.Width, maximizeImage.Height);
                    }
                    return m_MaximizeBoxRect;
                }

                return Rectangle.Empty;
            }
            set
            {
                m_MaximizeBoxRect = value;
            }
        }

        /// <summary>
        /// 最小化按钮的位置
        /// </summary>
        internal Rectangle MinimizeBoxRect
        {
            get
            {
                if (!MinimizeBoxVisible)
                {
                    return Rectangle.Empty;
                }

                if (m_MinimizeBoxRect == Rectangle.Empty)
                {
                    Point offset = m_Owner.ControlBoxOffset;
                    ImageObject miniizeImage = SkinStyleManage.CurrentSkin.CurrentFormMinimize;
                    // The minimize button sits left of maximize when maximize is shown, otherwise
                    // directly left of close. Continuing the example, X = 736 − 30 = 706, or 766 −
                    // 30 = 736 without maximize.
                    int offsetX = (MaximizeBoxVisible) ? MaximizeBoxRect.X - ControlBoxSpace - miniizeImage.Width :
                         CloseBoxRect.X - ControlBoxSpace - miniizeImage.Width;
                    m_MinimizeBoxRect = new Rectangle(offsetX, offset.Y, miniizeImage.Width, miniizeImage.Height);
                }
                return m_MinimizeBoxRect;
            }
            set
            {
                m_MinimizeBoxRect = value;
            }
        }


        #endregion

        #region 方法

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            // Only the owner reference is dropped. Afterwards the state setters and tooltip
            // helpers skip their owner work, but the other members still need an owner.
            m_Owner = null;
        }

        /// <summary>
        /// 处理鼠标动作，根据不同动作设置控制按钮块的状态
        /// </summary>
        /// <param name="mousePoint">鼠标的坐标</param>
        /// <param name="operate">鼠标的动作</param>
        public void ProcessMouseOperate(Point mousePoint, MouseOperates operate)
        {
            //窗体右侧按钮是否可见
            if (!m_Owner.ControlBox)
                return;

            // Under the system theme, this class tracks no button states and shows no tooltips.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
                return;

            switch (operate)
            {
                case MouseOperates.Move:
                    ProcessMouseMove(mousePoint);
                    break;
                case MouseOperates.Down:
                    ProcessMouseDown(mousePoint);
                    break;
                case MouseOperates.Up:
                    ProcessMouseUP(mousePoint);
                    break;
                case MouseOperates.Leave:
                    ProcessMouseLeave();
                    break;
                // Hover events change nothing here; the hover state is derived from Move events
                // instead.
                case MouseOperates.Hover:
                    break;
            }
        }

        /// <summary>
        /// 强制刷新右边按钮块
        /// </summary>
        public void RefreshControlBox()
        {
            // Clearing the caches makes the next read of each rectangle recompute it from the
            // current owner width, offset and skin images.
            m_CloseBoxRect = Rectangle.Empty;
            m_MaximizeBoxRect = Rectangle.Empty;
            m_MinimizeBoxRect = Rectangle.Empty;
        }

        /// <summary>
        /// 根据鼠标位置设置按钮块的状态
        /// </summary>
        /// <param name="mousePoint">鼠标的位置</param>
        private void ProcessMouseMove(Point mousePoint)//处理鼠标移动
        {
            // toolTip stays empty unless the pointer has just entered a button. hide stays true
            // unless the pointer is over some visible button.
            string toolTip = String.Empty;
            bool hide = true;

            //Ustyle窗体非激活状态下，不处理右边按钮块的逻辑
            if (m_Owner != Form.ActiveForm)
            {
                // An inactive form gets no hover states or tooltips from here, although Down, Up
                // and Leave are still processed.
                return;
            }

            //关闭按钮
            if (CloseBoxVisible)
            {
                // The checks run in the order close, minimize, maximize. The side-by-side layout
                // keeps the rectangles apart, so at most one check finds the pointer inside.
                ProcessMouseMoveOfClose(mousePoint, ref toolTip, ref hide);
            }

            //最小化按钮
            if (MinimizeBoxVisible)
            {
                ProcessMouseMoveOfMin(mousePoint, ref toolTip, ref hide);
            }

            //最大化按钮
            if (MaximizeBoxVisible)
            {
                ProcessMouseMoveOfMax(mousePoint, ref toolTip, ref hide);
            }

            // A new tip is produced only on entering a button, so the tooltip is not reset on
            // every move. It is deactivated before being shown with the new text.
            if (toolTip != String.Empty)
            {
                HideToolTip();
                ShowTooTip(toolTip);
            }

            // The pointer is outside every visible button, so any tooltip still active is turned
            // off.
            if (hide)
            {
                HideToolTip();
            }
        }

        /// <summary>
        /// 根据鼠标位置设置按钮块的状态
        /// </summary>
        /// <param name="mousePoint">鼠标的位置</param>
        private void ProcessMouseDown(Point mousePoint)
        {
            // The flag is set for any press routed here, even one off the buttons. While it is
            // set, moving over a button no longer produces the Hover state.
            m_IsMouseDown = true;

            //关闭按钮
            if (CloseBoxVisible)
            {
                // A press marks only the first button it falls in as Pressed. The button's action
                // waits for the release.
                if (CloseBoxRect.Contains(mousePoint))
                {
                    CloseBoxState = ControlBoxStates.Pressed;
                    return;
                }
            }

            //最小化按钮
            if (MinimizeBoxVisible)
            {
                if (MinimizeBoxRect.Contains(mousePoint))
                {
                    MinimizeBoxState = ControlBoxStates.Pressed;
                    return;
                }
            }

            //最大化按钮
            if (MaximizeBoxVisible)
            {
                if (MaximizeBoxRect.Contains(mousePoint))
                {
                    MaximizeBoxState = ControlBoxStates.Pressed;
                }
            }
        }

        /// <summary>
        /// 根据鼠标位置设置按钮块的状态
        /// </summary>
        /// <param name="mousePoint">鼠标的位置</param>
        private void ProcessMouseUP(Point mousePoint)
        {
            // The release clears the press flag before anything else, whether or not it lands on a
            // button.
            m_IsMouseDown = false;

            //关闭按钮
            if (CloseBoxVisible)
            {
                if (CloseBoxRect.Contains(mousePoint))
                {
                    // The action fires only if the button is Pressed at release. A press that
                    // started elsewhere never made it Pressed. Dragging off leaves it
                    // PressedLeave, which is reset to Normal below without acting.
                    if (CloseBoxState == ControlBoxStates.Pressed)
                    {
                        m_Owner.Close();
                        CloseBoxState = ControlBoxStates.Normal;
                        return;
                    }
                }
                // Any release that does not trigger the action simply returns the close button to
                // Normal.
                CloseBoxState = ControlBoxStates.Normal;
            }

            //最小化按钮
            if (MinimizeBoxVisible)
            {
                if (MinimizeBoxRect.Contains(mousePoint))
                {
                    if (MinimizeBoxState == ControlBoxStates.Pressed)
                    {
                        m_Owner.WindowState = FormWindowState.Minimized;
                        MinimizeBoxState = ControlBoxStates.Normal;
                        return;
                    }
                }
                MinimizeBoxState = ControlBoxStates.Normal;
            }

            //最大化按钮
            if (MaximizeBoxVisible)
            {
                if (MaximizeBoxRect.Contains(mousePoint))
                {
                    if (MaximizeBoxState == ControlBoxStates.Pressed)
                    {
                        // The same button toggles: a maximized form is restored, and a form in any
                        // other state is maximized.
                        if (m_Owner.WindowState == FormWindowState.Maximized)
                        {
                            m_Owner.WindowState = FormWindowState.Normal;
                        }
                        else
                        {
                            m_Owner.WindowState = FormWindowState.Maximized;
                        }

                        MaximizeBoxState = ControlBoxStates.Normal;
                        return;
                    }
                }
                MaximizeBoxState = ControlBoxStates.Normal;
            }
        }

        /// <summary>
        /// 根据鼠标动作设置按钮块的状态
        /// </summary>
        private void ProcessMouseLeave()//处理鼠标离开
        {
            // When the pointer leaves the form, a held button becomes PressedLeave, so returning
            // while still holding restores Pressed. Every other state drops to Normal.
            if (CloseBoxVisible)
            {
                if (CloseBoxState == ControlBoxStates.Pressed)
                {
                    CloseBoxState = ControlBoxStates.PressedLeave;
                }
                else
                {
                    CloseBoxState = ControlBoxStates.Normal;
                }
            }

            if (MinimizeBoxVisible)
            {
                if (MinimizeBoxState == ControlBoxStates.Pressed)
                {
                    MinimizeBoxState = ControlBoxStates.PressedLeave;
                }
                else
                {
                    MinimizeBoxState = ControlBoxStates.Normal;
                }
            }

            if (MaximizeBoxVisible)
            {
                if (MaximizeBoxState == ControlBoxStates.Pressed)
                {
                    MaximizeBoxState = ControlBoxStates.PressedLeave;
                }
                else
                {
                    MaximizeBoxState = ControlBoxStates.Normal;
                }
            }

            // Leaving the form also removes any tooltip shown for a button.
            HideToolTip();
        }

        /// <summary>
        /// 根据鼠标位置设置关闭按钮块的状态
        /// </summary>
        /// <param name="mousePoint">鼠标的位置</param>
        /// <param name="toolTip">关闭按钮对应的提示</param>
        private void ProcessMouseMoveOfClose(Point mousePoint, ref string toolTip, ref bool hide)
        {
            // Inside the button with no press in progress, the button becomes Hover. The tip text
            // is supplied only on the transition into Hover, so it is set once per entry.
            if (CloseBoxRect.Contains(mousePoint))
            {
                hide = false;
                if (!m_IsMouseDown)
                {
                    if (CloseBoxState != ControlBoxStates.Hover)//设置窗体关闭按钮悬浮状态为Hover
                    {
                        toolTip = Properties.Resources.H_016;
                    }

                    CloseBoxState = ControlBoxStates.Hover;
                }
                else
                {
                    // While a press is held, re-entering a button that was pressed and then
                    // dragged off restores Pressed. A button that was not pressed ignores the
                    // drag.
                    if (CloseBoxState == ControlBoxStates.PressedLeave)//设置窗体关闭按钮按下状态为Pressed
                    {
                        CloseBoxState = ControlBoxStates.Pressed;
                    }
                }
            }
            else
            {
                // Outside the button with no press held, it returns to Normal. With a press held,
                // a Pressed button becomes PressedLeave, so releasing away from it does nothing.
                if (!m_IsMouseDown)
                {
                    CloseBoxState = ControlBoxStates.Normal;
                }
                else
                {
                    if (CloseBoxState == ControlBoxStates.Pressed)//设置窗体关闭按钮离开按钮状态为PressedLeave
                    {
                        CloseBoxState = ControlBoxStates.PressedLeave;
                    }
                }
            }
        }

        /// <summary>
        /// 根据鼠标位置设置最小化按钮块的状态
        /// </summary>
        /// <param name="mousePoint">鼠标的位置</param>
        /// <param name="toolTip">最小化按钮对应的提示</param>
        private void ProcessMouseMoveOfMin(Point mousePoint, ref string toolTip, ref bool hide)
        {
            // The same state rules as the close button apply here, using the minimize rectangle
            // and its own tip text.
            if (MinimizeBoxRect.Contains(mousePoint))
            {
                hide = false;
                if (!m_IsMouseDown)
                {
                    if (MinimizeBoxState != ControlBoxStates.Hover)
                    {
                        toolTip = Properties.Resources.H_017;
                    }
                    MinimizeBoxState = ControlBoxStates.Hover;
                }
                else
                {
                    if (MinimizeBoxState == ControlBoxStates.PressedLeave)
                    {
                        MinimizeBoxState = ControlBoxStates.Pressed;
                    }
                }
            }
            else
            {
                if (!m_IsMouseDown)
                {
                    MinimizeBoxState = ControlBoxStates.Normal;
                }
                else
                {
                    if (MinimizeBoxState == ControlBoxStates.Pressed)
                    {
                        MinimizeBoxState = ControlBoxStates.PressedLeave;
                    }
                }
            }
        }

        /// <summary>
        /// 根据鼠标位置设置最大化按钮块的状态
        /// </summary>
        /// <param name="mousePoint">鼠标的位置</param>
        /// <param name="toolTip">最大化按钮对应的提示</param>
        private void ProcessMouseMoveOfMax(Point mousePoint, ref string toolTip, ref bool hide)
        {
            // The same state rules as the close button apply here, using the maximize rectangle.
            if (MaximizeBoxRect.Contains(mousePoint))
            {
                hide = false;
                if (!m_IsMouseDown)
                {
                    if (MaximizeBoxState != ControlBoxStates.Hover)
                    {
                        // The tip text depends on whether the owner is maximized at the moment the
                        // pointer enters the button.
                        bool maximized = (m_Owner.WindowState == FormWindowState.Maximized);
                        toolTip = maximized ? Properties.Resources.H_018 : Properties.Resources.H_019;
                    }
                    MaximizeBoxState = ControlBoxStates.Hover;
                }
                else
                {
                    if (MaximizeBoxState == ControlBoxStates.PressedLeave)
                    {
                        MaximizeBoxState = ControlBoxStates.Pressed;
                    }
                }
            }
            else
            {
                if (!m_IsMouseDown)
                {
                    MaximizeBoxState = ControlBoxStates.Normal;
                }
                else
                {
                    if (MaximizeBoxState == ControlBoxStates.Pressed)
                    {
                        MaximizeBoxState = ControlBoxStates.PressedLeave;
                    }
                }
            }
        }

        /// <summary>
        /// 隐藏工具提示
        /// </summary>
        private void HideToolTip()
        {
            // Deactivating the owner's ToolTip stops it from showing, whatever text is set.
            if (m_Owner != null)
            {
                m_Owner.ControlBoxToolTip.Active = false;
            }
        }

        /// <summary>
        /// 显示工具提示
        /// </summary>
        /// <param name="toolTipText">提示内容</param>
        private void ShowTooTip(string toolTipText)
        {
            if (m_Owner != null)
            {
                m_Owner.ControlBoxToolTip.Active = true;
                // The text is attached to the owner form as a whole, because the buttons are
                // painted areas of the form rather than controls of their own.
                m_Owner.ControlBoxToolTip.SetToolTip(m_Owner, toolTipText);
            }
        }

        #endregion
    }
}
