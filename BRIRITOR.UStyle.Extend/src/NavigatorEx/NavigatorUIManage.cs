/*
 * Builds and restyles the buttons of a UNavigator. The constructor loads the four record-move
 * images. Custom buttons added before InitCustomButtons are only stored and are turned into
 * UButtons when it runs; buttons added later are created at once. ReSetNavigatorStyle switches the
 * built-in and custom buttons between captioned buttons and 21-pixel image-only buttons. Each
 * visibility, creation or style change ends with ReSetButtonLayout, which packs the visible
 * UButtons from the right edge. CalculateKeyCode turns a shortcut into a readable label for
 * custom-button tooltips.
 */
using BRIRITOR.UStyle.Properties;
using BRIRITOR.UStyle.StyleManage;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.NavigatorEx
{
    internal class NavigatorUIManage
    {
        private UNavigator m_CurrentNavigator;
        /// <summary>
        /// Holds every custom button model added, including those still waiting for
        /// InitCustomButtons.
        /// </summary>
        private List<UCustomButton> m_CustomButtons;
        /// <summary>
        /// Set by InitCustomButtons, and decides whether AddCustomButton creates the UButton
        /// immediately or leaves it for initialization.
        /// </summary>
        private bool m_IsInit;

        public NavigatorUIManage(UNavigator sender)
        {
            m_IsInit = false;
            m_CurrentNavigator = sender;
            m_CustomButtons = new System.Collections.Generic.List<UCustomButton>();
            InitRecordButton();
        }

        public void ReSetButtonVisible(UButton myButton, bool isVisible)
        {
            myButton.Visible = isVisible;
            // Re-laying out after the change lets the remaining visible buttons close the gap or
            // make room.
            ReSetButtonLayout();
        }

        public void InitCustomButtons()
        {
            foreach (UCustomButton item in m_CustomButtons)
            {
                CreateCustomButton(item);
            }
            ReSetButtonLayout();
            m_IsInit = true;
        }

        public void AddCustomButton(UCustomButton myButton)
        {
            m_CustomButtons.Add(myButton);
            // Before initialization the model is only stored; InitCustomButtons creates its
            // UButton later.
            if (m_IsInit)
            {
                CreateCustomButton(myButton);
                ReSetButtonLayout();
            }
        }

        /// <summary>
        /// 值发生变化时，重新设置导航控件的状态
        /// </summary>
        public void ReSetNavigatorStyle()
        {
            // Any style other than Simplify gets the standard layout.
            if (m_CurrentNavigator.DisplayStyle == UNavigatorStyles.Simplify)
                SetSimplifyStyle();
            else
                SetStandardStyle();

            #region 可选的按钮
            foreach (UCustomButton item in m_CustomButtons)
            {
                // Standard uses the text-measured width and caption. Any other style uses a
                // 21-pixel image-only button, matching the built-in buttons in SetSimplifyStyle.
                if (m_CurrentNavigator.DisplayStyle == UNavigatorStyles.Standard)
                {
                    item.ButtonObject.Width = item.ButtonWidth;
                    item.ButtonObject.Text = item.ButtonText;
                    item.ButtonObject.Image = null;
                }
                else
                {
                    item.ButtonObject.Width = 21;
                    item.ButtonObject.Text = string.Empty;
                    item.ButtonObject.Image = item.ButtonImage;
                }
            }
            #endregion

            ReSetButtonLayout();
        }

        /// <summary>
        /// Removes each modifier flag that is present from the combined value, adding its prefix as
        /// it goes, so that only the bare key code is left to look up by name. For example,
        /// Keys.Control | Keys.S gives "Ctrl + S". Keys.None returns an empty string, which
        /// SetKeyCodeToToolTip treats as no shortcut.
        /// </summary>
        public string CalculateKeyCode(Keys myKey)
        {
            string str = string.Empty;
            if (myKey == Keys.None) return str;

            // For an enum, GetHashCode returns its underlying integer, so index starts as the full
            // key combination.
            int index = myKey.GetHashCode();

            if ((myKey & Keys.Control) != 0)
            {
                index -= Keys.Control.GetHashCode();
                str += "Ctrl + " ;
            }
            if ((myKey & Keys.Shift) != 0)
            {
                index -= Keys.Shift.GetHashCode();
                str +=  "Shift + " ;
            }
            if ((myKey & Keys.Alt) != 0)
            {
                index -= Keys.Alt.GetHashCode();
                str +=  "Alt + " ;
            }

            // If no Keys member equals the remaining code, only the modifier prefix is returned,
            // for example "Ctrl + ".
            foreach (int item in System.Enum.GetValues(typeof(Keys)))
            {
                if (item == index)
                {
                    str += System.Enum.GetName(typeof(Keys), item);
                    break;
                }
            }

            return str;
        }

        /// <summary>
        /// 初始化内部按钮
        /// </summary>
        private void InitRecordButton()
        {
            #region 添加图片
            m_CurrentNavigator.t_btn_First.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Navigator_First);
            m_CurrentNavigator.t_btn_Previous.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Navigator_Previous);
            m_CurrentNavigator.t_btn_Next.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Navigator_Next);
            m_CurrentNavigator.t_btn_Last.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Navigator_Last);
            #endregion
        }

        private void ReSetButtonLayout()
        {
            // Walks the controls from the highest index down and places each visible UButton left
            // of the previous one with a 2-pixel gap. It starts 3 pixels from the right edge, and
            // every position is also shifted left by the right padding. Example: width 300, no
            // padding, buttons 38 and 21 wide: the first lands at 257 and the second at 234.
            int left = m_CurrentNavigator.Width - 3;
            for (int i = m_CurrentNavigator.Controls.Count - 1; i >= 0; i--)
            {
                UButton item = m_CurrentNavigator.Controls[i] as UButton;
                if (item == null) continue;
                if (!item.Visible) continue;

                item.Left = left - item.Width - 2 - m_CurrentNavigator.Padding.Right;
                left -= item.Width + 2;
            }
        }

        private void CreateCustomButton(UCustomButton myModel)
        {
            UButton button = new UButton();
            // Top, Height and Anchor are copied from the Add button so the custom button sits in
            // the same row and resizes the same way.
            button.Top = m_CurrentNavigator.t_btn_Add.Top;
            button.Height = m_CurrentNavigator.t_btn_Add.Height;
            button.Anchor = m_CurrentNavigator.t_btn_Add.Anchor;
            if (m_CurrentNavigator.DisplayStyle == UNavigatorStyles.Standard)
            {
                button.Text = myModel.ButtonText;
                button.Width = myModel.ButtonWidth;
                button.Image = null;
            }
            else
            {
                button.Text = string.Empty;
                button.Width = 21;
                button.Image = myModel.ButtonImage;
            }

            button.Click += myModel.ButtonClick;
            m_CurrentNavigator.Controls.Add(button);
            // The navigator is widened by the new button's width so the right-anchored layout has
            // room for it.
            m_CurrentNavigator.Width += button.Width;

            // Storing the UButton in the model lets ReSetNavigatorStyle restyle it later.
            myModel.ButtonObject = button;
            SetKeyCodeToToolTip(myModel, myModel.ShortcutKey);
        }

        /// <summary>
        /// 设置为简易样式
        /// </summary>
        private void SetSimplifyStyle()
        {
            // Simplified mode hides the record caption and input box and shows "current/total" in
            // one label at x = 15.
            m_CurrentNavigator.t_lb_RecordText.Visible = false;
            m_CurrentNavigator.t_txt_CurRecord.Visible = false;
            m_CurrentNavigator.t_lb_TotalRecord.Text = m_CurrentNavigator.CurrRecord.ToString() + "/" + m_CurrentNavigator.TotalRecord;
            m_CurrentNavigator.t_lb_TotalRecord.Left = 15;

            #region 新增按钮
            m_CurrentNavigator.t_btn_Add.Width = 21;
            m_CurrentNavigator.t_btn_Insert.Width = 21;
            m_CurrentNavigator.t_btn_Copy.Width = 21;
            m_CurrentNavigator.t_btn_Delete.Width = 21;

            m_CurrentNavigator.t_btn_Add.Text = string.Empty;
            m_CurrentNavigator.t_btn_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Navigator_Add);
            m_CurrentNavigator.t_btn_Insert.Text = string.Empty;
            m_CurrentNavigator.t_btn_Insert.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Navigator_Insert);
            m_CurrentNavigator.t_btn_Copy.Text = string.Empty;
            m_CurrentNavigator.t_btn_Copy.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Navigator_Copy);
            m_CurrentNavigator.t_btn_Delete.Text = string.Empty;
            m_CurrentNavigator.t_btn_Delete.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Navigator_Delete);
            #endregion
        }

        /// <summary>
        /// 设置为标准样式
        /// </summary>
        private void SetStandardStyle()
        {
            // When DisplayRecordNum is false, the caption and box keep whatever visibility they
            // already had.
            if (m_CurrentNavigator.DisplayRecordNum)
            {
                m_CurrentNavigator.t_lb_RecordText.Visible = true;
                m_CurrentNavigator.t_txt_CurRecord.Visible = true;
            }
            m_CurrentNavigator.t_lb_TotalRecord.Text = "/" + m_CurrentNavigator.TotalRecord.ToString();
            m_CurrentNavigator.t_txt_CurRecord.Text = m_CurrentNavigator.CurrRecord.ToString();
            m_CurrentNavigator.t_lb_TotalRecord.Left = 98;

            #region 新增按钮
            SubSetStandardStyle(m_CurrentNavigator.t_btn_Add);
            SubSetStandardStyle(m_CurrentNavigator.t_btn_Insert);
            SubSetStandardStyle(m_CurrentNavigator.t_btn_Copy);
            SubSetStandardStyle(m_CurrentNavigator.t_btn_Delete);
            #endregion
        }

        private void SubSetStandardStyle(UButton myButton)
        {
            myButton.Width = 38;
            // The caption comes back from Tag, so each built-in button's Tag must hold its text as
            // a string. Any other Tag gives a null Text.
            myButton.Text = myButton.Tag as string;
            myButton.Image = null;
        }

        private void SetKeyCodeToToolTip(UCustomButton myButton, Keys myKey)
        {
            // ButtonTip takes priority over ButtonText. With a shortcut, the chosen text and the
            // key label fill placeholders {0} and {1} of the ResourcesEx.H_020 format.
            string keyCode = CalculateKeyCode(myKey);
            if (string.IsNullOrEmpty(keyCode))
            {
                if (string.IsNullOrEmpty(myButton.ButtonTip))
                    m_CurrentNavigator.t_toolTip.SetToolTip(myButton.ButtonObject, myButton.ButtonText);
                else
                    m_CurrentNavigator.t_toolTip.SetToolTip(myButton.ButtonObject, myButton.ButtonTip);
            }
            else
            {
                if (string.IsNullOrEmpty(myButton.ButtonTip))
                    keyCode = string.Format(ResourcesEx.H_020, myButton.ButtonText, keyCode);
                else
                    keyCode = string.Format(ResourcesEx.H_020, myButton.ButtonTip, keyCode);

                m_CurrentNavigator.t_toolTip.SetToolTip(myButton.ButtonObject, keyCode);
            }
        }
    }
}
