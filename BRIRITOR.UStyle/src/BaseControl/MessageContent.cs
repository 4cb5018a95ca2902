/*
 * Lays out and paints the body of a message dialog. A SetMessageContent overload sizes the parent
 * form, stores the text, measures it into a text rectangle and shows the buttons for the message
 * type. OnPaint then draws the optional skin icon, the current message and an "(n/total)" counter.
 * When the parent form is non-modal and already visible, new messages are queued, and the up and
 * down buttons page through them. ParentForm must exist before either public overload is called,
 * because both resize it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.BaseControl
{
    
    /// <summary>
/// 自适应内容框控件
/// </summary>
[ToolboxBitmap(typeof(PictureBox))]

internal class MessageContent : UUserControl
{
    /// <summary>
    /// Cached once from the current skin's dialog image; an empty rectangle means not yet computed.
    /// </summary>
    private Rectangle m_ImageRectangle;
    private Rectangle m_TextRectangle;
    /// <summary>
    /// Holds the queued messages, and m_MessageIndex is the one shown; OnPaint indexes the list
    /// directly, so a SetMessageContent overload must run before the first paint.
    /// </summary>
    private List<string> m_MessageContent;
    private int m_MessageIndex;
    private MessageBoxTypes m_MessageBoxType;
    private StringFormat m_ContentFormat;
    private UMessageButton m_ButtonInstance;
    private UCheckBox m_CustomCheckBox;
    /// <summary>
    /// Holds the "(n/total)" label, which SetUpDownButton sets only when more than one message is
    /// queued; it is drawn only when not empty.
    /// </summary>
    private string m_CountString;
    /// <summary>
    /// Holds the dialog form sizes; Auto mode starts at the standard size and may switch to the big
    /// one.
    /// </summary>
    private static Size s_StandardSize;
    private static Size s_BigSize;
    private IContainer components = null;
    private UButton t_btnUp;
    private UButton t_btnDown;
    private ToolTip t_Tip;

    static MessageContent()
    {
        s_StandardSize = new Size(325, 159);
        s_BigSize = new Size(400, 159);
    }

    public MessageContent()
    {
        m_MessageIndex = 0;
        m_CountString = string.Empty;
        InitializeComponent();
        ShowIcon = true;
    }

    public bool ShowIcon { get; set; }

    public DialogSizes DialogSize { get; set; }

    private UMessageButton ButtonInstance
    {
        get
        {
            if (m_ButtonInstance == null)
            {
                m_ButtonInstance = new UMessageButton();
            }
            return m_ButtonInstance;
        }
    }

    /// <summary>
    /// Created on first access and added to Controls then, so even the overload that hides it
    /// creates it.
    /// </summary>
    private UCheckBox CustomCheckBox
    {
        get
        {
            if (m_CustomCheckBox == null)
            {
                m_CustomCheckBox = new UCheckBox();
                m_CustomCheckBox.AutoSize = true;
                m_CustomCheckBox.CheckedChanged += CustomCheckBox_CheckedChanged;
                this.Controls.Add(m_CustomCheckBox);
            }
            return m_CustomCheckBox;
        }
    }

    /// <summary>
    /// Alignment is copied from TextAlignment on first access only, so later changes to
    /// TextAlignment do not reach the cached format.
    /// </summary>
    private StringFormat ContentFormat
    {
        get
        {
            if (m_ContentFormat == null)
            {
                m_ContentFormat = new StringFormat();
                m_ContentFormat.Trimming = StringTrimming.EllipsisCharacter;
                m_ContentFormat.Alignment = TextAlignment;
                m_ContentFormat.LineAlignment = StringAlignment.Center;
            }
            return m_ContentFormat;
        }
    }

    public StringAlignment TextAlignment { get; set; }

    /// <summary>
    /// Placed at (30, 25) with the skin dialog image's size, and computed only once, so a later
    /// skin change is not picked up.
    /// </summary>
    private Rectangle ImageRectangle
    {
        get
        {
            if (m_ImageRectangle.IsEmpty)
            {
                m_ImageRectangle = new Rectangle(30, 25, SkinStyleManage.CurrentSkin.CurrentDialog.Width, SkinStyleManage.CurrentSkin.CurrentDialog.Height);
            }
            return m_ImageRectangle;
        }
    }

    public bool CustomCheckValue { get; set; }

    /// <summary>
    /// Clamps at the first message, then refreshes button states and the counter and repaints.
    /// </summary>
    private void t_btnUp_Click(object sender, EventArgs e)
    {
        if (!(m_MessageIndex - 1 < 0))
        {
            m_MessageIndex -= 1;
        }
        SetUpDownButton();
        this.Invalidate();
    }

    /// <summary>
    /// Clamps at the last message (Count - 1).
    /// </summary>
    private void t_btnDown_Click(object sender, EventArgs e)
    {
        if (m_MessageIndex + 1 < m_MessageContent.Count)
        {
            m_MessageIndex += 1;
        }
        SetUpDownButton();
        this.Invalidate();
    }

    private void CustomCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        this.CustomCheckValue = this.CustomCheckBox.Checked;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (this.ShowIcon)
        {
            SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentDialog, this.ImageRectangle, (int)m_MessageBoxType);
        }
        e.Graphics.DrawString(m_MessageContent[m_MessageIndex], this.Font, Brushes.Black, m_TextRectangle, ContentFormat);
        if (!string.IsNullOrEmpty(m_CountString))
        {
            // The counter sits at x = 4, 10 pixels below the up button's top.
            e.Graphics.DrawString(m_CountString, this.Font, Brushes.Black, 4f, this.t_btnUp.Top + 10);
        }
    }

    /// <summary>
    /// The form size is chosen before the text is measured, because SetShowContentRectangle reads
    /// ParentForm.Size to decide whether to widen. The order is: store the message, lay out the
    /// text, then set button states and buttons.
    /// </summary>
    public void SetMessageContent(string showContent, MessageBoxTypes messageType, bool singleMode = false, bool createButton = true)
    {
        m_CountString = string.Empty;
        m_MessageBoxType = messageType;
        CustomCheckBox.Visible = false;
        switch (this.DialogSize)
        {
            case DialogSizes.Standard:
                this.ParentForm.Size = s_StandardSize;
                break;
            case DialogSizes.Wide:
                this.ParentForm.Size = s_BigSize;
                break;
            case DialogSizes.Auto:
                this.ParentForm.Size = s_StandardSize;
                break;
        }
        bool parentModal;
        SetMessageContent(showContent, out parentModal, singleMode);
        SetShowContentRectangle(messageType);
        SetUpDownButton();
        if (createButton)
        {
            UButton[] showButtons = GetShowButtons(messageType);
            ButtonInstance.SetButtonLocation(this, showButtons);
        }
        // Paging buttons are made visible only for a non-modal form that holds more than one
        // message.
        if (!parentModal && m_MessageContent.Count > 1)
        {
            this.t_btnUp.Visible = true;
            this.t_btnDown.Visible = true;
        }
    }

    /// <summary>
    /// Variant with a check box in the bottom-left corner; its Checked state is copied back into
    /// CustomCheckValue.
    /// </summary>
    public void SetMessageContent(string showContent, MessageBoxTypes messageType, string checkText)
    {
        m_CountString = string.Empty;
        m_MessageBoxType = messageType;
        this.ParentForm.Size = s_StandardSize;
        CustomCheckBox.Visible = true;
        CustomCheckBox.Text = checkText;
        CustomCheckBox.Checked = CustomCheckValue;
        int margin = 15;
        int buttonLeft = this.CustomCheckBox.Right + margin;
        UButton[] showButtons = GetShowButtons(messageType);
        int buttonsWidth = 0;
        for (int i = 0; i < showButtons.Length; i++)
        {
            buttonsWidth += showButtons[i].Width;
        }
        // Buttons go beside the check box only if they start left of the centred position.
        // Example: Width 377, buttons 150 wide in total, check box Right 80 gives buttonLeft 95,
        // which is less than (377 - 150) / 2 = 113, so they go beside it.
        bool buttonsBesideCheckBox = buttonLeft < (Width - buttonsWidth) / 2;
        if (buttonsBesideCheckBox)
        {
            int buttonsRight = ButtonInstance.SetButtonLocation(buttonLeft, showButtons);
            // The form width is fitted to the last button's right edge plus 35.
            this.ParentForm.Width = buttonsRight + 35;
        }
        else
        {
            ButtonInstance.SetButtonLocation(this, showButtons);
        }
        bool parentModal;
        SetMessageContent(showContent, out parentModal, false);
        SetShowContentRectangle(messageType);
        // Placed using Bottom as it stands after the content-sizing step.
        this.CustomCheckBox.Location = new Point(margin, Bottom - 27);
        if (buttonsBesideCheckBox)
        {
            // Repositions the buttons from buttonLeft + margin with a 7-pixel gap, replacing the
            // positions from SetButtonLocation.
            int buttonX = buttonLeft + margin;
            foreach (UButton current in showButtons)
            {
                current.Location = new Point(buttonX, Bottom - 30);
                buttonX += current.Width + 7;
            }
        }
    }

    /// <summary>
    /// With no form or a modal form, the list is reset to this one message. On a visible non-modal
    /// form, the message is appended and shown, unless singleMode restarts the list. On a hidden
    /// non-modal form, the list is reset. parentModal is reported as true when there is no form.
    /// </summary>
    private void SetMessageContent(string myMessage, out bool parentModal, bool singleMode)
    {
        parentModal = true;
        Form form = FindForm();
        if (form != null)
        {
            parentModal = form.Modal;
        }
        if (form == null || form.Modal)
        {
            m_MessageContent = new List<string>();
            m_MessageContent.Add(myMessage);
            m_MessageIndex = 0;
        }
        else
        {
            if (Visible)
            {
                if (m_MessageContent == null || singleMode)
                {
                    m_MessageContent = new List<string>();
                }
                m_MessageContent.Add(myMessage);
                m_MessageIndex = m_MessageContent.Count - 1;
            }
            else
            {
                m_MessageContent = new List<string>();
                m_MessageContent.Add(myMessage);
                m_MessageIndex = 0;
            }
        }
    }

    private void ResetTextRectangle(MessageBoxTypes messageType)
    {
        // Enter dialogs reserve 40 pixels below the text and the others 60. Example: Height 146
        // gives 106 or 86.
        int textHeight = messageType == MessageBoxTypes.Enter ? Height - 40 : Height - 60;
        if (ShowIcon)
        {
            // With an icon, the text starts at x = 80 to leave the icon column free.
            m_TextRectangle = new Rectangle(80, 16, Width - 100, textHeight);
        }
        else
        {
            m_TextRectangle = new Rectangle(16, 8, Width - 32, textHeight);
        }
    }

    /// <summary>
    /// Only Auto mode goes past the reset. If the message measured on one line is wider than the
    /// text rectangle at standard size, the form switches to the big size and the rectangle is
    /// recomputed. The wrapped height then sets the form height as text height + 120.
    /// </summary>
    private void SetShowContentRectangle(MessageBoxTypes messageType)
    {
        ResetTextRectangle(messageType);
        if (DialogSize != DialogSizes.Auto)
        {
            return;
        }
        SizeF sizeF = base.CreateGraphics().MeasureString(m_MessageContent[m_MessageIndex], Font);
        if (ParentForm.Size == s_StandardSize && sizeF.Width > m_TextRectangle.Width)
        {
            ParentForm.Size = s_BigSize;
            ResetTextRectangle(messageType);
        }
        sizeF = base.CreateGraphics().MeasureString(m_MessageContent[m_MessageIndex], Font, m_TextRectangle.Width);
        m_TextRectangle.Height = Convert.ToInt32(sizeF.Height);
        ParentForm.Height = m_TextRectangle.Height + 120;
        // Keeps a minimum height of 159 and gives the extra to the text. Example: text height 25
        // makes a form height of 145, so the form becomes 159 and the text height becomes 39.
        if (ParentForm.Height < 159)
        {
            int shortfall = 159 - ParentForm.Height;
            ParentForm.Height = 159;
            m_TextRectangle.Height += shortfall;
        }
    }

    /// <summary>
    /// Both buttons start disabled. With one message or none, the method returns early and leaves
    /// m_CountString unchanged, which is why the callers clear it first. Example: index 0 of 3
    /// gives up disabled, down enabled and "(1/3)".
    /// </summary>
    private void SetUpDownButton()
    {
        t_btnUp.Enabled = false;
        t_btnDown.Enabled = false;
        if (m_MessageContent == null || !(m_MessageContent.Count > 1))
        {
            return;
        }
        if (m_MessageIndex == 0)
        {
            t_btnUp.Enabled = false;
        }
        else
        {
            t_btnUp.Enabled = true;
        }
        if (m_MessageIndex == m_MessageContent.Count - 1)
        {
            t_btnDown.Enabled = false;
        }
        else
        {
            t_btnDown.Enabled = true;
        }
        m_CountString = string.Format("({0}/{1})", m_MessageIndex + 1, m_MessageContent.Count);
    }

    /// <summary>
    /// Hides every Button child first, then picks the buttons for the message type; any other type
    /// returns null.
    /// </summary>
    private UButton[] GetShowButtons(MessageBoxTypes messageType)
    {
        for (int i = 0; i < Controls.Count; i++)
        {
            if (Controls[i] is Button)
            {
                Controls[i].Visible = false;
            }
        }
        UButton[] buttons = null;
        switch (messageType)
        {
            case MessageBoxTypes.Enter:
            case MessageBoxTypes.Warning:
            case MessageBoxTypes.Error:
                buttons = new UButton[]
                {
                    ButtonInstance.EnterButton
                };
                break;
            case MessageBoxTypes.Ask:
                buttons = new UButton[]
                {
                    ButtonInstance.YesButton,
                    ButtonInstance.NoButton
                };
                break;
            case MessageBoxTypes.Select:
                buttons = new UButton[]
                {
                    ButtonInstance.YesButton,
                    ButtonInstance.NoButton,
                    ButtonInstance.CancelButton
                };
                break;
        }
        if (buttons == null)
        {
            return null;
        }
        for (int j = 0; j < buttons.Length; j++)
        {
            // A button already added is only shown again; otherwise it is added to Controls.
            if (Controls.Contains(buttons[j]))
            {
                buttons[j].Visible = true;
            }
            else
            {
                Controls.Add(buttons[j]);
            }
        }
        // The first button of the set gets focus.
        ActiveControl = buttons[0];
        return buttons;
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
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageContent));
        this.t_btnUp = new UButton(this.components);
        this.t_btnDown = new UButton(this.components);
        this.t_Tip = new ToolTip(this.components);
        this.SuspendLayout();
        this.t_btnUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.t_btnUp.BackColor = Color.Transparent;
        this.t_btnUp.Image = (Image)resources.GetObject("t_btnUp.Image");
        this.t_btnUp.ImageAlign = ContentAlignment.TopCenter;
        this.t_btnUp.Location = new Point(314, 118);
        this.t_btnUp.Name = "t_btnUp";
        this.t_btnUp.Size = new Size(27, 25);
        this.t_btnUp.TabIndex = 0;
        this.t_Tip.SetToolTip(this.t_btnUp, "Previous");
        this.t_btnUp.UseVisualStyleBackColor = false;
        this.t_btnUp.Click += t_btnUp_Click;
        this.t_btnDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.t_btnDown.BackColor = Color.Transparent;
        this.t_btnDown.Image = (Image)resources.GetObject("t_btnDown.Image");
        this.t_btnDown.Location = new Point(347, 118);
        this.t_btnDown.Name = "t_btnDown";
        this.t_btnDown.Size = new Size(27, 25);
        this.t_btnDown.TabIndex = 1;
        this.t_Tip.SetToolTip(this.t_btnDown, "Next");
        this.t_btnDown.UseVisualStyleBackColor = false;
        this.t_btnDown.Click += t_btnDown_Click;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.t_btnDown);
        this.Controls.Add(this.t_btnUp);
        this.Name = "MessageContent";
        this.Size = new Size(377, 146);
        this.ResumeLayout(false);
    }
}
}
