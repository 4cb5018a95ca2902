/*
 * Builds a compact zoom control from an inner track bar and two small image labels that step its
 * value down or up by SmallChange, clamping to Minimum and Maximum. The button images follow mouse
 * state (normal, hover, pressed) and come from the current skin. The control subscribes to the
 * skin-change event when it is created, so the resting images are reloaded whenever the skin
 * changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// RJCP.DLL Framework UStyle控件集 【UI部分】 加亮跟踪条扩展,调整数值控件
    /// </summary>
    [ToolboxBitmap(typeof(UZoomTrackBar), "Extend.CustomIcon.UZoomTrackBar.png")]
    public partial class UZoomTrackBar : UUserControl,IUStyle
    {
        /// <summary>
        /// 
        /// </summary>
        public UZoomTrackBar()
        {
            InitializeComponent();
            InitControlStyle();
        }

        /// <summary>
        /// 
        /// </summary>
        [Browsable(false)]
        [Description("定义当前组件的类型"), Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UZoomTrackBar; }
        }

        /// <summary>
        /// 
        /// </summary>
        [Description("定义当前控件绑定的跟踪条控件"),Category("UStyle控件集"),Localizable(true)]
        public UTrackBar BindTrackBar
        {
            // Exposes the inner track bar so callers can set its range and step and subscribe to
            // its value changes.
            get { return t_tb_MainTrack; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Reduction_MouseEnter(object sender,EventArgs e)
        {
            // Hover image; MouseUp also returns to it, because the pointer is still over the label
            // after a click.
            t_btn_Reduction.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Hover);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Reduction_MouseLeave(object sender,EventArgs e)
        {
            t_btn_Reduction.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Normal);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Reduction_MouseDown(object sender,MouseEventArgs e)
        {
            t_btn_Reduction.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Click);

            // Steps down by SmallChange with a floor at Minimum. For example, Value 5, SmallChange
            // 2 and Minimum 4 give 3, so the value becomes 4.
            int newValue = t_tb_MainTrack.Value - t_tb_MainTrack.SmallChange;
            if (newValue < t_tb_MainTrack.Minimum)
                t_tb_MainTrack.Value = t_tb_MainTrack.Minimum;
            else
                t_tb_MainTrack.Value = newValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Reduction_MouseUp(object sender,MouseEventArgs e)
        {
            t_btn_Reduction.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Hover);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Addition_MouseEnter(object sender,EventArgs e)
        {
            t_btn_Addition.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Hover);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Addition_MouseLeave(object sender,EventArgs e)
        {
            t_btn_Addition.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Addition_MouseDown(object sender,MouseEventArgs e)
        {
            t_btn_Addition.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Click);

            // Steps up by SmallChange with a ceiling at Maximum. For example, Value 9, SmallChange
            // 2 and Maximum 10 give 11, so the value becomes 10.
            int newValue = t_tb_MainTrack.Value + t_tb_MainTrack.SmallChange;
            if (newValue > t_tb_MainTrack.Maximum)
                t_tb_MainTrack.Value = t_tb_MainTrack.Maximum;
            else
                t_tb_MainTrack.Value = newValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Addition_MouseUp(object sender,MouseEventArgs e)
        {
            t_btn_Addition.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Hover);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SkinStyleManage_AfterStyleModeChanged(object sender,EventArgs e)
        {
            // Only the resting images are reloaded; a label under the pointer shows its normal
            // image until the next mouse event.
            this.t_btn_Reduction.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Normal);
            this.t_btn_Addition.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
        }

        /// <summary>
        /// 
        /// </summary>
        private void InitControlStyle()
        {
            this.t_btn_Reduction.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.RemoveButton_Normal);
            this.t_btn_Addition.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
            // The handler is attached to a static skin event until Dispose removes it.
            SkinStyleManage.AfterStyleModeChanged+=new EventHandler(SkinStyleManage_AfterStyleModeChanged);
        }


        #region IUStyle 成员

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        bool IUStyle.Focus()
        {
            // Explicit IUStyle implementation that passes the call to the inherited Focus.
            return base.Focus();
        }

        #endregion
    }
}
