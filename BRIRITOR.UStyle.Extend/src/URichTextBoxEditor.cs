/*
 * A user control that pairs a formatting toolbar with a rich text box. Toolbar handlers read the
 * current selection and the font-name and size lists, then write font, alignment and baseline
 * offset back through cached properties that forward to the box. The Load handler fills both lists
 * and selects defaults, which fires the shared font handler and sets the first cached font; the
 * bold, italic, underline and strikeout buttons fall back to that cache. Button check marks are
 * flipped on each click and are not read back from the text. The control also forwards text
 * changes, read-only and must-input settings, and checks required input through IsEmptyValue.
 */
using BRIRITOR.Common;
using BRIRITOR.UStyle.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// UPMS富文本框编辑
    /// </summary>
    [ToolboxBitmap(typeof(RichTextBox))]
    public class URichTextBoxEditor : UserControl, IUStyleEntering, IUStyleList, IUStyle
    {
        /// <summary>
        /// Backing value for ReadOnly; starts false, so the toolbar starts enabled.
        /// </summary>
        bool m_ReadOnly = false;
        bool m_MustInput;

        /// <summary>
        /// Created lazily by EmptyHitInstance and anchored to the inner box, so a control that is
        /// never found empty never builds a hint.
        /// </summary>
        private UMessageHit m_EmptyHitInstance = null;
        /// <summary>
        /// Point sizes for the size list, filled in Load before BindFontSource reads them; index 2
        /// is "10", the default size.
        /// </summary>
        private String[] m_SizeArry;
        /// <summary>
        /// Last font set through SelectionFont. It stays null until the font handler first finds
        /// both lists selected, and it is not refreshed when the caret moves.
        /// </summary>
        private Font m_SelectionFont;
        /// <summary>
        /// The getter returns this cache, so it reports the last alignment set through this control
        /// rather than the alignment of the paragraph under the caret.
        /// </summary>
        private HorizontalAlignment m_SelectionAlignment;
        private int m_MaxLength;

        /// <summary>
        /// input必输提示实例
        /// </summary>
        UMessageHit EmptyHitInstance
        {
            get
            {
                if (m_EmptyHitInstance == null)
                {
                    // Passing the inner box ties the hint to the editing area rather than to the
                    // whole control with its toolbar.
                    m_EmptyHitInstance = new UMessageHit(t_rtx_Content);
                }
                return m_EmptyHitInstance;
            }
        }

        public URichTextBoxEditor()
        {
            // InitializeComponent creates a new Container for this field, and Dispose releases
            // whatever it holds.
            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// Changes made directly on this box bypass the cached SelectionFont and SelectionAlignment
        /// values, so those getters can then differ from the box.
        /// </summary>
        public URichTextBox RichTextBoxControl => t_rtx_Content;

        /// <summary>
        /// 获取或设置要应用于当前文本选择内容或即将输入的文本的字体。
        /// </summary>
        public Font SelectionFont
        {
            get
            {
                return m_SelectionFont;
            }
            set
            {
                m_SelectionFont = value;

                // A null value is still cached, but it is not passed on, so the box keeps its
                // previous selection font while the getter returns null.
                if (m_SelectionFont != null)
                    t_rtx_Content.SelectionFont = value;
            }
        }

        /// <summary>
        /// 获取或设置应用于当前段落的对齐方式。
        /// </summary>
        public HorizontalAlignment SelectionAlignment
        {
            get
            {
                return m_SelectionAlignment;
            }
            set
            {
                m_SelectionAlignment = value;
                // Assigned on every set with no equality check, so setting the same value
                // reapplies it to the current paragraph.
                t_rtx_Content.SelectionAlignment = value;
            }
        }

        /// <summary>
        /// 返回或设置用户可以在控件中输入的最大字符数。
        /// </summary>
        [DefaultValue(int.MaxValue)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("指定可以在富文本中录入的最大字符数")]
        public int MaxLength
        {
            get
            {
                return m_MaxLength;
            }
            set
            {
                m_MaxLength = value;
                // The cache and the box are kept in step; the getter reads the cache only.
                t_rtx_Content.MaxLength = value;
            }
        }

        /// <summary>
        /// UPMS富文本框内容发生更改时发生。
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在富文本内容修改后发生")]
        public event EventHandler AfterTextChanged;

        /// <summary>
        /// 定义当前控件的内容值是否为只读
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义当前控件的内容值是否为只读")]
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                // Returning early on an unchanged value keeps ReadOnlyChanged from firing when
                // nothing changed.
                if (m_ReadOnly == value) return;
                m_ReadOnly = value;
                t_rtx_Content.ReadOnly = value;
                // The whole toolbar is disabled while read-only, so no formatting or checkbox
                // insertion can reach the box.
                t_tls_Menu.Enabled = !value;
                if (ReadOnlyChanged != null) ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取或设置控件只读状态下显示的颜色类型
        /// </summary>
        [DefaultValue(ReadOnlyColors.Unchanged)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义当前控件只读状态下的颜色")]
        public ReadOnlyColors ReadOnlyColor { get; set; }

        /// <summary>
        /// 定义当前控件是否进行必输操作和验证
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Description("定义当前控件是否进行必输操作和验证")]
        public bool MustInput
        {
            get
            {
                return m_MustInput;
            }
            set
            {
                if (m_MustInput == value)
                    return;

                // The box is updated before the cache and before MustInputChanged fires, so
                // handlers already see the new state on both.
                t_rtx_Content.MustInput = value;
                m_MustInput = value;

                if (MustInputChanged != null)
                    MustInputChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取或设置在文本框控件中按 Enter 键时，焦点跳到下一个Tab为此标志的控件。
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        public bool GoToNextControlByEnter
        {
            // There is no local field here; the inner box holds the only copy of this setting.
            get { return t_rtx_Content.GoToNextControlByEnter; }
            set { t_rtx_Content.GoToNextControlByEnter = value; }
        }

        /// <summary>
        /// 在 ReadOnly 属性值更改后发生。
        /// </summary>
        [Category("UStyle控件集")]
        [Description("在 ReadOnly 属性更改后发生")]
        [Localizable(true)]
        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// 在 MustInput 属性值更改后发生。
        /// </summary>
        [Category("UStyle控件集")]
        [Description("在 MustInput 属性更改后发生")]
        [Localizable(true)]
        public event EventHandler MustInputChanged;

        /// <summary>
        /// 验证值是否为空值
        /// </summary>
        public bool IsEmptyValue(bool includeHide = false)
        {
            // A control that is disabled, read-only or not required is never reported as empty.
            if (!Enabled || ReadOnly || !MustInput)
                return false;
            if (!Visible && !includeHide) //隐藏时且不考虑隐藏
                return false;
            bool emptyMast = false;
            // Text that is only whitespace counts as empty, since it is trimmed before the check.
            if (string.IsNullOrEmpty(t_rtx_Content.Text.Trim())) emptyMast = true;
            if (!DesignMode && emptyMast)
            {
                // Focus moves here before the hint is shown so the user lands on the field that
                // failed; both steps are skipped in the designer, where the result is only
                // returned.
                Focus();
                EmptyHitInstance.ShowHit();
            }
            return emptyMast;
        }

        /// <summary>
        /// 定义当前组件的类型
        /// </summary>
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义当前组件的类型")]
        public ControlTypes ControlType
        {
            get { return ControlTypes.URichTextBoxEditor; }
        }

        #region 控件加载

        private void URichTextBoxEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Each entry must parse as a number, because the font handler uses float.Parse and
                // the superscript and subscript handlers use Convert.ToInt32 on the selected item.
                m_SizeArry = new[] { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" };
                BindFontSource();
            }
            catch (Exception exp)
            {
                // Any failure while filling the lists is shown in a message box instead of
                // stopping the form from loading.
                UMessageBox.Exception(exp);
            }
        }

        #endregion

        #region 控件特殊方法

        //改变字体
        private void t_tcb_Font_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Both combo boxes share this handler, so it runs for a change in either list and
                // does nothing until both have a selection.
                if (t_tcb_Font.SelectedItem == null || t_tcb_FontSize.SelectedItem == null) return;

                var selFamily = new FontFamily(t_tcb_Font.SelectedItem.ToString());
                var selSize = float.Parse(t_tcb_FontSize.SelectedItem.ToString());
                //判断当前字体是否选择
                if (SelectionFont != null)
                    SelectionFont = new Font(selFamily, selSize, SelectionFont.Style);
                else
                    SelectionFont = new Font(selFamily, selSize);

                // Focus goes back to the box so typing can go on right after a choice is made in a
                // list.
                t_rtx_Content.Focus();
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置上标
        private void t_tsb_Superscript_Click(object sender, EventArgs e)
        {
            try
            {
                // An offset of zero means plain text. The offset is taken from the size before the
                // list steps down one entry, and that step fires the font handler, which shrinks
                // the font. With size 10 at index 2, the list moves to 9 and the offset becomes 10
                // / 2 = 5.
                if (t_rtx_Content.SelectionCharOffset == 0)
                {
                    //计算当前文本字体大小。
                    var curSize = Convert.ToInt32(t_tcb_FontSize.SelectedItem.ToString());
                    //设置下拉列表索引
                    if (t_tcb_FontSize.SelectedIndex > 0) t_tcb_FontSize.SelectedIndex -= 1;
                    //设置当前所选文字基线的偏移量为当前文本字体大小的一半。
                    t_rtx_Content.SelectionCharOffset = curSize / 2;
                }
                else if (t_rtx_Content.SelectionCharOffset < 0)
                {//还原
                    // A negative offset means subscript; flipping the sign turns it straight into
                    // superscript at the same distance.
                    t_rtx_Content.SelectionCharOffset = 0 - t_rtx_Content.SelectionCharOffset;
                }
                else
                {//还原
                    // A positive offset is already superscript, so it is cleared; the font size
                    // stepped down earlier is not raised again.
                    t_rtx_Content.SelectionCharOffset = 0;
                }

                SetMenuItemCheckedState(t_tsb_Superscript);
                // Only the subscript mark is cleared here, so the two marks are never both checked
                // by these handlers.
                if (t_tsb_Superscript.CheckState == CheckState.Checked) t_tsb_Subscript.CheckState = CheckState.Unchecked;
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置下标
        private void t_tsb_Subscript_Click(object sender, EventArgs e)
        {
            try
            {
                if (t_rtx_Content.SelectionCharOffset == 0)
                {
                    //计算当前文本字体大小。
                    var curSize = Convert.ToInt32(t_tcb_FontSize.SelectedItem.ToString());
                    //设置下拉列表索引
                    if (t_tcb_FontSize.SelectedIndex > 0) t_tcb_FontSize.SelectedIndex -= 1;

                    //设置当前所选文字基线的偏移量为当前文本字体大小的一半。
                    t_rtx_Content.SelectionCharOffset = curSize / -2;
                }
                else if (t_rtx_Content.SelectionCharOffset > 0)
                {//还原
                    // A positive offset means superscript; negating it moves the text below the
                    // baseline by the same distance.
                    t_rtx_Content.SelectionCharOffset = 0 - t_rtx_Content.SelectionCharOffset;
                }
                else
                {//还原
                    t_rtx_Content.SelectionCharOffset = 0;
                }

                SetMenuItemCheckedState(t_tsb_Subscript);
                if (t_tsb_Subscript.CheckState == CheckState.Checked) t_tsb_Superscript.CheckState = CheckState.Unchecked;
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置粗体
        private void t_tsb_Bold_Click(object sender, EventArgs e)
        {
            try
            {
                // The font is read back from the box. When the selection mixes fonts the box
                // returns null, and the cached font set through this control is used instead. That
                // cache is null until the size list first triggers the font handler, and a null
                // here ends in the exception message box.
                var font = t_rtx_Content.SelectionFont ?? SelectionFont;
                // new Font(font, style) keeps the family and size and changes only the style
                // flags; AND with the complement clears Bold, and OR sets it.
                if (font.Bold)
                {
                    //除去加粗
                    SelectionFont = new Font(font, font.Style & ~FontStyle.Bold);
                }
                else
                {
                    //加粗
                    SelectionFont = new Font(font, font.Style | FontStyle.Bold);
                }

                // The button mark is flipped, not set from font.Bold, so a mark can disagree with
                // the text after the caret moves.
                SetMenuItemCheckedState(t_tsb_Bold);
                t_rtx_Content.Focus();
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置斜体
        private void t_tsb_Italic_Click(object sender, EventArgs e)
        {
            try
            {
                // Same fallback as for bold: the box's selection font, or the cached font when the
                // box returns null.
                var font = t_rtx_Content.SelectionFont ?? SelectionFont;
                if (font.Italic)
                {
                    //除去斜体
                    SelectionFont = new Font(font, font.Style & ~FontStyle.Italic);
                }
                else
                {
                    //斜体
                    SelectionFont = new Font(font, font.Style | FontStyle.Italic);
                }

                SetMenuItemCheckedState(t_tsb_Italic);
                t_rtx_Content.Focus();
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置下划线
        private void t_tsb_Underline_Click(object sender, EventArgs e)
        {
            try
            {
                // Same fallback and toggle pattern as for bold, applied to the Underline flag.
                var font = t_rtx_Content.SelectionFont ?? SelectionFont;
                if (font.Underline)
                {
                    //除去下划线
                    SelectionFont = new Font(font, font.Style & ~FontStyle.Underline);
                }
                else
                {
                    //下划线
                    SelectionFont = new Font(font, font.Style | FontStyle.Underline);
                }

                SetMenuItemCheckedState(t_tsb_Underline);
                t_rtx_Content.Focus();
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置删除线
        private void t_tsb_Strickout_Click(object sender, EventArgs e)
        {
            try
            {
                // Same fallback and toggle pattern as for bold, applied to the Strikeout flag.
                var font = t_rtx_Content.SelectionFont ?? SelectionFont;
                if (font.Strikeout)
                {
                    //除去被删除线
                    SelectionFont = new Font(font, font.Style & ~FontStyle.Strikeout);
                }
                else
                {
                    //被删除线
                    SelectionFont = new Font(font, font.Style | FontStyle.Strikeout);
                }

                SetMenuItemCheckedState(t_tsb_Strickout);
                t_rtx_Content.Focus();
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置靠左对齐
        private void t_tsb_Left_Click(object sender, EventArgs e)
        {
            try
            {
                // The alignment is applied first; clicking an already checked button clears its
                // mark but leaves the paragraph left-aligned.
                SelectionAlignment = HorizontalAlignment.Left;
                SetMenuItemCheckedState(t_tsb_Left);

                // Only a newly checked button clears the other two, so at most one alignment
                // button is checked after any of these handlers.
                if (t_tsb_Left.CheckState == CheckState.Checked)
                {
                    t_tsb_Center.CheckState = CheckState.Unchecked;
                    t_tsb_Right.CheckState = CheckState.Unchecked;
                }
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置居中对齐
        private void t_tsb_Center_Click(object sender, EventArgs e)
        {
            try
            {
                SelectionAlignment = HorizontalAlignment.Center;
                SetMenuItemCheckedState(t_tsb_Center);

                if (t_tsb_Center.CheckState == CheckState.Checked)
                {
                    t_tsb_Left.CheckState = CheckState.Unchecked;
                    t_tsb_Right.CheckState = CheckState.Unchecked;
                }
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //设置靠右对齐
        private void t_tsb_Right_Click(object sender, EventArgs e)
        {
            try
            {
                SelectionAlignment = HorizontalAlignment.Right;
                SetMenuItemCheckedState(t_tsb_Right);

                if (t_tsb_Right.CheckState == CheckState.Checked)
                {
                    t_tsb_Left.CheckState = CheckState.Unchecked;
                    t_tsb_Center.CheckState = CheckState.Unchecked;
                }
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //文本框内容发生改变
        private void t_rtx_Content_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Subscribers get this control as the sender rather than the inner box; exceptions
                // they throw are caught and shown below.
                AfterTextChanged?.Invoke(this, e);
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //插入空心框
        private void t_tsb_Empty_Click(object sender, EventArgs e)
        {
            try
            {
                // CreateCheckBox returns a complete RTF document. Assigning it to SelectedRtf
                // replaces the current selection, or inserts at the caret when nothing is
                // selected.
                var str = CreateCheckBox("☐");
                t_rtx_Content.SelectedRtf = str;
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //插入打钩框
        private void t_tsb_Checked_Click(object sender, EventArgs e)
        {
            try
            {
                var str = CreateCheckBox("☑");
                t_rtx_Content.SelectedRtf = str;
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        //插入打叉框
        private void t_tsb_Cross_Click(object sender, EventArgs e)
        {
            try
            {
                var str = CreateCheckBox("☒");
                t_rtx_Content.SelectedRtf = str;
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }
        #endregion

        #region 方法

        //绑定组件内容
        private void BindFontSource()
        {
            //添加字体列表
            foreach (var name in FontFamily.Families)
            {
                // Every installed family name is listed, so the font handler can always build a
                // FontFamily from a listed name.
                t_tcb_Font.Items.Add(name.Name);
            }
            //循环添加字体大小列表
            foreach (var size in m_SizeArry)
            {
                t_tcb_FontSize.Items.Add(size);
            }

            // When this name is in the list, the assignment raises SelectedIndexChanged, but the
            // handler returns early because the size list has no selection yet.
            t_tcb_Font.SelectedItem = "宋体";
            // This assignment fires the handler with both lists set, which creates the first
            // cached SelectionFont at size 10. If the family name above was not found, the cache
            // stays null.
            t_tcb_FontSize.SelectedIndex = 2;
        }

        //设置按钮状态
        private void SetMenuItemCheckedState(ToolStripButton myControl)
        {
            // Any state other than Checked, including Indeterminate, becomes Checked.
            if (myControl.CheckState == CheckState.Checked)
                myControl.CheckState = CheckState.Unchecked;
            else
                myControl.CheckState = CheckState.Checked;
        }


        //插入复选框
        private string CreateCheckBox(string type)
        {
            // An empty or null glyph yields null, and assigning that to SelectedRtf is left to the
            // box.
            if (string.IsNullOrEmpty(type))
                return null;

            // Constructing this family throws ArgumentException when the font is not installed;
            // the calling click handler then shows the error in a message box.
            var fontFmy = new FontFamily("Wingdings 2");//设置字体
            // A separate RichTextBox is used only to produce RTF markup with the glyph in the
            // chosen font, so the editor's own selection and font stay unchanged.
            var rtf = new RichTextBox();
            rtf.AppendText(type);
            rtf.Select(0, type.Length);
            rtf.SelectionFont = new Font(fontFmy, 12);

            // The whole RTF of the temporary box is returned, so it holds exactly the one glyph in
            // Wingdings 2 at 12 points.
            return rtf.Rtf;
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// Container for components created with it; Dispose releases it when the control is
        /// disposed.
        /// </summary>
        private IContainer components;
        private ToolStrip t_tls_Menu;
        private ToolStripLabel t_tsl_FontTitle;
        private ToolStripComboBox t_tcb_Font;
        private ToolStripLabel t_tsl_SizeTitle;
        private ToolStripComboBox t_tcb_FontSize;
        private ToolStripButton t_tsb_Superscript;
        private ToolStripButton t_tsb_Subscript;
        private ToolStripButton t_tsb_Bold;
        private ToolStripButton t_tsb_Italic;
        private ToolStripButton t_tsb_Underline;
        private ToolStripButton t_tsb_Strickout;
        private URichTextBox t_rtx_Content;
        private ToolStripButton t_tsb_Left;
        private ToolStripButton t_tsb_Center;
        private ToolStripButton t_tsb_Right;
        private ToolStripButton t_tsb_Empty;
        private ToolStripButton t_tsb_Checked;
        private ToolStripButton t_tsb_Cross;

        /// <summary>
        /// Only the container is disposed explicitly; the child controls are released by the base
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both combo boxes are wired to the same SelectedIndexChanged handler. The ToolStrip keeps
        /// its default top docking, and the box fills the remaining area below it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(URichTextBoxEditor));
            t_tls_Menu = new ToolStrip();
            t_tsl_FontTitle = new ToolStripLabel();
            t_tcb_Font = new ToolStripComboBox();
            t_tsl_SizeTitle = new ToolStripLabel();
            t_tcb_FontSize = new ToolStripComboBox();
            t_tsb_Left = new ToolStripButton();
            t_tsb_Center = new ToolStripButton();
            t_tsb_Right = new ToolStripButton();
            t_tsb_Superscript = new ToolStripButton();
            t_tsb_Subscript = new ToolStripButton();
            t_tsb_Bold = new ToolStripButton();
            t_tsb_Italic = new ToolStripButton();
            t_tsb_Underline = new ToolStripButton();
            t_tsb_Strickout = new ToolStripButton();
            t_tsb_Empty = new ToolStripButton();
            t_tsb_Checked = new ToolStripButton();
            t_tsb_Cross = new ToolStripButton();
            t_rtx_Content = new URichTextBox(components);
            t_tls_Menu.SuspendLayout();
            SuspendLayout();
            // 
            // t_tls_Menu
            // 
            t_tls_Menu.BackColor = Color.FromArgb(240, 245, 250);
            t_tls_Menu.GripStyle = ToolStripGripStyle.Hidden;
            t_tls_Menu.Items.AddRange(new ToolStripItem[] {
                t_tsl_FontTitle,
                t_tcb_Font,
                t_tsl_SizeTitle,
                t_tcb_FontSize,
                t_tsb_Left,
                t_tsb_Center,
                t_tsb_Right,
                t_tsb_Superscript,
                t_tsb_Subscript,
                t_tsb_Bold,
                t_tsb_Italic,
                t_tsb_Underline,
                t_tsb_Strickout,
                t_tsb_Empty,
                t_tsb_Checked,
                t_tsb_Cross});
            t_tls_Menu.Location = new Point(0, 0);
            t_tls_Menu.Name = "t_tls_Menu";
            t_tls_Menu.Size = new Size(661, 25);
            t_tls_Menu.TabIndex = 0;
            // 
            // t_tsl_FontTitle
            // 
            t_tsl_FontTitle.Name = "t_tsl_FontTitle";
            t_tsl_FontTitle.Size = new Size(32, 22);
            t_tsl_FontTitle.Text = "字体";
            // 
            // t_tcb_Font
            // 
            t_tcb_Font.DropDownStyle = ComboBoxStyle.DropDownList;
            t_tcb_Font.Name = "t_tcb_Font";
            t_tcb_Font.Size = new Size(120, 25);
            t_tcb_Font.SelectedIndexChanged += new EventHandler(t_tcb_Font_SelectedIndexChanged);
            // 
            // t_tsl_SizeTitle
            // 
            t_tsl_SizeTitle.Name = "t_tsl_SizeTitle";
            t_tsl_SizeTitle.Size = new Size(32, 22);
            t_tsl_SizeTitle.Text = "字号";
            // 
            // t_tcb_FontSize
            // 
            t_tcb_FontSize.DropDownStyle = ComboBoxStyle.DropDownList;
            t_tcb_FontSize.DropDownWidth = 60;
            t_tcb_FontSize.Name = "t_tcb_FontSize";
            t_tcb_FontSize.Size = new Size(75, 25);
            t_tcb_FontSize.SelectedIndexChanged += new EventHandler(t_tcb_Font_SelectedIndexChanged);
            // 
            // t_tsb_Left
            // 
            t_tsb_Left.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Left.Image = (Image)resources.GetObject("t_tsb_Left.Image");
            t_tsb_Left.ImageTransparentColor = Color.Magenta;
            t_tsb_Left.Name = "t_tsb_Left";
            t_tsb_Left.Size = new Size(23, 22);
            t_tsb_Left.Text = "toolStripButton1";
            t_tsb_Left.Click += new EventHandler(t_tsb_Left_Click);
            // 
            // t_tsb_Center
            // 
            t_tsb_Center.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Center.Image = (Image)resources.GetObject("t_tsb_Center.Image");
            t_tsb_Center.ImageTransparentColor = Color.Magenta;
            t_tsb_Center.Name = "t_tsb_Center";
            t_tsb_Center.Size = new Size(23, 22);
            t_tsb_Center.Text = "toolStripButton2";
            t_tsb_Center.Click += new EventHandler(t_tsb_Center_Click);
            // 
            // t_tsb_Right
            // 
            t_tsb_Right.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Right.Image = (Image)resources.GetObject("t_tsb_Right.Image");
            t_tsb_Right.ImageTransparentColor = Color.Magenta;
            t_tsb_Right.Name = "t_tsb_Right";
            t_tsb_Right.Size = new Size(23, 22);
            t_tsb_Right.Text = "toolStripButton3";
            t_tsb_Right.Click += new EventHandler(t_tsb_Right_Click);
            // 
            // t_tsb_Superscript
            // 
            t_tsb_Superscript.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Superscript.Image = (Image)resources.GetObject("t_tsb_Superscript.Image");
            t_tsb_Superscript.ImageTransparentColor = Color.Magenta;
            t_tsb_Superscript.Name = "t_tsb_Superscript";
            t_tsb_Superscript.Size = new Size(23, 22);
            t_tsb_Superscript.ToolTipText = "上标";
            t_tsb_Superscript.Click += new EventHandler(t_tsb_Superscript_Click);
            // 
            // t_tsb_Subscript
            // 
            t_tsb_Subscript.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Subscript.Image = (Image)resources.GetObject("t_tsb_Subscript.Image");
            t_tsb_Subscript.ImageTransparentColor = Color.Magenta;
            t_tsb_Subscript.Name = "t_tsb_Subscript";
            t_tsb_Subscript.Size = new Size(23, 22);
            t_tsb_Subscript.ToolTipText = "下标";
            t_tsb_Subscript.Click += new EventHandler(t_tsb_Subscript_Click);
            // 
            // t_tsb_Bold
            // 
            t_tsb_Bold.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Bold.Image = (Image)resources.GetObject("t_tsb_Bold.Image");
            t_tsb_Bold.ImageTransparentColor = Color.Magenta;
            t_tsb_Bold.Name = "t_tsb_Bold";
            t_tsb_Bold.Size = new Size(23, 22);
            t_tsb_Bold.ToolTipText = "加粗";
            t_tsb_Bold.Click += new EventHandler(t_tsb_Bold_Click);
            // 
            // t_tsb_Italic
            // 
            t_tsb_Italic.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Italic.Image = (Image)resources.GetObject("t_tsb_Italic.Image");
            t_tsb_Italic.ImageTransparentColor = Color.Magenta;
            t_tsb_Italic.Name = "t_tsb_Italic";
            t_tsb_Italic.Size = new Size(23, 22);
            t_tsb_Italic.ToolTipText = "斜体";
            t_tsb_Italic.Click += new EventHandler(t_tsb_Italic_Click);
            // 
            // t_tsb_Underline
            // 
            t_tsb_Underline.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Underline.Image = (Image)resources.GetObject("t_tsb_Underline.Image");
            t_tsb_Underline.ImageTransparentColor = Color.Magenta;
            t_tsb_Underline.Name = "t_tsb_Underline";
            t_tsb_Underline.Size = new Size(23, 22);
            t_tsb_Underline.Text = "下划线";
            t_tsb_Underline.Click += new EventHandler(t_tsb_Underline_Click);
            // 
            // t_tsb_Strickout
            // 
            t_tsb_Strickout.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Strickout.Image = (Image)resources.GetObject("t_tsb_Strickout.Image");
            t_tsb_Strickout.ImageTransparentColor = Color.Magenta;
            t_tsb_Strickout.Name = "t_tsb_Strickout";
            t_tsb_Strickout.Size = new Size(23, 22);
            t_tsb_Strickout.ToolTipText = "删除线";
            t_tsb_Strickout.Click += new EventHandler(t_tsb_Strickout_Click);
            // 
            // t_tsb_Empty
            // 
            t_tsb_Empty.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Empty.Image = Properties.ResourcesEx.ck_empty;
            t_tsb_Empty.ImageTransparentColor = Color.Magenta;
            t_tsb_Empty.Name = "t_tsb_Empty";
            t_tsb_Empty.Size = new Size(23, 22);
            t_tsb_Empty.Text = "toolStripButton1";
            t_tsb_Empty.Click += new EventHandler(t_tsb_Empty_Click);
            // 
            // t_tsb_Checked
            // 
            t_tsb_Checked.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Checked.Image = Properties.ResourcesEx.ck_checked;
            t_tsb_Checked.ImageTransparentColor = Color.Magenta;
            t_tsb_Checked.Name = "t_tsb_Checked";
            t_tsb_Checked.Size = new Size(23, 22);
            t_tsb_Checked.Text = "toolStripButton2";
            t_tsb_Checked.Click += new EventHandler(t_tsb_Checked_Click);
            // 
            // t_tsb_Cross
            // 
            t_tsb_Cross.DisplayStyle = ToolStripItemDisplayStyle.Image;
            t_tsb_Cross.Image = Properties.ResourcesEx.ch_cross;
            t_tsb_Cross.ImageTransparentColor = Color.Magenta;
            t_tsb_Cross.Name = "t_tsb_Cross";
            t_tsb_Cross.Size = new Size(23, 22);
            t_tsb_Cross.Text = "toolStripButton3";
            t_tsb_Cross.Click += new EventHandler(t_tsb_Cross_Click);
            // 
            // t_rtx_Content
            // 
            t_rtx_Content.BorderStyle = BorderStyle.FixedSingle;
            t_rtx_Content.Dock = DockStyle.Fill;
            t_rtx_Content.Location = new Point(0, 25);
            t_rtx_Content.Name = "t_rtx_Content";
            t_rtx_Content.Size = new Size(661, 471);
            t_rtx_Content.TabIndex = 1;
            t_rtx_Content.Text = "";
            t_rtx_Content.TextChanged += new EventHandler(t_rtx_Content_TextChanged);
            // 
            // URichTextBoxEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(t_rtx_Content);
            Controls.Add(t_tls_Menu);
            Name = "URichTextBoxEditor";
            Size = new Size(661, 496);
            Load += new EventHandler(URichTextBoxEditor_Load);
            t_tls_Menu.ResumeLayout(false);
            t_tls_Menu.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
