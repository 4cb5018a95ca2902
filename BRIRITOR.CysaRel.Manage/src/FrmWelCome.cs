/*
 * Shows a borderless splash form and applies the theme's images when it loads. Once the form is
 * shown, it runs the runtime setup and then the business add-in setup on a background thread. The
 * form closes with OK or Cancel, marshalled back to the UI thread. The caller must set FlowParam,
 * DefineLogin, RunParamsInit and OnBizAddInInit before showing the form, and then reads
 * DialogResult to learn whether both steps succeeded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Manage.UserLogin;

namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 欢迎界面
    /// </summary>
    internal class FrmWelCome : Form
    {
        private IContainer components = null;
        private Panel t_pl_Image;
        private PictureBox t_pb_Roll;

        /// <summary>
        /// 流程参数
        /// </summary>
        public MFlowDefine FlowParam { get; set; }

        /// <summary>
        /// 登录参数
        /// </summary>
        public MStartCache DefineLogin { get; set; }

        /// <summary>
        /// 系统运行时事件
        /// </summary>
        public AddInInitEventHandle RunParamsInit { get; set; }
        /// <summary>
        /// 业务系统事件
        /// </summary>
        public AddInBizInitEventHanle OnBizAddInInit { get; set; }

        /// <summary>
        /// 欢迎界面
        /// </summary>
        public FrmWelCome()
        {
            InitializeComponent();
        }

        private void FrmWelCome_Load(object sender, EventArgs e)
        {
            try
            {
                #region 初始化欢迎界面
                // Theme images replace the designer resource images only when set, so a null keeps
                // the default picture.
                if(FlowParam.StartThemeManager.WelcomeFormBackground != null)
                    t_pl_Image.BackgroundImage = FlowParam.StartThemeManager.WelcomeFormBackground;
                if(FlowParam.StartThemeManager.WelcomeFormRoll != null)
                    t_pb_Roll.Image = FlowParam.StartThemeManager.WelcomeFormRoll;
                #endregion
            }
            catch (Exception ex) { UMessageBox.Exception(ex); }
        }

        private void FrmWelCome_Shown(object sender, EventArgs e)
        {
            // A separate thread keeps the splash painting while initialization blocks; Start gets
            // no argument, so myParam is null.
            Thread thread = new Thread(InitializationsProcedures);
            thread.Start();
        }

        /// <summary>
        /// 系统初始化流程
        /// </summary>
        private void InitializationsProcedures(object myParam)
        {
            try
            {
                // The business add-in step runs only if the runtime step returns true; false
                // closes the form with Cancel at once.
                bool result = RunParamsInit(this,DefineLogin);
                if(!result)
                {
                    CloseForm(false);
                    return;
                }
                result = OnBizAddInInit();
                // The result is OK only when both steps returned true.
                CloseForm(result);
            }
            catch (Exception ex)
            {
                AnonymityEventHandle ah = () =>
                {
                    UMessageBox.Exception(ex);
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;this.Close();
                };
                // Form members are changed only on the UI thread through Invoke; if the form is
                // not created, the error is neither shown nor closes the form.
                if (this.Created)this.Invoke(ah);
            }
        }

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        private void CloseForm(bool myResult)
        {
            AnonymityEventHandle ah = () =>
            {
                this.DialogResult = myResult ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            };
            // Invoke blocks this worker thread until the form has set its result and closed.
            if (this.Created) this.Invoke(ah);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmWelCome));
            this.t_pl_Image = new Panel();
            this.t_pb_Roll = new PictureBox();
            this.t_pl_Image.SuspendLayout();
            ((ISupportInitialize)(this.t_pb_Roll)).BeginInit();
            this.SuspendLayout();
            // 
            // t_pl_Image
            // 
            this.t_pl_Image.BackColor = Color.White;
            this.t_pl_Image.BackgroundImage = (Image)resources.GetObject("t_pl_Image.BackgroundImage");
            this.t_pl_Image.BackgroundImageLayout = ImageLayout.None;
            this.t_pl_Image.Controls.Add(this.t_pb_Roll);
            this.t_pl_Image.Dock = DockStyle.Fill;
            this.t_pl_Image.Location = new Point(0, 0);
            this.t_pl_Image.Name = "t_pl_Image";
            this.t_pl_Image.Size = new Size(426, 279);
            this.t_pl_Image.TabIndex = 5;
            // 
            // t_pb_Roll
            // 
            this.t_pb_Roll.BackColor = Color.Transparent;
            this.t_pb_Roll.Image = (Image)resources.GetObject("t_pb_Roll.Image");
            this.t_pb_Roll.Location = new Point(1, 184);
            this.t_pb_Roll.Name = "t_pb_Roll";
            this.t_pb_Roll.Size = new Size(424, 42);
            this.t_pb_Roll.TabIndex = 0;
            this.t_pb_Roll.TabStop = false;
            // 
            // FrmWelCome
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(426, 279);
            this.Controls.Add(this.t_pl_Image);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmWelCome";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new EventHandler(this.FrmWelCome_Load);
            this.Shown += new EventHandler(this.FrmWelCome_Shown);
            this.t_pl_Image.ResumeLayout(false);
            ((ISupportInitialize)(this.t_pb_Roll)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
