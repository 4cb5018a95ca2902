/*
 * Paints MenuStrip, StatusStrip, drop-down and plain ToolStrip surfaces with images from the
 * current skin instead of the default look. Each override picks a skin image from
 * SkinStyleManage.CurrentSkin by strip type and item state, adjusts the target rectangle, and
 * passes both to a SkinDrawManage routine with a state index chosen from Selected, Pressed,
 * Checked or Enabled. Where no skinned look applies, it falls back to the base ToolStripRenderer.
 * The skin is read at every paint, so switching CurrentSkin shows up on the next repaint.
 */
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using System.Drawing;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 菜单控件渲染
    /// </summary>
    public class UToolStripRender : ToolStripRenderer
    {
        /// <summary>
        /// 菜单控件渲染
        /// </summary>
        public UToolStripRender()
            : base()
        { }

        /// <summary>
        /// 绘制工具栏背景
        /// </summary>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            ToolStrip myToolStrip = e.ToolStrip;
            Graphics myGraphics = e.Graphics;
            Rectangle affectedRect = e.AffectedBounds;
            // MenuStrip and StatusStrip derive from ToolStrip, so any other strip, plain ToolStrip
            // included, reaches the final branch.
            if (myToolStrip is MenuStrip)
            {
                SkinDrawManage.DrawImageByToolStrip(myGraphics, SkinStyleManage.CurrentSkin.CurrentToolStripBackGround, affectedRect, 1);
            }
            else if (myToolStrip is StatusStrip)
            {
                SkinDrawManage.HorizontalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentStatusStrip, affectedRect, 1, 3);
            }
            else if (myToolStrip is ToolStripDropDown)
            {
                // The drop-down background is drawn 2 pixels taller than the affected bounds.
                affectedRect.Height += 2;
                SkinDrawManage.DrawImageByForm(myGraphics, SkinStyleManage.CurrentSkin.CurrentDropDownBackGround, affectedRect, 1);
            }
            else
            {
                SkinDrawManage.DrawImageByToolStrip(myGraphics, SkinStyleManage.CurrentSkin.CurrentToolStripBackGround, affectedRect, 1);
            }

        }

        /// <summary>
        /// 绘制按钮背景
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Only ToolStripButton items are skinned; anything else gets no background at all, not
            // even the base one.
            ToolStripButton button = e.Item as ToolStripButton;
            if (button == null)
                return;

            ToolStrip myToolStrip=e.ToolStrip;
            Graphics myGraphics = e.Graphics;
            // Item graphics are item-relative, so the rectangle starts at (0,0) and covers the
            // whole button.
            Rectangle myRec = new Rectangle(Point.Empty, button.Size);
            // Unchecked buttons get a background only while hovered: state 1, or 3 when pressed;
            // an idle unchecked button stays bare.
            if (button.CheckState == CheckState.Unchecked)
            {
                if (button.Selected)
                {
                    int imageIndex = 1;
                    if (button.Pressed)
                        imageIndex = 3;
                    SkinDrawManage.DrawImageByToolStrip(myGraphics, SkinStyleManage.CurrentSkin.CurrentDropDownItem, myRec, imageIndex);
                }
            }
            else
            {
                // Checked buttons always get a background: 1 idle, 2 hovered, 3 hovered and
                // pressed.
                int imageIndex = 1;
                if (button.Selected)
                {
                    imageIndex = 2;
                    if (button.Pressed)
                        imageIndex = 3;
                }
                SkinDrawManage.DrawImageByToolStrip(myGraphics, SkinStyleManage.CurrentSkin.CurrentDropDownItem, myRec, imageIndex);
            }
        }
        /// <summary>
        /// 绘制菜单项背景
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripMenuItem menuItem = e.Item as ToolStripMenuItem;
            // Disabled menu items return here with no background drawn, not even the base one.
            if (!menuItem.Enabled)
                return;

            ToolStrip myToolStrip = e.ToolStrip;
            Graphics myGraphics = e.Graphics;
            Rectangle myRec = new Rectangle(Point.Empty, e.Item.Size);
            if (myToolStrip is MenuStrip)
            {
                // Menu bar items: pressed uses state 2, hovered state 1, otherwise the base
                // renderer paints.
                if (menuItem.Pressed)
                    SkinDrawManage.HorizontalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentMenuItem, myRec, 2, 3);
                else if (menuItem.Selected)
                    SkinDrawManage.HorizontalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentMenuItem, myRec, 1, 3);
                else
                    base.OnRenderMenuItemBackground(e);
            }
            else if (myToolStrip is ToolStripDropDown)
            {
                // Drop-down rows are inset 3 pixels per side; a 150-wide item gets a highlight
                // from x=3, 144 wide.
                myRec.X += 3;
                myRec.Width -= 6;
                // A checked item also leaves room for its check box, insetting by the skin image
                // width plus 1; a 24-wide image moves the highlight 25 further right and narrows
                // it by 25.
                if (menuItem.Checked)
                {
                    int imageShowWidth = SkinStyleManage.CurrentSkin.CurrentDropDownItem.Width + 1;
                    myRec.X += imageShowWidth;
                    myRec.Width -= imageShowWidth;
                }
                if (menuItem.Selected)
                    SkinDrawManage.HorizontalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentDropDownItem, myRec, 1, 3);
                else
                    base.OnRenderMenuItemBackground(e);
            }
            else
                base.OnRenderMenuItemBackground(e);
        }

        /// <summary>
        /// 绘制字体颜色
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Text uses the item's own ForeColor, replacing the colour the base renderer chose.
            e.TextColor = e.Item.ForeColor;
            base.OnRenderItemText(e);
        }

        /// <summary>
        /// 绘制菜单项checkbox
        /// </summary>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            ToolStripMenuItem menuItem = e.Item as ToolStripMenuItem;
            if (menuItem == null)
                return;

            ToolStrip myToolStrip = e.ToolStrip;
            Graphics myGraphics = e.Graphics;
            // Only drop-down menus get a skinned check; other strips draw the base check.
            if (myToolStrip is ToolStripDropDown)
            {
                // The check background is a fixed 23 x 22 box shifted 3 left and 3 up from the
                // image rectangle; an image rectangle at (4,2) gives (1,-1,23,22).
                Rectangle checkRec = e.ImageRectangle;
                checkRec.X -= 3;
                checkRec.Y -= 3;
                checkRec.Width = 23;
                checkRec.Height = 22;

                // Enabled uses background state 3 and check glyph 1, disabled uses 4 and 2; the
                // glyph is drawn only when the item has no image of its own.
                if (menuItem.Enabled)
                {
                    SkinDrawManage.DrawImageByOriginal(myGraphics, SkinStyleManage.CurrentSkin.CurrentDropDownItem, checkRec,3);
                    if (menuItem.Image == null)
                        SkinDrawManage.DrawImageByOriginal(myGraphics, SkinStyleManage.CurrentSkin.CurrentMenuItemCheck, e.ImageRectangle, 1);
                }
                else
                {
                    SkinDrawManage.DrawImageByOriginal(myGraphics, SkinStyleManage.CurrentSkin.CurrentDropDownItem, checkRec,4);
                    if (menuItem.Image == null)
                        SkinDrawManage.DrawImageByOriginal(myGraphics, SkinStyleManage.CurrentSkin.CurrentMenuItemCheck, e.ImageRectangle, 2);
                }
            }
            else
                base.OnRenderItemCheck(e);

        }

        /// <summary>
        /// 绘制分割线
        /// </summary>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            ToolStrip myToolStrip = e.ToolStrip;
            Rectangle itemRec = e.Item.ContentRectangle;
            Graphics myGraphics = e.Graphics;
            if (e.Vertical)
            {
                itemRec.Y += 1;
                itemRec.Height -= 4;
                SkinDrawManage.VerticalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentVerticalSeparator, itemRec, 1, 1);
            }
            else
            {
                itemRec.X += 28;
                itemRec.Width -= 36;
                SkinDrawManage.HorizontalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentHorizonSeparator, itemRec, 1, 1);
            }
        }

        /// <summary>
        /// 绘制箭头颜色
        /// </summary>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            // Enabled items get black arrows; disabled ones keep the colour already set in the
            // event args.
            if (e.Item.Enabled)
                e.ArrowColor = Color.Black;
            base.OnRenderArrow(e);
        }

        /// <summary>
        /// 下拉按钮背景
        /// </summary>
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripDropDownItem item = e.Item as ToolStripDropDownItem;
            if (item == null)
                return;

            ToolStrip myToolStrip = e.ToolStrip;
            Graphics myGraphics = e.Graphics;
            Rectangle rect = new Rectangle(Point.Empty, item.Size);
            // The pressed look needs sub-items: state 2 on a StatusStrip, 3 elsewhere; a pressed
            // item without sub-items is treated by the Selected test instead.
            if (item.Pressed && item.HasDropDownItems)
            {
                if (myToolStrip is StatusStrip)
                    SkinDrawManage.HorizontalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentMenuItem, rect, 2, 3);
                else
                    SkinDrawManage.DrawImageByToolStrip(myGraphics, SkinStyleManage.CurrentSkin.CurrentDropDownItem, rect, 3);
            }
            else if (item.Selected)
            {
                if (myToolStrip is StatusStrip)
                    SkinDrawManage.HorizontalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentMenuItem, rect, 1, 3);
                else
                    SkinDrawManage.DrawImageByToolStrip(myGraphics, SkinStyleManage.CurrentSkin.CurrentDropDownItem, rect, 1);
            }
            else
                base.OnRenderDropDownButtonBackground(e);
        }

        /// <summary>
        /// 分割按钮背景
        /// </summary>
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripSplitButton item = e.Item as ToolStripSplitButton;
            if (item == null)
                return;

            ToolStrip myToolStrip = e.ToolStrip;
            Graphics myGraphics = e.Graphics;
            // index1 drives the button half and index2 the arrow half: hovered gives 1/1, button
            // pressed 2/2, arrow pressed 1/2, and the arrow test comes last so it wins.
            int index1 = 1;
            int index2 = 1;
            if (item.ButtonSelected)
            {
                index1 = index2 = 1;
                if (item.ButtonPressed)
                    index1 = index2 = 2;
                if (item.DropDownButtonPressed)
                {
                    index1 = 1;
                    index2 = 2;
                }
                if (myToolStrip is StatusStrip)
                {
                    SkinDrawManage.HorizontalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentStatusSplitButton, item.ButtonBounds, index1, 2);
                    SkinDrawManage.VerticalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentStatusSplitDrop, item.DropDownButtonBounds, index2, 2);
                }
                else
                {
                    SkinDrawManage.DrawImageByToolStrip(myGraphics, SkinStyleManage.CurrentSkin.CurrentSplitButton, item.ButtonBounds, index1);
                    SkinDrawManage.VerticalDrawMiddleStandard(myGraphics, SkinStyleManage.CurrentSkin.CurrentSplitDrop, item.DropDownButtonBounds, index2, 2);
                }
            }
            else
                base.OnRenderSplitButtonBackground(e);
            // Runs in both branches, so a black down arrow is always drawn over the drop-down
            // part.
            DrawArrow(new ToolStripArrowRenderEventArgs(myGraphics, item, 
                item.DropDownButtonBounds, Color.Black, ArrowDirection.Down));
        }

        /// <summary>
        /// 绘制溢出按钮
        /// </summary>
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripOverflowButton button = e.Item as ToolStripOverflowButton;
            if (button == null)
                return;
            ToolStrip myToolStrip = e.ToolStrip;
            Graphics myGraphics = e.Graphics;
            Rectangle rect = new Rectangle();
            // The glyph keeps its skin image size and is centred vertically when shorter than the
            // button; a 16-high image in a 25-high button gets Y = 4 by integer division.
            rect.Width = SkinStyleManage.CurrentSkin.CurrentOverflowButton.Width;
            rect.Height = SkinStyleManage.CurrentSkin.CurrentOverflowButton.Height;
            if (rect.Height < button.Size.Height)
                rect.Y = (button.Size.Height - rect.Height) / 2;
            // 1 idle, 2 hovered, 3 pressed; pressed is tested first, so it wins over hover.
            int index = 1;
            if (button.Pressed)
            {
                index = 3;
            }
            else if (button.Selected)
            {
                index = 2;
            }
            SkinDrawManage.DrawImageByOriginal(myGraphics, SkinStyleManage.CurrentSkin.CurrentOverflowButton, rect, index);
        }

        /// <summary>
        /// 绘制状态栏sizingGrip
        /// </summary>
        protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)
        {
            Graphics myGraphics = e.Graphics;
            Rectangle rect = e.AffectedBounds;
            // Anchors the grip at the bottom right, 1 pixel from the right and 2 from the bottom;
            // a 400 x 22 area with a 12 x 12 grip draws at (387, 8).
            rect.X = rect.Width - SkinStyleManage.CurrentSkin.CurrentSizingGrip.Width - 1;
            rect.Y = rect.Height - SkinStyleManage.CurrentSkin.CurrentSizingGrip.Height - 2;
            rect.Width = SkinStyleManage.CurrentSkin.CurrentSizingGrip.Width;
            rect.Height = SkinStyleManage.CurrentSkin.CurrentSizingGrip.Height;
            SkinDrawManage.DrawImageByOriginal(myGraphics, SkinStyleManage.CurrentSkin.CurrentSizingGrip, rect, 1);
        }
    }
}
