/*
 * A Windows Forms control that shows a one-line note: an optional icon on the left, then the text,
 * over a background image taken from the current skin. The constructor loads a default icon from
 * the skin, and the Load handler sets the background. Setting Text or Image calls Invalidate, so
 * OnPaint redraws with the new value. Double-clicking opens a modal dialog showing the full text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using BRIRITOR.UStyle.StyleManage;
using System.Drawing.Drawing2D;


namespace BRIRITOR.UStyle
{
    [ToolboxBitmap(typeof(ToolTip))]
    public class UNotePanel : UUserControl, IUStyle
    {
        /// <summary>
        /// Starts equal to the DefaultValue declared on Text, so the designer treats an unchanged
        /// note as default.
        /// </summary>
        string m_Text = "提示信息";
        Image m_Image = null;
        #region Designer
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UNotePanel; }
        } 
        #endregion


        public UNotePanel():base()
        {
            InitializeComponent();
            // The skin icon is only the initial value; assigning Image replaces it, and null hides
            // the icon.
            m_Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.NotePanel_Icon);//默认的图象
            BControlSecurity.ValidateLicense();
        }
        #region 属性设置
        [Category("UStyle控件集"), Localizable(true), Description("定义提示控件的提示信息"), DefaultValue("提示信息")]
        public string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
                Invalidate();
            }
        }
        [Category("UStyle控件集"), Localizable(true), Description("定义提示控件的图标"), DefaultValue(typeof(Image), "Properties.ResourcesEx.DefauleNote")]
        public Image Image
        {
            get
            {
                return m_Image;
            }
            set
            {
                m_Image = value;
                Invalidate();
            }
        }
        #endregion 属性结束

        
       

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;//图象质量(抗锯齿)
            // Text box is fixed at 16 px high, so one line: for a 475x28 control it is
            // y=(28-16)/2+2=8, width 475-50=425.
            Rectangle rt = new Rectangle(10, ((this.Height - 16) / 2) + 2, this.Width - 50, 16);
            if (m_Image != null)
            {
                // A 16 px icon pushes the text start from x=10 to 10+16+10=36.
                rt.X += m_Image.Width + 10;//向右偏移
                // The icon is drawn at its own size, vertically centred, 10 px from the left edge.
                Rectangle rt2 = new Rectangle(10, (this.Height - m_Image.Height) / 2, m_Image.Width, m_Image.Height);
                g.DrawImage(m_Image, rt2, new Rectangle(0, 0, m_Image.Width, m_Image.Height), GraphicsUnit.Pixel);
            }
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Near;
            // Text that overflows the box ends in an ellipsis instead of being cut mid-character.
            format.Trimming = StringTrimming.EllipsisCharacter;
            g.DrawString(Text, Font, new SolidBrush(ForeColor), rt, format);
        }

        private void UNotePanel_Load(object sender, EventArgs e)
        {
                this.BackgroundImage =   SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.NotePanel_BackGround);
        }

        private void UNotePanel_DoubleClick(object sender, EventArgs e)
        {
            // The dialog receives the untrimmed Text, so a note shortened by the ellipsis can be
            // read whole; ShowDialog blocks until it closes.
            UStyle.BaseForm.UNoteDetailForm uNoteDetailForm = new UStyle.BaseForm.UNoteDetailForm(this.Text);
            uNoteDetailForm.ShowDialog();
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UNotePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Name = "UNotePanel";
            this.Size = new System.Drawing.Size(475, 28);
            this.Load += new EventHandler(UNotePanel_Load);
            this.DoubleClick += new EventHandler(UNotePanel_DoubleClick);
            this.ResumeLayout(false);

        }
        #endregion

        bool IUStyle.Focus()
        {
            // Forwards to Control.Focus and returns whether the control took focus.
            return this.Focus();
        }

    }
}
