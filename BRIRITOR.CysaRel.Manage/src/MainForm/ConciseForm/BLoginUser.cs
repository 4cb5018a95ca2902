/*
 * Draws the signed-in user's avatar on a host control and reacts to clicks on it. Assigning
 * CurrentForm hooks that control's Paint and MouseClick events, and Init places the avatar, starts
 * loading the image and subscribes to user changes. Each loaded bitmap is stored in
 * m_UserHeadPortrait and a repaint is marshalled to the control's thread. The paint handler draws
 * the selection outline, then the round or square frame, then the image. IsClickUserHeadPortrait
 * sets the selected flag that both painting and the click handler read, so the host must call it
 * before a click is handled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.Common.Drawing;
using BRIRITOR.UStyle.Model;
using System.Drawing.Drawing2D;

namespace BRIRITOR.CysaRel.Manage.MainForm.ConciseForm
{
    /// <summary>
    /// 用户信息处理
    /// </summary>
    internal class BLoginUser
    {
        #region ===变量====
        /// <summary>
        /// Side length in pixels used for both the width and the height of the avatar box, read
        /// once in the constructor.
        /// </summary>
        private readonly int IMAGE_WHIDTH;

        //个人头像信息
        private Bitmap m_UserHeadPortrait = null;    
        //当前窗体，用于刷新
        private Control m_CurrentForm = null;
        //头像相关
        private Point m_ImagePost;
        /// <summary>
        /// Bounds of the avatar frame and the hit-test area for clicks; m_ImagePost is its top-left
        /// corner, where the bitmap is drawn.
        /// </summary>
        private Rectangle m_ImageRect;
        /// <summary>
        /// Ellipse inscribed in m_ImageRect, used as the clip region in round style.
        /// </summary>
        private GraphicsPath m_GraphicsPath;
        private Pen m_ImagePen;
        //选中格式相关
        private Rectangle m_SelectedRect;
        private Pen m_SelectedImagePen;
        /// <summary>
        /// Set by the hit test in IsClickUserHeadPortrait and read by both the paint and click
        /// handlers.
        /// </summary>
        private bool m_IsShowSelectedRect;

        /// <summary>
        /// Supplies the bitmap: through a callback in AnycAccountInfo, and synchronously after the
        /// profile dialog.
        /// </summary>
        private BHeadPortrait m_UserImageManger;
        #endregion

        #region ====构造函数====

        public BLoginUser()
        {
            IMAGE_WHIDTH =  ManageConfig.UserHeadSize;
            m_UserImageManger = new BHeadPortrait();
        }

        #endregion

        #region ====属性====
        /// <summary>
        /// 当前窗体，用于刷新
        /// </summary>
        public Control CurrentForm
        {
            get 
            {
                return m_CurrentForm;
            }
            set 
            {
                m_CurrentForm = value;
                // The value must be non-null, because the setter subscribes to its events straight
                // away.
                m_CurrentForm.Paint += new PaintEventHandler(m_CurrentForm_Paint);
                m_CurrentForm.MouseClick += new MouseEventHandler(m_CurrentForm_MouseClick);
            }
        }

        //是否显示鼠标选中头像的效果
        private bool IsShowSelectedRect
        {
            get
            {
                return m_IsShowSelectedRect;
            }
            set
            {
                // Repaints only when the flag actually changes, so repeated hit tests in the same
                // state cost nothing; this dereferences CurrentForm, so it must be set first.
                if (m_IsShowSelectedRect != value)
                    this.CurrentForm.Invalidate();
                m_IsShowSelectedRect = value;
            }
        }


        /// <summary>
        /// 在头像绘出之前调用
        /// </summary>
        public StyleDrawEventHandle BeforeDraw { set; get; }

        /// <summary>
        /// 状态是否是异常状态
        /// </summary>
        public bool IsUserException { set; get; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public Exception ExceptionInfo { set; get; }
        /// <summary>
        /// 头像样式
        /// </summary>
        public HeadPortraitTypes HeadPortraitType { set; get; } 

       
        #endregion

        #region ===方法====
        /// <summary>
        /// 初始化界面状态
        /// </summary>
        /// <param name="leftPos"></param>
        /// <param name="topPos"></param>
        public void Init(int leftPos = 20, int topPos = 12)
        {
            // Position is set before loading, because the load callback triggers a repaint at
            // m_ImagePost.
            ResetHeaderPost(leftPos, topPos);
            //绑定客户资料
            AnycAccountInfo();
            //重新绑定自定义信息发生变化的事件
            UserPersonalize.AfterUserChanged += UserPersonalize_AfterUserChanged;
        }

        
        /// <summary>
        /// 设置个人账户异常状态
        /// </summary>
        /// <param name="isException"></param>
        /// <param name="ex"></param>
        public void SetUserInfoState(bool isException,Exception ex)
        {
            ExceptionInfo =ex;
            // Only a change of state reloads the image, because the stored bitmap differs between
            // the two states; ExceptionInfo is updated on every call, so a click shows the latest
            // error.
            if (IsUserException!=isException)
            {
                IsUserException = isException;
                AnycAccountInfo();
            }

        }
        /// <summary>
        /// 判断点击的位置是否位于头像所在的行；
        /// </summary>
        /// <param name="myPoint"></param>
        /// <returns></returns>
        public bool IsClickUserHeadPortrait(Point myPoint)
        {
            // Tests the bounding square, so in round style the corners outside the circle also
            // count as hits.
            this.IsShowSelectedRect = m_ImageRect.Contains(myPoint);
            return this.IsShowSelectedRect;
        }

        /// <summary>
        /// 重置头像的展示位置
        /// </summary>
        public void ResetHeaderPost(int leftPos, int topPos)
        {
            // Pens and path are rebuilt on each call, so moving the avatar also moves the clip
            // ellipse.
            m_ImagePen = new Pen(Brushes.White, 2);
            m_ImagePost = new Point(leftPos, topPos);
            m_ImageRect = new Rectangle(leftPos, topPos, IMAGE_WHIDTH, IMAGE_WHIDTH);
            // Example: with left 20, top 12 and size 48, m_ImageRect is (20,12,48,48) and
            // m_SelectedRect is (19,11,50,50), one pixel larger on each side.
            m_SelectedRect = new Rectangle(leftPos - 1, topPos - 1, IMAGE_WHIDTH + 2, IMAGE_WHIDTH + 2);
            m_SelectedImagePen = new Pen(Brushes.YellowGreen, 4);
            m_GraphicsPath = new GraphicsPath();
            m_GraphicsPath.AddEllipse(m_ImageRect);
        }
        #endregion

        #region ===内部方法===
        /// <summary>
        /// 显示登录窗体，准备登录
        /// </summary>
        public void ShowLoginForm()
        {
            // Login is handed to ManageConfig.OnUserLogin.
            ManageConfig.OnUserLogin();
        }

        /// <summary>
        /// 获取用户资料信息
        /// </summary>
        private void AnycAccountInfo()
        {
            // The callback receives the bitmap and any load exception, and may run off the UI
            // thread, hence the Invoke below.
            m_UserImageManger.ReadHeadPortraitImage((BmpImage, myException) =>
                {
                    try
                    {
                        // In the exception state the bitmap is passed through
                        // ImageEffect.GetBAndWEffect with argument 2; otherwise it is stored as
                        // received.
                        if (IsUserException)
                            this.m_UserHeadPortrait = ImageEffect.GetBAndWEffect(BmpImage, 2);
                        else
                            this.m_UserHeadPortrait = BmpImage;
                        Action updateAc = () =>
                        {
                            this.CurrentForm.Invalidate();
                            if (myException != null)
                                UMessageBox.Exception(myException);
                        };
                        // Invoke needs a created handle, so without one the bitmap is only stored
                        // and appears at the next paint.
                        if (this.m_CurrentForm != null && this.m_CurrentForm.Created)
                            this.m_CurrentForm.Invoke(updateAc);
                    }
                    catch (Exception)
                    {
                    }
                });
        }
        /// <summary>
        /// 绘制头像
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_CurrentForm_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // BeforeDraw runs first, so anything it draws lies beneath the avatar.
                if (BeforeDraw != null)
                    BeforeDraw(e.Graphics);

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                //是否显示选中状态
                //画出头像的样式
                if (m_IsShowSelectedRect)
                {
                    // The selection outline is drawn before the frame and image, so they cover its
                    // inner part; other HeadPortraitType values draw no outline.
                    switch (this.HeadPortraitType)
                    {
                        case HeadPortraitTypes.Roundness:
                            e.Graphics.DrawEllipse(m_SelectedImagePen, m_SelectedRect);
                            break;
                        case HeadPortraitTypes.Square:
                            e.Graphics.DrawRectangle(m_SelectedImagePen, m_SelectedRect);
                            break;
                    } 
                }

                DrawUserImage(e.Graphics);
            }
            catch
            {
            }

        }


        /// <summary>
        /// 将个人头像画出来
        /// </summary>
        /// <param name="g"></param>
        private void DrawUserImage(Graphics g)
        {
            //先将头像画的样式绘制出
            switch (this.HeadPortraitType)
            {
                case HeadPortraitTypes.Roundness:
                    g.DrawEllipse(m_ImagePen, m_ImageRect);
                    // The clip stays on this Graphics for the rest of the handler, so the image
                    // drawn next is cut to the circle.
                    g.SetClip(m_GraphicsPath);
                    break;
                case HeadPortraitTypes.Square:
                    g.DrawRectangle(m_ImagePen, m_ImageRect);
                    break;
            }
            // The bitmap is null until the first load finishes; the frame is still drawn.
            if (m_UserHeadPortrait != null)
            {
                 // Drawn at a point rather than into m_ImageRect, so the image is not scaled to
                 // the box.
                 g.DrawImage(m_UserHeadPortrait, m_ImagePost);
            }

        }

        /// <summary>
        /// 单击头像，更新个人设置
        /// </summary>
        /// <param name="e"></param>
        void m_CurrentForm_MouseClick(object sender, MouseEventArgs e)
        {
            //只有选中头像的部分时，才触发
            if (!IsShowSelectedRect)
                return;

            // The handler does no hit test of its own; it relies on the flag set by the last
            // IsClickUserHeadPortrait call.
            try
            {
                // No user means login; otherwise the exception state shows the stored error, and
                // the normal state opens the profile dialog.
                if (UserPersonalize.UserInfo == null)
                {
                    ShowLoginForm();
                }
                else
                {
                    if (IsUserException)
                        UMessageBox.Error(ExceptionInfo.Message.ToString());
                    else
                        ShowUserInfo();

                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }

        }

        /// <summary>
        /// 修改个人的资料
        /// </summary>
        private void ShowUserInfo()
        {
            BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.IPersonInfo frm = null;
            // The FormManage.ReadCustomPersonForm hook may supply a custom form; a missing hook or
            // a null result falls back to FrmPersonInfo2.
            if (FormManage.ReadCustomPersonForm != null)
            {
 
                frm = FormManage.ReadCustomPersonForm(UserPersonalize.UserInfo);
                if (frm == null)
                    frm = new BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.FrmPersonInfo2();
            }
             
            else
                frm = new BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.FrmPersonInfo2();

            frm.LoadData(UserPersonalize.UserInfo);
            frm.ShowDialog();
            // After the modal dialog closes, the image is reloaded only if the portrait was
            // changed.
            if (!frm.IsUpdatePortrait) return;
            // This synchronous reload stores the bitmap as returned, without the IsUserException
            // conversion used in AnycAccountInfo.
            m_UserHeadPortrait = m_UserImageManger.ReadHeadPortraitImage();
            this.CurrentForm.Invalidate();
        }

        /// <summary>
        /// 个人资料发生变化时
        /// </summary>
        private void UserPersonalize_AfterUserChanged()
        {
            // Reloads the avatar whenever the personalised user info changes.
            AnycAccountInfo();
        }

        #endregion
    }
}
