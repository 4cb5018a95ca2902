/*
 * Turns function-button definitions into caption-bar buttons for one owner form. Each button keeps
 * its definition in Tag. When clicked, the shared handler reads the definition back and either
 * runs its own click event or drops down its bound menu at a point offset from the button image,
 * shown relative to the owner form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.ControlEx;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    /// 建立窗体按钮
    /// </summary>
    class BCreateFormButton
    {
        /// <summary>
        /// Form used as the parent when a bound menu is shown.
        /// </summary>
        private Form m_Owner;
        /// <summary>
        /// 创建窗体按钮
        /// </summary>
        public BCreateFormButton(Form owner)
        {
            m_Owner = owner;
        }
        
        /// <summary>
        /// 创建 窗体按钮
        /// </summary>
        private UFormCustom CreateFormButton(MFunctionButton sender)
        {
            UFormCustom btn = new UFormCustom();

            switch (sender.ButtonType)
            {
                // Setup and MENU_MORE definitions both get the built-in settings image and tooltip
                // from resources, and the definition's own image is not used.
                case FunctionTypes.Setup:
                case FunctionTypes.MENU_MORE:
                    btn.CustomImage = new ImageObject(Properties.Resources.FormSetting, 4);
                    btn.ToolTip = Properties.Resources.H_210;
                    break;
                default:
                    btn.CustomImage = new ImageObject(sender.ButtonImage, 4);
                    btn.ToolTip = sender.ToolTip;
                    break;
            }
            // The click handler finds the definition only through Tag, so Tag must not be
            // replaced.
            btn.Tag = sender;
            btn.Click += new EventHandler(t_btn_Option_Click);

            return btn;
        }
        /// <summary>
        /// 控制菜单 单击
        /// </summary>
        private void t_btn_Option_Click(object sender, EventArgs e)
        {
            try
            {
                UFormCustom fbtn = sender as UFormCustom;
                MFunctionButton btn = fbtn.Tag as MFunctionButton;
                // A custom event takes the place of the menu, and the menu is then never shown.
                if (btn.IsCustomEvent)
                {
                    btn.OnClickEvent.Invoke(btn, e);
                    return;
                }
                // The menu is placed 5 pixels left of and 25 pixels below the image's top-left
                // corner, so an image at (100,3) puts the menu at (95,28).
                Point pVal = new Point(fbtn.ImageRect.X - 5, fbtn.ImageRect.Y + 25);
                btn.BindMenuStript.Show(m_Owner, pVal);
            }
            catch (Exception ex)
            {
                // Any failure, including a missing definition or menu, is shown in a message box
                // and goes no further.
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 创建系统按钮
        /// </summary>
        public List<UFormCustom> CreateButtons(List<MFunctionButton> myDefineButtons)
        {
            // Null or empty input returns null rather than an empty list, so callers must check
            // for null.
            if (myDefineButtons == null || myDefineButtons.Count == 0)
                return null;
            List<UFormCustom> btns = new List<UFormCustom>();
            // Buttons keep the order of the definitions.
            foreach (MFunctionButton item in myDefineButtons)
            {
                UFormCustom btn = CreateFormButton(item);
                btns.Add(btn);
            }
            return btns;
        }

    }
}
