/*
 * Lets a user pick a head portrait and saves it, either from a grid of stored system images or
 * from an image file cropped with a square frame. A file image appears in t_pl_Image twice: a
 * translucent copy as the backdrop and the full copy clipped to the frame. The form's paint
 * handler copies the same region from the source image into a 180×180 preview. The panel paint
 * handler turns the frame into m_DrawImageRect, m_SourceImageDrawRect and m_SelectedRect, so
 * hit-testing, the preview and the saved crop all use values from the last panel paint. LoadUser
 * must be called before OK, and the user's account decides between a local save and a remote
 * account update whose callback finishes the save.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using BRIRITOR.UStyle;
using BRIRITOR.UStyle.StyleManage;

using BRIRITOR.Common;
using BRIRITOR.Common.Drawing;

using BRIRITOR.CysaRel.UserLogin;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.AuthInfo;

using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    /// <summary>
    /// 用户头像界面
    /// </summary>
    internal class FrmHeadPortrait : UBaseForm
    {
        #region ========  字段 ========

        /// <summary>
        /// 远程更新成功的结果码
        /// </summary>
        private const string SuccessResultCode = "0";

        /// <summary>
        /// User whose portrait is edited, set by LoadUser; an empty CloudAccount on it sends OK
        /// down the local save path, otherwise down the remote update.
        /// </summary>
        private MUserDefine m_CurrentUser;

        /// <summary>
        /// 头像被修改
        /// </summary>
        private bool m_IsChanged;

        /// <summary>
        /// 修改标记
        /// </summary>
        private string m_ModifySign;

        /// <summary>
        ///  选择的矩形
        /// </summary>
        private Rectangle m_SelectedRect;

        /// <summary>
        /// 光标类型
        /// </summary>
        private CursorPositionTypes m_CursorType;

        /// <summary>
        /// 鼠标操作类型
        /// </summary>
        private int m_OperateType;

        /// <summary>
        /// Light gray pen for the two rounded borders drawn in the form's Paint handler.
        /// </summary>
        private Pen m_BroderPen;
        /// <summary>
        /// Image shown and cropped in the panel: the scaled copy for a file, the 180×180 copy for a
        /// system image; CreateSelectedBitmap crops from it.
        /// </summary>
        private Image m_ZoomImage;
        /// <summary>
        /// Translucent copy of m_ZoomImage used as the panel backdrop; null means no file image is
        /// active, which turns off panel painting and all mouse handling.
        /// </summary>
        private Image m_ZoomImageFuzzy;
        /// <summary>
        /// Crop frame in panel coordinates, moved and resized by MouseMove.
        /// </summary>
        private Rectangle m_ImageRect;
        /// <summary>
        /// Panel position of the zoomed image's top-left corner; LoadUserPortrait sets these so the
        /// image is centred in the panel.
        /// </summary>
        private int m_ImageOffsetX;
        private int m_ImageOffsetY;
        /// <summary>
        /// While moving, the mouse's distance from the frame's top-left corner; while resizing, the
        /// last mouse position, so each event adds only the step since the previous one.
        /// </summary>
        private int m_SelectedOffsetX;
        private int m_SelectedOffsetY;
        /// <summary>
        /// Frame translated into m_ZoomImage pixel coordinates, e.g. a frame at (60,40) with image
        /// offset (10,33) gives (50,7); CreateSelectedBitmap saves this region.
        /// </summary>
        private Rectangle m_DrawImageRect;
        /// <summary>
        /// Cropped 180×180 result, kept between building it and the local or remote save.
        /// </summary>
        private Bitmap m_SelectedBitmap;
        /// <summary>
        /// Rounded outlines 2 px outside the preview area and the crop panel.
        /// </summary>
        private GraphicsPath m_PreviewBorder;
        private GraphicsPath m_SelectBorder;
        /// <summary>
        /// Preview target on the form, the same 180×180 size that CreateSelectedBitmap produces.
        /// </summary>
        private Rectangle m_BigImageRect;

        /// <summary>
        /// Image the preview reads from: the full-size file image, or the same object as
        /// m_ZoomImage.
        /// </summary>
        private Image m_SourceImage;
        /// <summary>
        /// Frame region in m_SourceImage coordinates, i.e. m_DrawImageRect multiplied by
        /// m_ZoomMultiple.
        /// </summary>
        private RectangleF m_SourceImageDrawRect;

        /// <summary>
        /// Ratio of source width to zoomed width, or 1 when the image was not shrunk; maps zoomed
        /// coordinates back to the source so the preview is drawn from full resolution.
        /// </summary>
        private float m_ZoomMultiple;

        private IContainer components = null;
        private UButton t_btn_Enter;
        private UButton t_btn_Cancel;
        private ULabel uLabel1;
        /// <summary>
        /// Crop panel; its size drives the scaling and centring of file images.
        /// </summary>
        private UPanel t_pl_Image;
        private UProgressPanel t_pgp_Wait;
        private ULabel uLabel2;
        private ULabel uLabel3;
        private UButton t_btn_Select;
        private ULabel uLabel4;
        /// <summary>
        /// Scrolling panel that LoadSystemImageList fills with one clickable PictureBox per system
        /// image.
        /// </summary>
        private UPanel t_pnl_imgList;
        #endregion ====  字段  ====

        /// <summary>
        /// 头像设置
        /// </summary>
        public FrmHeadPortrait()
        {
            // 0 = idle, 1 = moving the frame, 2 = resizing; set in MouseDown, read in MouseMove,
            // reset in MouseUp.
            this.m_OperateType = 0;
            this.m_ZoomMultiple = 1.0f;
            InitializeComponent();
            this.m_BroderPen = new Pen(Color.FromArgb(224, 224, 224));
        }

        private void FrmHeadPortrait_Load(object sender, EventArgs e)
        {
            try
            {
                this.m_BigImageRect = new Rectangle(25, 85, 180, 180);
                this.m_DrawImageRect = new Rectangle(0, 0, 180, 180);

                // 2 px larger than the preview on every side, so the border sits just outside it.
                Rectangle rectOviP = new Rectangle(23, 83, 184, 184);
                this.m_PreviewBorder = SkinDrawManage.CreateRoundPath(rectOviP, 6, UStyle.Model.BorderRoundTypes.All, false);

                // Likewise 2 px around t_pl_Image, which sits at (290,153) and is 329×246.
                rectOviP = new Rectangle(288, 151, 333, 250);
                this.m_SelectBorder = SkinDrawManage.CreateRoundPath(rectOviP, 6, UStyle.Model.BorderRoundTypes.All, false);

                // Any exception from the system image query is shown through UMessageBox.Exception
                // and the form stays open.
                LoadSystemImageList();
            }
            catch (Exception ex)
            {
                UStyle.UMessageBox.Exception(ex);
            }
        }

        #region ========  事件  ========

        private void t_btn_Select_Click(object sender, EventArgs e)
        {
            try
            {
                // Refresh repaints at once, so the new frame and the m_SelectedRect hit area exist
                // before the next mouse event.
                LoadUserPortrait();
                this.t_pl_Image.Refresh();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            // Nothing was picked from the file dialog or the system grid, so the form closes as
            // Cancel without saving.
            if (this.m_IsChanged == false)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            try
            {
                // A null m_CurrentUser (LoadUser not called, or called with null) throws here and
                // lands in the catch below.
                if (string.IsNullOrEmpty(this.m_CurrentUser.CloudAccount))
                {
                    // The local path runs straight through: crop, save through BUserManage, close
                    // with OK.
                    this.m_SelectedBitmap = this.CreateSelectedBitmap();
                    this.UpdateLocalUser();

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    // The form is not closed here; the wait panel stays up until
                    // RemoteAccountImageResponse hides it and, on success, closes the form.
                    this.t_pgp_Wait.Visible = true;
                    this.UpdateRemoteAccountImage();
                }
            }
            catch (Exception ex)
            {
                // Hide the wait panel again if starting the remote update threw.
                this.t_pgp_Wait.Visible = false;
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void t_pl_Image_Paint(object sender, PaintEventArgs e)
        {
            // With no file image loaded the panel paints nothing and m_SelectedRect keeps its
            // previous value.
            if (this.m_ZoomImageFuzzy == null) return;
            try
            {
                // Shift the frame from panel coordinates into zoomed-image coordinates by removing
                // the draw offset.
                this.m_DrawImageRect = new Rectangle(
                    this.m_ImageRect.Left - this.m_ImageOffsetX,
                    this.m_ImageRect.Top - this.m_ImageOffsetY,
                    this.m_ImageRect.Width,
                    this.m_ImageRect.Height);

                // Scale into source coordinates for the form's preview, e.g. a 96 px frame at zoom
                // 4.0 reads a 384 px square from the source.
                this.m_SourceImageDrawRect = new RectangleF(
                   this.m_DrawImageRect.Left * this.m_ZoomMultiple,
                   this.m_DrawImageRect.Top * this.m_ZoomMultiple,
                   this.m_DrawImageRect.Width * this.m_ZoomMultiple,
                   this.m_DrawImageRect.Height * this.m_ZoomMultiple);

                // The whole image is drawn translucent first, then the frame area is overdrawn
                // opaque from m_ZoomImage, so only the selection looks sharp.
                e.Graphics.DrawImage(this.m_ZoomImageFuzzy, this.m_ImageOffsetX, this.m_ImageOffsetY);

                // Starts one pixel outside the frame on the left and top, while Right and Bottom
                // equal the frame's; GetNormalCursorType also uses it as the hit-test area.
                this.m_SelectedRect = new Rectangle(
                    this.m_ImageRect.Left - 1,
                    this.m_ImageRect.Top - 1,
                    this.m_ImageRect.Width + 1,
                    this.m_ImageRect.Height + 1);

                e.Graphics.DrawRectangle(Pens.Red, this.m_SelectedRect);
                e.Graphics.DrawImage(this.m_ZoomImage, this.m_ImageRect, this.m_DrawImageRect, GraphicsUnit.Pixel);
            }
            catch
            {

            }
        }

        private void t_pl_Image_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.m_ZoomImageFuzzy == null) return;
            try
            {
                // The hit-test decides the gesture: inside the frame moves it; the right edge,
                // bottom edge or bottom-right corner resizes it.
                this.SetSelectedShapesCursor(e.X, e.Y);
                if (this.m_CursorType == CursorPositionTypes.None) return;

                switch (this.m_CursorType)
                {
                    case CursorPositionTypes.None:
                        break;
                    case CursorPositionTypes.SizeAll:
                        // Remember where inside the frame the mouse grabbed it, so GetDrawLeft and
                        // GetDrawTop keep that distance while dragging.
                        this.m_SelectedOffsetX = e.Location.X - this.m_ImageRect.X;
                        this.m_SelectedOffsetY = e.Location.Y - this.m_ImageRect.Y;
                        this.m_OperateType = 1;
                        break;
                    default:
                        // Resizing stores the absolute position, and MouseMove measures each step
                        // from it.
                        this.m_SelectedOffsetX = e.X;
                        this.m_SelectedOffsetY = e.Y;
                        this.m_OperateType = 2;
                        break;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_pl_Image_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any move or resize; cursor-shape updates resume on the next MouseMove.
            this.m_OperateType = 0;
        }

        private void t_pl_Image_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_ZoomImageFuzzy == null) return;
            // When idle only the cursor shape is updated, and case 0 returns before any repaint.
            if (this.m_OperateType == 0) this.SetSelectedShapesCursor(e.X, e.Y);

            try
            {
                switch (this.m_OperateType)
                {
                    case 0:
                        return;
                    case 1:
                        // Clamped so the frame stays over the image; the size is unchanged.
                        int x = this.GetDrawLeft(e);
                        int y = this.GetDrawTop(e);
                        this.m_ImageRect = new Rectangle(x, y, this.m_ImageRect.Width, this.m_ImageRect.Height);
                        break;
                    case 2:

                        // The right edge uses horizontal motion, while the bottom edge and the
                        // corner both use vertical motion; any other cursor type ends the handler
                        // without a repaint.
                        int delta = 0;
                        switch (this.m_CursorType)
                        {
                            case CursorPositionTypes.Bottom:
                                delta = e.Y - this.m_SelectedOffsetY;
                                break;
                            case CursorPositionTypes.Right:
                                delta = e.X - this.m_SelectedOffsetX;
                                break;
                            case CursorPositionTypes.RightBottom:
                                delta = e.Y - this.m_SelectedOffsetY;
                                break;
                            default: return;
                        }

                        // The frame stays square: width and height grow by the same delta. The
                        // step is dropped whole if the right edge would reach the image's right
                        // edge or the bottom would come within 8 px of the image's bottom. This is
                        // the only limit on growing. A step that would shrink the frame below 1 px is dropped too.
                        if (this.m_ImageRect.Right + delta >= this.m_ImageOffsetX + this.m_ZoomImageFuzzy.Width
                            || this.m_ImageRect.Bottom + delta >= this.m_ImageOffsetY + this.m_ZoomImageFuzzy.Height - 8
                            || this.m_ImageRect.Width + delta < 1)
                        {
                            delta = 0;
                        }

                        this.m_ImageRect = new Rectangle(this.m_ImageRect.X, this.m_ImageRect.Y, this.m_ImageRect.Width + delta, this.m_ImageRect.Height + delta);
                        // Advance the reference point so the next event adds only its own step,
                        // e.g. mouse Y moving from 150 to 153 grows the frame by 3.
                        this.m_SelectedOffsetY = e.Y;
                        this.m_SelectedOffsetX = e.X;
                        break;
                }

                // The panel repaints first, so its paint recomputes m_SourceImageDrawRect before
                // the form repaints the preview from it.
                this.t_pl_Image.Refresh();
                this.Refresh();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void FrmHeadPortrait_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.DrawPath(this.m_BroderPen, this.m_PreviewBorder);
                e.Graphics.DrawPath(this.m_BroderPen, this.m_SelectBorder);

                // Copies m_SourceImageDrawRect of the source into the 180×180 preview; before any
                // image exists DrawImage throws, and the empty catch skips the preview.
                e.Graphics.DrawImage(this.m_SourceImage, this.m_BigImageRect, this.m_SourceImageDrawRect, GraphicsUnit.Pixel);
            }
            catch { }
        }

        private void SystemImage_MouseClick(object sender, MouseEventArgs e)
        {
            // Sender is one of the PictureBoxes added by LoadSystemImageList.
            PictureBox picBox = sender as PictureBox;
            Image img = picBox.Image;

            // Clearing the translucent image turns the crop panel off, so the system image is used
            // whole.
            this.m_ZoomImageFuzzy = null;
            this.m_ZoomMultiple = 1.0f;
            // Scaled to 180×180 with zero offsets and m_DrawImageRect covering all of it, so
            // CreateSelectedBitmap copies the entire image.
            this.m_ZoomImage = ImageZoom.ZoomAuto(img, 180, 180);
            this.m_SourceImage = this.m_ZoomImage;

            this.m_DrawImageRect = new Rectangle(0, 0, 180, 180);

            this.m_SourceImageDrawRect = new RectangleF(0, 0, 180 * this.m_ZoomMultiple, 180 * this.m_ZoomMultiple);

            this.m_ImageOffsetX = 0;
            this.m_ImageOffsetY = 0;
            this.m_ImageRect = Rectangle.Empty;

            this.m_IsChanged = true;

            // Repaint only the preview area of the form, then the panel.
            this.Invalidate(m_BigImageRect);
            this.t_pl_Image.Refresh();
        }
        #endregion ====  事件  ====

        #region ========  方法  ========

        /// <summary>
        /// 加载用户
        /// </summary>
        /// <param name="model"></param>
        public void LoadUser(MUserDefine model)
        {
            // Null is ignored and leaves any earlier user in place.
            if (model == null) return;

            this.m_CurrentUser = model;
            this.RefreshHeadPortraits(model);
        }

        public void RefreshHeadPortraits(MUserDefine model)
        {
            // Cloud accounts read the portrait from the local config record that
            // AfterUpdateInfoSuccess writes, keyed by login id, and fall back to the default head
            // image; local users use their own HeadPortrait.
            if (InitMonitoring.AccountInfo != null && InitMonitoring.AccountInfo.IsCloudAccount)
            {
                string userId = ManageConfig.GetUserLoginId();
                MUserHeadPortrait userHeadPortrait = DataAccess.LocalConfigHelper.GetModel<MUserHeadPortrait>(userId);

                if (userHeadPortrait == null || userHeadPortrait.HeadPortrait == null)
                    this.m_ZoomImage = StyleManage.GetImage(Resource.user_head);
                else   this.m_ZoomImage = userHeadPortrait.HeadPortrait;
            }
            else
            {
                this.m_ZoomImage = model.HeadPortrait;
            }

            // The preview shows the stored image's top-left 180×180 region; m_ZoomImageFuzzy is
            // not changed here.
            this.m_SourceImage = this.m_ZoomImage;
            this.m_ZoomMultiple = 1.0f;

            this.m_SourceImageDrawRect = new RectangleF(0, 0, 180 * this.m_ZoomMultiple, 180 * this.m_ZoomMultiple);
        }

        #region ====  头像设置  ====

        /// <summary>
        /// 加载用户头像
        /// </summary>
        private void LoadUserPortrait()
        {
            // Compare references to detect a cancelled or rejected file, since ReadSelectedImage
            // replaces m_SourceImage only after a successful load.
            Image previousSource = this.m_SourceImage;
            this.ReadSelectedImage();
            if (this.m_SourceImage == previousSource) return;

            this.m_IsChanged = true;
            // Centre the zoomed image in the panel, e.g. a 329×200 image in the 329×246 panel
            // gives offsets (0,23).
            this.m_ImageOffsetX = (this.t_pl_Image.Width - m_ZoomImage.Width) / 2;
            this.m_ImageOffsetY = (this.t_pl_Image.Height - m_ZoomImage.Height) / 2;

            // The frame starts at the image's top-left corner but never below 1, so
            // m_SelectedRect, drawn 1 px further out, stays at 0 or more.
            int frameX = this.m_ImageOffsetX > 1 ? this.m_ImageOffsetX : 1;
            int frameY = this.m_ImageOffsetY > 1 ? this.m_ImageOffsetY : 1;

            // The frame side is the image's shorter side capped at 96, and halved when under 96:
            // 329×200 gives 96, 80×60 gives 30.
            int size = Math.Min(this.m_ZoomImage.Width, this.m_ZoomImage.Height);
            size = Math.Min(size, 96);
            if (size < 96) size /= 2;

            this.m_ImageRect = new Rectangle(frameX, frameY, size, size);
        }

        /// <summary>
        /// 读取选择的图片
        /// </summary>
        private void ReadSelectedImage()
        {
            // Dialog title and file filter come from resources.
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.RestoreDirectory = true;
            openFileDlg.Title = Properties.Resources.H_249;
            openFileDlg.Filter = Properties.Resources.H_250;

            // A cancelled dialog leaves every field unchanged.
            if (openFileDlg.ShowDialog() == DialogResult.Cancel) return;

            FileInfo finfo = new FileInfo(openFileDlg.FileName);
            // Files larger than this byte count are refused with a warning, and nothing is
            // changed.
            if (finfo.Length > 1048567)
            {
                UMessageBox.Waring(Properties.Resources.H_251);
                return;
            }

            // Reading the bytes first and copying into a new Bitmap lets both streams be released;
            // an image created by Image.FromStream needs its stream kept open.
            byte[] tmpByte = File.ReadAllBytes(openFileDlg.FileName);
            using (MemoryStream memoryStream = new MemoryStream(tmpByte))
            {
                using (Image loadedImage = Image.FromStream(memoryStream))
                {
                    this.m_SourceImage = new Bitmap(loadedImage);
                }
                // Scaled against the panel size; m_SourceImage stays full size for the preview.
                this.m_ZoomImage = ImageZoom.ZoomAuto(m_SourceImage, this.t_pl_Image.Width, this.t_pl_Image.Height);

                // E.g. a 1316 px wide source shown 329 px wide gives 4.0; an image that was not
                // shrunk keeps 1.
                if (m_ZoomImage.Width >= m_SourceImage.Width) this.m_ZoomMultiple = 1.0f;
                else m_ZoomMultiple = (float)m_SourceImage.Width / (float)m_ZoomImage.Width;

                // This translucent backdrop being non-null is what enables painting and mouse
                // handling in the panel.
                this.m_ZoomImageFuzzy = ImageEffect.GetTranslucenceEffect(m_ZoomImage, 60);
            }
        }

        /// <summary>
        /// 获取绘制左边
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private int GetDrawLeft(MouseEventArgs e)
        {
            // The left edge keeps the grab distance stored in MouseDown.
            int x = e.Location.X - this.m_SelectedOffsetX;

            // When the frame is wider than the image, horizontal moves are ignored.
            if (this.m_ZoomImageFuzzy.Width < this.m_ImageRect.Width) x = this.m_ImageRect.Left;
            else
            {
                // The lower bound is the image's left edge plus 1. On the right the test lets the
                // frame reach 2 px past the image edge, but a clamped frame lands 2 px inside it:
                // with offset 10, width 300 and frame 96, x 5 becomes 11, x 214 stays, and x 220
                // becomes 212.
                if (x < this.m_ImageOffsetX + 1) x = this.m_ImageOffsetX + 1;
                if (x + this.m_ImageRect.Width > this.m_ZoomImageFuzzy.Width + this.m_ImageOffsetX + 2)
                    x = this.m_ZoomImageFuzzy.Width + this.m_ImageOffsetX - this.m_ImageRect.Width - 2;
            }

            return x;
        }

        /// <summary>
        /// 获取绘制顶边
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private int GetDrawTop(MouseEventArgs e)
        {
            // The top edge keeps the grab distance stored in MouseDown.
            int y = e.Location.Y - this.m_SelectedOffsetY;

            // When the frame is taller than the image, vertical moves are ignored.
            if (this.m_ZoomImageFuzzy.Height < this.m_ImageRect.Height)
                y = this.m_ImageRect.Top;
            else
            {
                // The allowed span runs from the image top (at least 1) down to the image bottom
                // or the panel's last row, whichever is smaller.
                int top = this.m_ImageOffsetY;
                if (top < 1) top = 1;

                int bottom = this.t_pl_Image.Height - 1;
                if (this.m_ImageOffsetY + this.m_ZoomImageFuzzy.Height < bottom)
                    bottom = this.m_ImageOffsetY + this.m_ZoomImageFuzzy.Height;

                // The bottom clamp runs before the top clamp, so the top wins if both apply; e.g.
                // offset 23, image 200 high and panel 246 give a bottom of 223, so a 96 px frame's
                // top stays within 23..127.
                if (y + this.m_ImageRect.Height > bottom) y = bottom - this.m_ImageRect.Height;
                if (y < top) y = top;
            }

            return y;
        }

        /// <summary>
        /// 更新选择的图片
        /// </summary>
        private void UpdateLocalUser()
        {
            BUserManage userManage = new BUserManage();
            this.m_CurrentUser.HeadPortrait = this.m_SelectedBitmap;
            // m_ModifySign is assigned only in UpdateRemoteAccountImage; while it is empty, the
            // user's existing ModifySign is kept.
            if (string.IsNullOrEmpty(this.m_ModifySign) == false) this.m_CurrentUser.ModifySign = this.m_ModifySign;
            userManage.UpdateUser(this.m_CurrentUser);
        }

        /// <summary>
        /// 创建选中的Bitmap
        /// </summary>
        /// <returns></returns>
        private Bitmap CreateSelectedBitmap()
        {
            // Copies the m_DrawImageRect region of m_ZoomImage scaled to fill 180×180; that region
            // is the one from the last panel paint, or the whole image after a system image click.
            Rectangle newRect = new Rectangle(0, 0, 180, 180);
            Bitmap newBitmap = new Bitmap(180, 180);
            Graphics g = Graphics.FromImage(newBitmap);
            g.DrawImage(this.m_ZoomImage, newRect, this.m_DrawImageRect, GraphicsUnit.Pixel);

            return newBitmap;
        }

        /// <summary>
        /// 更新远程帐号图像
        /// </summary>
        private void UpdateRemoteAccountImage()
        {
            // Encoded as PNG bytes for the remote request, while the bitmap itself is kept for the
            // local save after success.
            this.m_SelectedBitmap = this.CreateSelectedBitmap();

            byte[] headPortrait = null;
            using (MemoryStream stream = new MemoryStream())
            {
                this.m_SelectedBitmap.Save(stream, ImageFormat.Png);
                headPortrait = stream.ToArray();
            }

            using (MemoryStream stream = new MemoryStream(headPortrait))
            {
                Bitmap image = new Bitmap(stream);
            }

            // A fresh id is sent with the request and stored on the local user only after the
            // server accepts it.
            this.m_ModifySign = LocalCodeManage.CreateUUID();

            AccountFactory factory = new AccountFactory();
            // The result arrives through the RemoteAccountImageResponse callback; the password
            // comes from the global InitMonitoring.AccountInfo.
            factory.UpdateAccount(new Monitoring.Model.Account.MAccountUpdate()
            {
                AccountName = this.m_CurrentUser.CloudAccount,
                LocalUserId = this.m_CurrentUser.UserId,
                UpdateType = Monitoring.Model.UpdateTypes.设置头像,
                AccountPassword = InitMonitoring.AccountInfo.AccountPassword,
                HeadPortrait = headPortrait,
                ModifySign = this.m_ModifySign,
            }, new CommResponseEventHandle(RemoteAccountImageResponse));
        }

        /// <summary>
        /// 远程帐号图像更新响应
        /// </summary>
        /// <param name="model"></param>
        private void RemoteAccountImageResponse(MCommResponse model)
        {
            // Everything that touches controls is inside this delegate so that Invoke can run it
            // on the form's thread.
            AnonymityEventHandle handle = delegate
            {
                this.t_pgp_Wait.Visible = false;
                // Only result code "0" counts as success; any other code shows the server's
                // description and leaves the form open with the wait panel hidden.
                if (model.IsException) UMessageBox.Exception(model.ExceptionInfo);
                else if (model.ResultCode != SuccessResultCode) UMessageBox.Waring(model.ResultDesc);
                else this.AfterUpdateInfoSuccess();
            };

            // If the form's handle is not created, the response is dropped: no message and no
            // local save.
            if (this.Created) this.Invoke(handle);
        }

        /// <summary>
        /// 修改完成
        /// </summary>
        private void AfterUpdateInfoSuccess()
        {
            // Load or create the per-login portrait record that RefreshHeadPortraits reads, then
            // store the new bitmap in it.
            string userLoginId = ManageConfig.GetUserLoginId();
            MUserHeadPortrait userHeadPortrait = DataAccess.LocalConfigHelper.GetModel<MUserHeadPortrait>(userLoginId);
            if (userHeadPortrait == null)
            {
                userHeadPortrait = new MUserHeadPortrait(true);
                userHeadPortrait.UserId = userLoginId;
            }

            userHeadPortrait.HeadPortrait = this.m_SelectedBitmap;
            DataAccess.LocalConfigHelper.UpdateModel(userHeadPortrait);

            // Then copy the portrait and modify sign onto the local user record, so both stores
            // match.
            this.m_CurrentUser.ModifySign = this.m_ModifySign;
            this.m_CurrentUser.HeadPortrait = this.m_SelectedBitmap;
            BUserManage userManage = new BUserManage();
            userManage.UpdateUser(this.m_CurrentUser);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion ====  头像设置  ====

        #region ====  系统头像  ====

        /// <summary>
        /// 加载系统头像
        /// </summary>
        private void LoadSystemImageList()
        {
            // The SQL text comes from resources; a null or empty result leaves the grid empty.
            string strSql = Properties.Resources.H_252;
            List<MSystemHead> imageCollection = DataAccess.LocalDefaultHelper.GetList<MSystemHead>(strSql);
            if (imageCollection == null || imageCollection.Count == 0) return;

            // Three columns, 80 px apart horizontally and 87 px vertically, plus a 2 px margin:
            // item 4 (zero-based) lands at column 1, row 1, i.e. (82,89).
            int row = 0;
            int col = 0;
            foreach (MSystemHead model in imageCollection)
            {
                PictureBox picBox = new PictureBox();
                picBox.AutoSize = false;
                picBox.Size = new Size(75, 82);
                picBox.SizeMode = PictureBoxSizeMode.StretchImage;
                picBox.BorderStyle = BorderStyle.FixedSingle;
                picBox.Image = model.HeadPortrait;
                picBox.Cursor = Cursors.Hand;
                // Each click hands the box's image to SystemImage_MouseClick.
                picBox.MouseClick += SystemImage_MouseClick;

                picBox.Location = new Point((col) * 80 + 2, (row) * 87 + 2);

                // After the third column the layout wraps to the next row, and the panel's
                // AutoScroll lets further rows scroll into view.
                if (col == 2)
                {
                    row++;
                    col = 0;
                }
                else
                {
                    col++;
                }

                this.t_pnl_imgList.Controls.Add(picBox);
            }
        }
        #endregion ====  系统头像  ====

        /// <summary>
        /// 设置选中图形的光标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void SetSelectedShapesCursor(int x, int y)
        {
            // Records the hit-test result for MouseDown and MouseMove and shows the matching move
            // or resize cursor.
            this.m_CursorType = this.GetNormalCursorType(x, y);
            switch (this.m_CursorType)
            {
                case CursorPositionTypes.SizeAll:
                    t_pl_Image.Cursor = Cursors.SizeAll;
                    break;
                case CursorPositionTypes.RightBottom:
                    t_pl_Image.Cursor = Cursors.SizeNWSE;
                    break;
                case CursorPositionTypes.Bottom:
                    t_pl_Image.Cursor = Cursors.SizeNS;
                    break;
                case CursorPositionTypes.Right:
                    t_pl_Image.Cursor = Cursors.SizeWE;
                    break;
                default:
                    t_pl_Image.Cursor = Cursors.Default;
                    break;
            }
        }

        /// <summary>
        /// 获取普通的光标类型
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private CursorPositionTypes GetNormalCursorType(int x, int y)
        {
            // Order matters: corner, then bottom edge, then right edge, then interior, all based
            // on m_SelectedRect from the last panel paint. With Right and Bottom both 107:
            // (106,106) is the corner, (50,107) the bottom edge, (107,50) the right edge, and
            // (50,50) the interior.
            if (this.IsCornerCatchCursor(x, y, this.m_SelectedRect.Right, this.m_SelectedRect.Bottom))
            {
                return CursorPositionTypes.RightBottom;
            }
            else if (x > this.m_SelectedRect.Left && x < this.m_SelectedRect.Right && (y > this.m_SelectedRect.Bottom - 2 && y <= this.m_SelectedRect.Bottom))
            {
                return CursorPositionTypes.Bottom;
            }
            else if (x > this.m_SelectedRect.Right - 2 && x <= this.m_SelectedRect.Right && (y > this.m_SelectedRect.Top && y < this.m_SelectedRect.Bottom))
            {
                return CursorPositionTypes.Right;
            }
            else if (this.m_SelectedRect.Contains(x, y)) return CursorPositionTypes.SizeAll;

            // Outside the frame, MouseDown ignores the press.
            return CursorPositionTypes.None;
        }

        /// <summary>
        /// 是否为边角光标
        /// </summary>
        /// <param name="mouseX"></param>
        /// <param name="mouseY"></param>
        /// <param name="targetX"></param>
        /// <param name="targetY"></param>
        /// <returns></returns>
        private bool IsCornerCatchCursor(int mouseX, int mouseY, int targetX, int targetY)
        {
            // True within 1 px of the target point in both directions, a 3×3 square.
            if (mouseX > targetX - 2 && mouseX < targetX + 2 && mouseY > targetY - 2 && mouseY < targetY + 2) return true;
            return false;
        }

        #endregion ========  方法  ========

        #region ========  设计器  ========

        /// <summary>
        /// Releases the designer container when disposing, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the t_pl_Image position and size here match the 2 px border rectangle
        /// built in FrmHeadPortrait_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.t_btn_Enter = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);
            this.uLabel1 = new ULabel(this.components);
            this.t_pl_Image = new UPanel(this.components);
            this.t_pgp_Wait = new UProgressPanel();
            this.uLabel2 = new ULabel(this.components);
            this.uLabel3 = new ULabel(this.components);
            this.t_btn_Select = new UButton(this.components);
            this.uLabel4 = new ULabel(this.components);
            this.t_pnl_imgList = new UPanel(this.components);
            this.SuspendLayout();
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = Color.Transparent;
            this.t_btn_Enter.Location = new Point(481, 411);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new Size(65, 23);
            this.t_btn_Enter.TabIndex = 14;
            this.t_btn_Enter.Text = "OK";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new EventHandler(this.t_btn_Enter_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = Color.Transparent;
            this.t_btn_Cancel.Location = new Point(554, 411);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new Size(65, 23);
            this.t_btn_Cancel.TabIndex = 15;
            this.t_btn_Cancel.Text = "Cancel";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new EventHandler(this.t_btn_Cancel_Click);
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = Color.Transparent;
            this.uLabel1.Font = new Font("Microsoft YaHei", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uLabel1.ForeColor = Color.FromArgb(64, 64, 64);
            this.uLabel1.Location = new Point(18, 49);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new Size(65, 20);
            this.uLabel1.TabIndex = 32;
            this.uLabel1.Text = "Preview";
            // 
            // t_pl_Image
            // 
            this.t_pl_Image.Location = new Point(290, 153);
            this.t_pl_Image.Name = "t_pl_Image";
            this.t_pl_Image.Size = new Size(329, 246);
            this.t_pl_Image.TabIndex = 35;
            this.t_pl_Image.Paint += new PaintEventHandler(this.t_pl_Image_Paint);
            this.t_pl_Image.MouseDown += new MouseEventHandler(this.t_pl_Image_MouseDown);
            this.t_pl_Image.MouseMove += new MouseEventHandler(this.t_pl_Image_MouseMove);
            this.t_pl_Image.MouseUp += new MouseEventHandler(this.t_pl_Image_MouseUp);
            // 
            // t_pgp_Wait
            // 
            this.t_pgp_Wait.BackColor = Color.White;
            this.t_pgp_Wait.BorderStyle = BorderStyle.FixedSingle;
            this.t_pgp_Wait.Description = "Saving, please wait...";
            this.t_pgp_Wait.DescriptionFont = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.t_pgp_Wait.Location = new Point(168, 192);
            this.t_pgp_Wait.MaximumSize = new Size(600, 86);
            this.t_pgp_Wait.MinimumSize = new Size(260, 64);
            this.t_pgp_Wait.Name = "t_pgp_Wait";
            this.t_pgp_Wait.Size = new Size(300, 64);
            this.t_pgp_Wait.TabIndex = 37;
            this.t_pgp_Wait.Title = "";
            this.t_pgp_Wait.TitleFont = new Font("SimSun", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.t_pgp_Wait.Visible = false;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = Color.Transparent;
            this.uLabel2.Font = new Font("Microsoft YaHei", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uLabel2.ForeColor = Color.FromArgb(64, 64, 64);
            this.uLabel2.Location = new Point(283, 49);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new Size(79, 20);
            this.uLabel2.TabIndex = 38;
            this.uLabel2.Text = "Custom image";
            // 
            // uLabel3
            // 
            this.uLabel3.BackColor = Color.Transparent;
            this.uLabel3.Font = new Font("Microsoft YaHei", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uLabel3.ForeColor = SystemColors.ControlDarkDark;
            this.uLabel3.Location = new Point(285, 72);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new Size(220, 37);
            this.uLabel3.TabIndex = 39;
            this.uLabel3.Text = "Select an image, then drag the frame to choose the area.";
            // 
            // t_btn_Select
            // 
            this.t_btn_Select.BackColor = Color.Transparent;
            this.t_btn_Select.Location = new Point(288, 115);
            this.t_btn_Select.Name = "t_btn_Select";
            this.t_btn_Select.Size = new Size(75, 23);
            this.t_btn_Select.TabIndex = 40;
            this.t_btn_Select.Text = "Select...";
            this.t_btn_Select.UseVisualStyleBackColor = false;
            this.t_btn_Select.Click += new EventHandler(this.t_btn_Select_Click);
            // 
            // uLabel4
            // 
            this.uLabel4.AutoSize = true;
            this.uLabel4.BackColor = Color.Transparent;
            this.uLabel4.Font = new Font("Microsoft YaHei", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uLabel4.ForeColor = Color.FromArgb(64, 64, 64);
            this.uLabel4.Location = new Point(18, 284);
            this.uLabel4.Name = "uLabel4";
            this.uLabel4.Size = new Size(65, 20);
            this.uLabel4.TabIndex = 41;
            this.uLabel4.Text = "System images";
            // 
            // t_pnl_imgList
            // 
            this.t_pnl_imgList.AutoScroll = true;
            this.t_pnl_imgList.Location = new Point(21, 315);
            this.t_pnl_imgList.Name = "t_pnl_imgList";
            this.t_pnl_imgList.Size = new Size(260, 92);
            this.t_pnl_imgList.TabIndex = 42;
            // 
            // FrmHeadPortrait
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(637, 449);
            this.Controls.Add(this.t_pnl_imgList);
            this.Controls.Add(this.uLabel4);
            this.Controls.Add(this.t_btn_Select);
            this.Controls.Add(this.uLabel3);
            this.Controls.Add(this.uLabel2);
            this.Controls.Add(this.t_pgp_Wait);
            this.Controls.Add(this.t_pl_Image);
            this.Controls.Add(this.uLabel1);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Name = "FrmHeadPortrait";
            this.Text = "Head portrait";
            this.Load += new EventHandler(this.FrmHeadPortrait_Load);
            this.Paint += new PaintEventHandler(this.FrmHeadPortrait_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion ====  设计器  ====
    }
}
