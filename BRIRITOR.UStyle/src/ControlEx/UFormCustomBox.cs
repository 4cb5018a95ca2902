/*
 * Tracks a row of custom image boxes on a UBaseForm and turns the form's mouse events into per-box
 * visual states, tooltips and clicks. AddCustomBox places each box after the previous one by
 * adding up image widths. ProcessMouseOperate is the single entry point, and it routes Move, Down,
 * Up and Leave to the private handlers. Those handlers share m_IsMouseDown, so a box that is
 * pressed, left and re-entered while the button is held goes back to Pressed. The click fires on
 * release over a box. Tooltips are shown and hidden through the owner's CustomBoxToolTip.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.UStyle.Model;
using System.Drawing;
using BRIRITOR.UStyle.StyleManage;
using System.Windows.Forms;
namespace BRIRITOR.UStyle.ControlEx
{
    internal class UFormCustomBox:IDisposable
    {
        #region 变量
        private UBaseForm m_Owner;
        /// <summary>
        /// Running horizontal offset for the next box added; it grows by each added box's image
        /// width.
        /// </summary>
        private int m_OffsetX;
        /// <summary>
        /// Set by a mouse down and cleared by a mouse up, so a move can tell plain hovering apart
        /// from dragging with the button held.
        /// </summary>
        private bool m_IsMouseDown;
        #endregion
        #region 属性
        /// <summary>
        /// 自定义盒子集合
        /// </summary>
        public List<UFormCustom> Items
        {
            private set;
            get;
        }


        #endregion
        #region 构造函数
        public UFormCustomBox(UBaseForm owner)
        {
            m_OffsetX = 0;
            m_Owner = owner;
            Items = new List<UFormCustom>();

        }
        #endregion
        
        #region 接口实现
        
        public void Dispose()
        {
            // Only the owner reference is dropped; HideToolTip and ShowTooTip check it for null
            // afterwards, and the boxes in Items keep the Owner they were given.
            m_Owner = null;
        }
        #endregion
        #region Public方法
        public void AddCustomBox(UFormCustom myParam)
        {
            // Example: images 20 and 30 pixels wide get OffsetX 0 and 20, and the next box added
            // would start at 50.
            myParam.Owner = m_Owner;
            myParam.OffsetX = m_OffsetX;
            m_OffsetX += myParam.CustomImage.Width;
            Items.Add(myParam);
        }
        /// <summary>
        /// 处理鼠标操作
        /// </summary>
        /// <param name="mousePoint"></param>
        /// <param name="operate"></param>
        public void ProcessMouseOperate(Point mousePoint, MouseOperates operate)
        {
            // With no boxes there is nothing to hit-test, so every operation is ignored.
            if (Items.Count == 0) return;
            //系统主题不处理
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme) return;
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
                // Hover does no work here; the hover state comes from Move instead.
                case MouseOperates.Hover:
                    break;
            }
        }
        #endregion
        #region Private方法
        private void ProcessMouseMove(Point mousePoint)
        {
            var myToolTipText = string.Empty;
            var notContainerCustomBox = true;
            // Moves are ignored unless the owner is the active form, so an inactive form gets no
            // hover state and no tooltip.
            if (m_Owner != Form.ActiveForm)
                return;
            foreach (var myItem in Items)
            {
                // Every box not under the pointer is reset to Normal, including a pressed box
                // while the pointer is dragged off it; only Leave produces PressedLeave.
                if (myItem.ImageRect.Contains(mousePoint))
                {
                    notContainerCustomBox = false;
                    if (!m_IsMouseDown)
                    {
                        // The tooltip is reset only when a box first enters Hover, so repeated
                        // moves inside the same box do not set it again.
                        if (myItem.BoxState != ControlBoxStates.Hover)
                        {
                            myToolTipText = myItem.ToolTip;
                            HideToolTip();
                            ShowTooTip(myToolTipText);
                        }
                        myItem.BoxState = ControlBoxStates.Hover; 
                    }
                    else 
                    {
                        // With the button held, a box left while pressed (PressedLeave) returns to
                        // Pressed when the pointer comes back; any other state is left unchanged.
                        if (myItem.BoxState == ControlBoxStates.PressedLeave)
                        {
                            myItem.BoxState = ControlBoxStates.Pressed;
                        }
                    }
                
                }
                else myItem.BoxState = ControlBoxStates.Normal;
                

            }
            // The tooltip is hidden once the pointer is over none of the boxes.
            if (notContainerCustomBox)
                HideToolTip();

        }
        private void ProcessMouseDown(Point mousePoint)
        {
            m_IsMouseDown = true;
            foreach (var myItem in Items)
            {
                // Only the box under the pointer becomes Pressed; all others go back to Normal.
                if (myItem.ImageRect.Contains(mousePoint))
                    myItem.BoxState = ControlBoxStates.Pressed; 
                else
                    myItem.BoxState = ControlBoxStates.Normal;
            }    
        }
        private void ProcessMouseUP(Point mousePoint)
        {
            m_IsMouseDown = false;
            foreach (var myItem in Items)
            {
                if (myItem.ImageRect.Contains(mousePoint))
                {
                    myItem.BoxState = ControlBoxStates.Hover;
                    // The click goes to whichever box is under the pointer at release, with that
                    // box as sender and null event args; the code does not check that the press
                    // began on the same box.
                    if (myItem.Click != null)
                        myItem.Click(myItem,null);
                }
                else
                    myItem.BoxState = ControlBoxStates.Normal;
            }    
        }
        private void ProcessMouseLeave()
        {
            foreach (var myItem in Items)
            {
                // A pressed box becomes PressedLeave rather than Normal, so a later move with the
                // button still held can restore Pressed.
                if (myItem.BoxState == ControlBoxStates.Pressed)
                    myItem.BoxState = ControlBoxStates.PressedLeave;
                else
                    myItem.BoxState = ControlBoxStates.Normal;
            }
            HideToolTip();
        }
        /// <summary>
        /// 隐藏ToolTip
        /// </summary>
        private void HideToolTip()
        {
            if (m_Owner != null)
            {
                // One tooltip serves all boxes and is attached to the whole form, so deactivating
                // it hides the text of whichever box set it last.
                m_Owner.CustomBoxToolTip.Active = false;
            }
        }
        /// <summary>
        /// 显示ToolTip
        /// </summary>
        private void ShowTooTip(string toolTipText)
        {
            if (m_Owner != null)
            {
                m_Owner.CustomBoxToolTip.Active = true;
                // The text is bound to the owner form as a whole; each box's own text is swapped
                // in when that box is entered.
                m_Owner.CustomBoxToolTip.SetToolTip(m_Owner, toolTipText);
            }
        }
        #endregion
    }
}
