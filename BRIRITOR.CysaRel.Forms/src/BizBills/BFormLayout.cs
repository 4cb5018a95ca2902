/*
 * Builds and sizes the entry area of a bill form, either as one page of controls stacked in
 * BizContainer or as a tab control whose pages hold control groups. CreateBizInterface reads the
 * module's local interface config and picks the layout. In configured mode it raises a load event
 * so the host can add controls, then EndInit measures the children and locks the form to a fixed
 * size. The tab control and split container are created lazily and placed into BizContainer the
 * first time they are read. m_EndInit gates the Append methods. m_ExtendPanels records, by control
 * name, what has been appended or removed, so that re-adding only restores the EnterManager
 * binding.
 */
namespace BRIRITOR.CysaRel.Forms.BizBills
{
    using BRIRITOR.Common;
    using BRIRITOR.CysaRel.Forms.BizBills.Layout;
    using BRIRITOR.CysaRel.Forms.Properties;
    using BRIRITOR.CysaRel.PlugIn;
    using BRIRITOR.UStyle;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 单据基本布局类[Lite版本：查看、新增、修改（只浏览，不扩展单据模块）]
    /// </summary>
    public sealed class BFormLayout
    {
        #region 成员变量

        /// <summary>
        /// 绑定区域选项卡控件
        /// </summary>
        private UTabControl m_BindTabControl;
        /// <summary>
        /// 绑定区域分割线控件
        /// </summary>
        private USplitContainer m_BindSplitContainer;
        /// <summary>
        /// 分割线控件所在面板
        /// </summary>
        private UPanel m_BindPanel;
        /// <summary>
        /// 自动填充的页面标题
        /// </summary>
        private List<string> m_AutoFillPages;
        /// <summary>
        /// 是否已完成初始化
        /// </summary>
        private bool m_EndInit;
        /// <summary>
        /// 扩展的界面控件
        /// </summary>
        private Dictionary<string, Control> m_ExtendPanels;
        /// <summary>
        /// Biz容器最大宽度
        /// </summary>
        private int m_BizPanelMaxWidth;
        /// <summary>
        /// 灵活高度偏移量
        /// </summary>
        private int m_MaxFixedOffset;

        /// <summary>
        /// 加载单个界面【ModuleId编号可显示/隐藏】
        /// </summary>
        internal event AddBizPanelEventHandle OnLoadOnePageControl;
        /// <summary>
        /// 加载多界面控件委托
        /// </summary>
        internal event AddBizPanelEventHandle OnLoadMorePageControl;
        /// <summary>
        /// 标签切换委托
        /// </summary>
        internal event TabControlEventHandler OnTabControlSelected;

        /// <summary>
        /// 单据界面
        /// </summary>
        internal BizCertBase CurrentForm { get; set; }

        /// <summary>
        /// 进入管理类
        /// </summary>
        internal BEnterManage EnterManager { get; set; }

        /// <summary>
        /// 录入提示控件
        /// </summary>
        internal UNotePanel EnteringHintBar { get; set; }

        /// <summary>
        /// 整个界面的菜单【提示显示菜单】控件
        /// </summary>
        internal ToolStripMenuItem HintControlMenu { get; set; }

        /// <summary>
        /// 提示控件与菜单的分隔线
        /// </summary>
        internal ToolStripSeparator HintSepLine { get; set; }

        /// <summary>
        /// 单据设计绑定区域容器
        /// </summary>
        internal UPanel BizContainer { get; set; }

        /// <summary>
        /// 操作菜单
        /// </summary>
        internal ToolStrip OperateMenu { get; set; }

        /// <summary>
        /// 绑定区域多功能显示控件
        /// </summary>
        private UTabControl BindTabControl
        {
            get
            {
                // Reading this property creates the tab control and adds it to BizContainer.
                // SetTabControlSize and SetFocus test the m_BindTabControl field instead, so they
                // never create it.
                if (m_BindTabControl == null)
                {
                    m_BindTabControl = new UTabControl();
                    m_BindTabControl.Name = "m_BindTabControl";
                    m_BindTabControl.IsShowClosePageButton = false;
                    m_BindTabControl.Dock = DockStyle.Fill;
                    // The Selecting handler can cancel a page switch while the focused combo box
                    // fails validation. Selected only forwards the event to OnTabControlSelected.
                    m_BindTabControl.Selecting += BindTabControl_Selecting;
                    m_BindTabControl.Selected += BindTabControl_Selected;
                    this.BizContainer.Controls.Add(m_BindTabControl);
                }
                return m_BindTabControl;
            }
        }

        /// <summary>
        /// 绑定区域分割线控件
        /// </summary>
        private USplitContainer BindSplitContainer
        {
            get
            {
                // Created on first read, like BindTabControl. The split container is not added to
                // BizContainer directly; it sits inside m_BindPanel, and that panel is what
                // BizContainer holds and what SetSplitContainerSize resizes.
                if (m_BindSplitContainer == null)
                {
                    //添加左右两部分界面
                    m_BindSplitContainer = new USplitContainer();
                    m_BindSplitContainer.Panel1.AutoScroll = true;
                    m_BindSplitContainer.Panel2.AutoScroll = true;
                    m_BindSplitContainer.Name = "m_BindTabControl";
                    m_BindSplitContainer.Dock = DockStyle.Fill;
                    m_BindSplitContainer.IsPaintSpliter = false;
                    // The user cannot drag the splitter. SetSplitContainerSize places it at the
                    // width of the widest left-side control.
                    m_BindSplitContainer.IsSplitterFixed = true;
                    m_BindSplitContainer.Dock = DockStyle.Fill;
                    //创建单据数据填写界面
                    m_BindPanel = new UPanel();
                    m_BindPanel.AutoScroll = true;
                    m_BindPanel.Controls.Add(this.m_BindSplitContainer);
                    this.BizContainer.Controls.Add(m_BindPanel);
                }
                return m_BindSplitContainer;
            }
        }

        /// <summary>
        /// 用户界面布局【true-多页显示，false-单页显示】
        /// </summary>
        public bool IsMorePage { get; private set; }

        /// <summary>
        /// BizContainer 最大高度
        /// </summary>
        internal int FixedMaxHeight { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public BFormLayout()
        {
            m_AutoFillPages = new List<string>();
            //灵活界面高度
            m_MaxFixedOffset = 0;
            m_ExtendPanels = new Dictionary<String, Control>();
        }

        #endregion

        #region 界面布局

        /// <summary>
        /// 创建专用模块用户界面
        /// </summary>
        /// <param name="moduleId">模块Id</param>
        /// <param name="enableChangedStyle">是否允许改变样式</param>
        internal void CreateBizInterface(string moduleId, bool enableChangedStyle)
        {
            // The config is kept on HintControlMenu.Tag so that SetHintBarState can later update
            // IsShowHint on the same object and store it again. It can be null when no local
            // config exists.
            BInterfaceModeManage managers = new BInterfaceModeManage();
            MUserInterfaceMode myConfig = managers.GetLocalConfig(moduleId);
            this.HintControlMenu.Tag = myConfig;
            // Only configured mode raises the load events and runs the measuring in EndInit.
            // Normal mode only applies hint visibility to the existing form.
            if (enableChangedStyle) //启用界面配置
            {
                this.ResetInterfaceByConfig(myConfig);
            }
            else//正常模式
            {
                this.ResetNormalModelInterface(myConfig);
            }
            //加入绑定事件
            this.EnterManager.AddBindControl(this.BizContainer.Controls);
        }

        /// <summary>
        /// 配置模式加载模块
        /// </summary>
        /// <param name="myConfig">界面配置</param>
        private void ResetInterfaceByConfig(MUserInterfaceMode myConfig)
        {
            // Layout of BizContainer stays suspended while the host adds controls and is resumed
            // in EndInit. A null config gives a single page with the hint hidden. ShowModel 1
            // gives a single page, and any other value gives multiple pages.
            this.BeginInit();
            // IsMorePage must be set before the load event is raised. The public AddBizControl
            // throws when it is true, and CreateBizControlGroup throws when it is false.
            this.IsMorePage = false;
            if (myConfig == null)
            {
                this.SetHintBarVisible(false);
                if (this.OnLoadOnePageControl != null)
                    this.OnLoadOnePageControl(this);
            }
            else
            {
                if (myConfig.ShowModel == 1)
                {
                    this.SetHintBarVisible(myConfig.IsShowHint);
                    if (this.OnLoadOnePageControl != null)
                        this.OnLoadOnePageControl(this);
                }
                else
                {
                    this.IsMorePage = true;
                    this.SetHintBarVisible(myConfig.IsShowHint);
                    if (this.OnLoadMorePageControl != null)
                        this.OnLoadMorePageControl(this);
                }
            }
            // After this call m_EndInit is true, so AppendBizControl and AppendBizControlGroup
            // stop throwing.
            this.EndInit();
        }

        /// <summary>
        /// 开始加载
        /// </summary>
        private void BeginInit()
        {
            this.BizContainer.SuspendLayout();
        }

        /// <summary>
        /// 设置提示控件的状态
        /// </summary>
        /// <param name="visible">是否显示</param>
        private void SetHintBarVisible(bool visible)
        {
            this.HintControlMenu.Checked = visible;
            this.EnteringHintBar.Visible = visible;
        }

        /// <summary>
        /// 结束加载
        /// </summary>
        private void EndInit()
        {
            // The tab and split sizes are set first, so that SetBizContainerSize measures their
            // final sizes. SetTabControlSize also updates m_MaxFixedOffset, which
            // SetBizContainerSize adds to the content height.
            this.SetTabControlSize();
            this.SetSplitContainerSize();
            this.SetFormSize(true);
            // ResumeLayout(false) resumes without forcing an immediate layout pass. The sizes were
            // already set explicitly above.
            this.BizContainer.ResumeLayout(false);
            this.m_EndInit = true;
        }

        /// <summary>
        /// 计算单据容业界面高度
        /// </summary>
        /// <returns>单据容业界面高度</returns>
        private int CalculateBizContainerMaxHeight()
        {
            //单据最大高度
            Screen sc = Screen.FromPoint(new Point(Cursor.Position.X, Cursor.Position.Y));
            // The height limit is the working area of the screen under the cursor, minus the
            // container's top, 1, the hint bar height when it is shown, and 10. For example, a
            // working area of 1040, a top of 60 and a 40-pixel visible hint bar give
            // 1040-60-1-40-10 = 929.
            int myHeight = sc.WorkingArea.Height - this.BizContainer.Top - 1;
            if (this.HintControlMenu.Checked)
                myHeight = myHeight - this.EnteringHintBar.Height;
            myHeight = myHeight - 10;
            return myHeight;
        }

        /// <summary>
        /// 设置单据界面尺寸
        /// </summary>
        /// <param name="isInit">是否为初始化</param>
        private void SetFormSize(Boolean isInit)
        {
            //只设定一次
            if (!m_EndInit || !IsMorePage)
                this.SetBizContainerSize();
            //单据高度
            int myFormHeight = BizContainer.Top + BizContainer.Height + 2;
            //提示行现合
            if (this.HintControlMenu.Checked) myFormHeight += this.EnteringHintBar.Height;
            else myFormHeight += 6;
            //单据宽度
            int myFormWidth = BizContainer.Width + BizContainer.Left + 2;
            // The form width is the container's left plus its width plus 2, and 12 more when the
            // tab control exists. For example, left 5 and width 600 give 607, or 619 with tabs.
            // The height is the container's bottom plus 2, plus the hint bar height or 6.
            if (this.m_BindTabControl != null) myFormWidth += 12;
            // Both limits are cleared first because an assigned Size is clamped to the current
            // MinimumSize and MaximumSize. Setting both limits to the new size afterwards fixes
            // the form at that size.
            this.CurrentForm.MinimumSize = System.Drawing.Size.Empty;
            this.CurrentForm.MaximumSize = System.Drawing.Size.Empty;
            this.CurrentForm.Size = new System.Drawing.Size(myFormWidth, myFormHeight);
            this.CurrentForm.MinimumSize = this.CurrentForm.Size;
            this.CurrentForm.MaximumSize = this.CurrentForm.Size;
        }

        /// <summary>
        /// 设置单据列表区域最大宽度
        /// </summary>
        private void SetBizContainerSize()
        {
            //计算界面高度
            int myHeight = this.CalculateBizContainerMaxHeight();
            // The starting value of 2 counts toward the total content height.
            int controlsHeight = 2;
            int controlsMaxWidth = 0;
            //计算所有控件的高度和最高控件的宽度
            foreach (Control myCtrl in this.BizContainer.Controls)
            {
                // Every direct child is summed, including the tab control or m_BindPanel when they
                // exist, and the widest child is tracked.
                controlsHeight += myCtrl.Height;
                controlsMaxWidth = Math.Max(controlsMaxWidth, myCtrl.Width);
            }
            // The width is captured only on the first measurement. Later calls reuse it even when
            // wider controls have been appended since.
            if (this.m_BizPanelMaxWidth == 0)
                this.m_BizPanelMaxWidth = controlsMaxWidth;
            //设置面板的尺寸
            if (controlsHeight + this.m_MaxFixedOffset >= myHeight)
            {
                // When the content height plus the offset reaches the screen limit, the container
                // is capped at that limit and widened for a vertical scroll bar. For example,
                // content 900, offset 50 and limit 929 give 950 ≥ 929, so the height is 929. With
                // a width of 600 and a 17-pixel scroll bar, the width is 625.
                this.BizContainer.Height = myHeight;
                this.BizContainer.Width = m_BizPanelMaxWidth + SystemInformation.VerticalScrollBarWidth + 8;
            }
            else
            {
                // The content fits, so the container takes the content height plus the offset. For
                // example, content 500 and offset 0 give a height of 500 and a width of 608.
                this.BizContainer.Height = controlsHeight + this.m_MaxFixedOffset;
                this.BizContainer.Width = m_BizPanelMaxWidth + 8;
            }
        }

        /// <summary>
        /// 重设状态为未配置的状态
        /// </summary>
        private void ResetNormalModelInterface(MUserInterfaceMode myConfig)
        {
            // Without a config, the menu item and its separator are hidden, and the hint bar's own
            // visibility is left as it is.
            if (myConfig == null)
            {
                //当没有任何配置时，就隐藏提示和分隔线
                this.HintControlMenu.Visible = false;
                this.HintSepLine.Visible = false;
            }
            else
            {
                this.HintControlMenu.Checked = myConfig.IsShowHint;
                this.EnteringHintBar.Visible = myConfig.IsShowHint;
                if (!myConfig.IsShowHint)
                {
                    // When the hint is hidden, the form shrinks by the hint bar height less 10.
                    // For example, a 40-pixel bar shrinks the form by 30.
                    this.CurrentForm.Height = this.CurrentForm.Height - this.EnteringHintBar.Height + 10;
                }
            }
        }

        /// <summary>
        /// 设置绑定区最优尺寸
        /// </summary>
        private void SetSplitContainerSize()
        {
            // This does nothing unless AddSplitControl has created the split container.
            if (this.m_BindSplitContainer == null) return;
            int myWidth = 0;
            int myMaxHeight = 0;
            // Each control is measured before it is docked to the top, because docking stretches
            // its width to the panel.
            foreach (Control myCtrl in this.m_BindSplitContainer.Panel1.Controls)
            {
                if (myCtrl.Width > myWidth)
                    myWidth = myCtrl.Width;
                myMaxHeight += myCtrl.Height;
                myCtrl.Dock = DockStyle.Top;
            }
            int myWidth2 = 0;
            int myMaxHeight2 = 0;
            foreach (Control myCtrl in this.m_BindSplitContainer.Panel2.Controls)
            {
                if (myCtrl.Width > myWidth2)
                    myWidth2 = myCtrl.Width;
                myMaxHeight2 += myCtrl.Height;
                myCtrl.Dock = DockStyle.Top;
            }
            //界面大小
            int myHeight = Math.Max(myMaxHeight, myMaxHeight2) + 28;
            m_BindPanel.Size = new System.Drawing.Size(myWidth + myWidth2, myHeight);
            this.m_BindSplitContainer.SplitterDistance = myWidth;
        }

        /// <summary>
        /// 调整选项卡控件尺寸
        /// </summary>
        private void SetTabControlSize()
        {
            // Pages are measured only if some group has created the tab control.
            if (this.m_BindTabControl == null) return;
            int formWidth = 0;
            int maxFormHeight = 0;

            // The width is the widest control across all pages. The height is the tallest page,
            // with each page's height being the sum of its controls.
            foreach (TabPage myCtrl in this.m_BindTabControl.TabPages)
            {
                //计算界面高度和宽度
                int pageFormHeight = 0;//当前页面的总高度
                foreach (Control myCtl in myCtrl.Controls)
                {
                    if (myCtl.Width > formWidth) formWidth = myCtl.Width;
                    pageFormHeight += myCtl.Height;
                    myCtl.Dock = DockStyle.Top;
                }

                //调整灵活高度
                if (pageFormHeight > this.FixedMaxHeight - 150)
                {
                    // A page taller than FixedMaxHeight-150 is counted at that limit, and the
                    // excess is kept as m_MaxFixedOffset. The offset only ever grows. For example,
                    // FixedMaxHeight 700 and a 620-pixel page give a limit of 550 and an offset of
                    // 70. SetBizContainerSize later adds that offset.
                    this.m_MaxFixedOffset = Math.Max(this.m_MaxFixedOffset,
                                      pageFormHeight - (this.FixedMaxHeight - 150));
                    pageFormHeight = this.FixedMaxHeight - 150;
                }

                if (pageFormHeight > maxFormHeight) maxFormHeight = pageFormHeight;

                //自动填充界面，左右子区
                if (this.m_AutoFillPages.Contains(myCtrl.Text) && myCtrl.Controls.Count > 0)
                {
                    // Auto-fill pages are matched by their title. Controls[0] is the control added
                    // last, because each group control is moved to child index 0. That control is
                    // made to fill the page without padding.
                    myCtrl.Controls[0].Padding = new System.Windows.Forms.Padding(0);
                    myCtrl.Controls[0].Dock = DockStyle.Fill;
                }
            }
            // A fixed 28 is added to the tallest page height before sizing the tab control.
            maxFormHeight += 28;
            this.m_BindTabControl.Size = new Size(formWidth, maxFormHeight);
        }
        #endregion

        #region 单据操作

        private void BindTabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {                                                                                                
            // The switch is vetoed only when the form's active control is a UserControl whose own
            // active control is a UComboBoxBase that has not passed validation. Any other focus
            // lets the switch proceed.
            UserControl uctrl = this.CurrentForm.ActiveControl as UserControl;
            if (uctrl == null) return;
            UComboBoxBase comboBox = uctrl.ActiveControl as UComboBoxBase;
            if (comboBox == null) return;
            if (!comboBox.IsValidatePass) e.Cancel = true;
        }

        private void BindTabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (this.OnTabControlSelected != null)
                this.OnTabControlSelected(sender, e);
        }


        /// <summary>
        /// 添加控件组到Biz容器
        /// </summary>
        /// <param name="controls">控件组</param>
        public void AddBizControl(params Control[] controls)
        {
            // This is valid only in single-page mode. Each control goes through the private
            // AddBizControl with index -1.
            if (controls == null)
                throw new CysaRelException(ExceptionType.System, "参数对象不能为null");

            if (IsMorePage) //不能为多界面
                throw new CysaRelException(Resources.H_2143, ExceptionType.BizCert);

            // Each control is moved to child index 0. Top-docked controls stack in reverse child
            // order, so the controls appear top to bottom in the order they are passed.
            for (int i = 0; i < controls.Length; i++)
            {
                this.AddBizControl(controls[i], -1);
            }
        }

        /// <summary>
        /// 添加控件到界面上（有保护措施）
        /// </summary>
        /// <param name="sender">添加的BIZ控件</param>
        /// <param name="myIndex">插入到位置</param>
        /// <param name="resetSize">是否重置界面大小</param>
        public void AppendBizControl(Control sender, int myIndex = -1, bool resetSize = false)
        {
            // This may be used only after EndInit has finished the initial layout.
            if (!m_EndInit) //未初始化不能使用该函数
                throw new CysaRelException(Resources.H_2144, ExceptionType.CommonFun);
            // A blank name gets a generated UUID, because m_ExtendPanels is keyed by Name.
            if (string.IsNullOrEmpty(sender.Name))
                sender.Name = LocalCodeManage.CreateUUID();
            this.AddBizControl(sender, myIndex);
            if (resetSize) this.ReSetFormSize();
            // A known name, from an earlier append or remove, only goes back into BindControls. A
            // first-time control is bound through AddBindControl and then recorded.
            if (this.m_ExtendPanels.ContainsKey(sender.Name))
            {
                this.EnterManager.BindControls.Add(sender);
            }
            else
            {
                this.EnterManager.AddBindControl(sender);
                this.m_ExtendPanels.Add(sender.Name, sender);
            }
        }

        /// <summary>
        /// 移除指定子控件
        /// </summary>
        /// <param name="sender">子控件</param>
        /// <param name="resetSize">是否重置界面大小</param>
        public void RemoveBizControl(Control sender, bool resetSize = false)
        {
            if (sender == null) throw new CysaRelException(ExceptionType.System, "参数对象不能为null");
            // A blank name gets a generated UUID here too, so the record made below has a key that
            // a later AppendBizControl will match.
            if (string.IsNullOrEmpty(sender.Name)) sender.Name = LocalCodeManage.CreateUUID();
            this.BizContainer.Controls.Remove(sender);
            this.EnterManager.BindControls.Remove(sender);
            if (resetSize) this.ReSetFormSize();
            // The name is recorded so that appending the same control again takes the plain re-add
            // path.
            if (!this.m_ExtendPanels.ContainsKey(sender.Name))
                this.m_ExtendPanels.Add(sender.Name, sender);
        }

        /// <summary>
        /// 添加分割线区控件到Biz容器
        /// </summary>
        /// <param name="isLeft">是否为分割线左侧输入控件</param>
        /// <param name="controls">控件组</param>
        public void AddSplitControl(bool isLeft, params Control[] controls)
        {
            //添加控件
            for (int i = 0; i < controls.Length; i++)
            {
                // Each control gets 6 pixels of bottom padding. Reading BindSplitContainer creates
                // the split container and its panel on the first call.
                controls[i].Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
                if (isLeft)
                {
                    this.BindSplitContainer.Panel1.Controls.Add(controls[i]);
                    // Moving the control to index 0 stacks the controls top to bottom in the order
                    // they are passed, as in AddBizControl.
                    this.BindSplitContainer.Panel1.Controls.SetChildIndex(controls[i], 0);
                }
                else
                {
                    this.BindSplitContainer.Panel2.Controls.Add(controls[i]);
                    this.BindSplitContainer.Panel2.Controls.SetChildIndex(controls[i], 0);
                }
                this.SetBizGroupParam(controls[i]);
            }
        }

        /// <summary>
        /// 往当前单据子分组方法
        /// </summary>
        /// <param name="pageTtitle">分组标题</param>
        /// <param name="controls">输入区域控件组</param>
        public void AddBizControlGroup(string pageTtitle, params Control[] controls)
        {
            // Adds a group without auto-fill, appended after the existing pages.
            CreateBizControlGroup(pageTtitle, false, -1, controls);
        }

        /// <summary>
        /// 往当前单据子分组方法
        /// </summary>
        /// <param name="pageTtitle">分组标题</param>
        /// <param name="autoFill">是否自动填充</param>
        /// <param name="controls">输入区域控件组</param>
        public void AddBizControlGroup(string pageTtitle, bool autoFill, params Control[] controls)
        {
            // Same as the overload above, but the page is listed for auto-fill when autoFill is
            // true.
            CreateBizControlGroup(pageTtitle, autoFill, -1, controls);
        }

        /// <summary>
        /// 追加新的控件组到指定的控件组
        /// </summary>
        /// <param name="pageTtitle">界面标题</param>
        /// <param name="myIndex">追加到位置</param>
        /// <param name="autoFill">是否自动填充</param>
        /// <param name="controls">待追加的控件</param>
        public void AppendBizControlGroup(string pageTtitle, bool autoFill, int myIndex = -1,
                                    params Control[] controls)
        {
            // The checks are the same as for AppendBizControl: initialisation must be finished and
            // IsMorePage must be true.
            if (!m_EndInit)
                throw new CysaRelException(Resources.H_2144, ExceptionType.CommonFun);
            //加到界面
            TabPage tabPage = this.CreateBizControlGroup(pageTtitle, autoFill, myIndex, controls);
            // Only the tab control is re-measured here. The form size is not recomputed.
            this.SetTabControlSize();
            //加入绑定事件
            if (this.m_ExtendPanels.ContainsKey(tabPage.Name))
            {
                // Pages are tracked by their name, "p" plus the title. A known page has its
                // controls re-added straight to BindControls, while a new page has each control
                // bound through AddBindControl.
                foreach (Control myCtrl in controls)
                    this.EnterManager.BindControls.Add(myCtrl);
            }
            else
            {
                foreach (Control myCtrl in controls)
                    this.EnterManager.AddBindControl(myCtrl);
                this.m_ExtendPanels.Add(tabPage.Name, tabPage);
            }
        }

        /// <summary>
        /// 移除指定的控件组
        /// </summary>
        /// <param name="pageTitle">控件组名称</param>
        public void RemoveBizControlGroup(string pageTitle)
        {
            //检验合法性
            if (string.IsNullOrEmpty(pageTitle))
                throw new CysaRelException(ExceptionType.System, "参数对象不能为null");
            //从界面上移除包含指定控件的TabPage
            string pageName = "p" + pageTitle;
            // The page is found by the same "p"+title key used in CreateBizControlGroup. Reading
            // BindTabControl creates the tab control if it does not exist yet.
            TabPage tabPage = this.BindTabControl.TabPages[pageName];
            // An unknown title is ignored without an error.
            if (tabPage == null) return;
            this.BindTabControl.Controls.Remove(tabPage);
            // Only the page's direct children are removed from the binding list.
            foreach (Control cl in tabPage.Controls)
                this.EnterManager.BindControls.Remove(cl);
            // The page name is recorded so that appending the group again only restores the
            // binding.
            if (!this.m_ExtendPanels.ContainsKey(tabPage.Name))
                this.m_ExtendPanels.Add(tabPage.Name, tabPage);
        }

        /// <summary>
        /// 创建单据控件组
        /// </summary>
        /// <param name="pageTitle">界面标题</param>
        /// <param name="autoFill">是否自动填充</param>
        /// <param name="myIndex">插入位置</param>
        /// <param name="controls">待插入控件组</param>
        /// <returns>界面</returns>
        private TabPage CreateBizControlGroup(string pageTitle, bool autoFill, int myIndex,
                                        params Control[] controls)
        {
            //检验合法性
            if (controls == null || controls.Length == 0)
                throw new CysaRelException(ExceptionType.System, "参数对象不能为null");
            // Groups are allowed only in multi-page mode, which is set by ResetInterfaceByConfig.
            if (!IsMorePage) //必须为多界面
                throw new CysaRelException(Resources.H_2142, ExceptionType.BizCert);
            //添加控件
            TabPage tabPage = new TabPage();
            tabPage.BackColor = this.CurrentForm.BackColor;
            // The name "p"+title is the key used by RemoveBizControlGroup and m_ExtendPanels.
            tabPage.Name = "p" + pageTitle;
            tabPage.Text = pageTitle;
            tabPage.AutoScroll = true;
            // An index of -1 appends the page at the end; any other value inserts it at that tab
            // position.
            if (myIndex == -1)
                this.BindTabControl.Controls.Add(tabPage);
            else
                this.BindTabControl.TabPages.Insert(myIndex, tabPage);
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
                tabPage.Controls.Add(controls[i]);
                // Moving each control to index 0 keeps the passed order top to bottom. It also
                // makes the last-passed control Controls[0], the one that auto-fill docks to fill
                // the page.
                tabPage.Controls.SetChildIndex(controls[i], 0);
                this.SetBizGroupParam(controls[i]);
            }
            //添加自动填充页面
            if (autoFill) this.m_AutoFillPages.Add(pageTitle);
            return tabPage;
        }

        /// <summary>
        /// 添加控件到界面上（无保护措施）
        /// </summary>
        /// <param name="sender">子控件</param>
        /// <param name="myIndex">插入到位置</param>
        private void AddBizControl(Control sender, int myIndex = -1)
        {
            // Controls are docked to the top with 6 pixels of bottom padding.
            if (sender == null) throw new CysaRelException(ExceptionType.System, "参数对象不能为null");
            sender.Dock = DockStyle.Top;
            sender.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.BizContainer.Controls.Add(sender);
            // An index of -1 moves the control to index 0, which places it below the earlier
            // controls. Any other index puts it at that z-order position.
            if (myIndex == -1)
            {
                this.BizContainer.Controls.SetChildIndex(sender, 0);
            }
            else
            {
                this.BizContainer.Controls.SetChildIndex(sender, myIndex);
            }
            this.SetBizGroupParam(sender);
        }

        /// <summary>
        /// 设置Biz容器性
        /// </summary>
        /// <param name="sender">子控件</param>
        private void SetBizGroupParam(Control sender)
        {
            // Controls that implement IBizGroup get the form as their owner; other controls are
            // left unchanged.
            IBizGroup group = sender as IBizGroup;
            if (group == null) return;
            group.Owner = this.CurrentForm;
        }
        #endregion

        /// <summary>
        /// 设置提示菜单状态
        /// </summary>
        internal void SetHintBarState(bool enableChangedStyle)
        {
            // The checked state is toggled before SetFormSize runs, because
            // CalculateBizContainerMaxHeight and the form height both read
            // HintControlMenu.Checked.
            this.HintControlMenu.Checked = !this.HintControlMenu.Checked;
            this.EnteringHintBar.Visible = this.HintControlMenu.Checked;
            SetFormSize(false);
            // The change is stored only when CreateBizInterface found a local config and put it on
            // Tag.
            MUserInterfaceMode myInterface = this.HintControlMenu.Tag as MUserInterfaceMode;
            if (myInterface != null)
            {
                BInterfaceModeManage manages = new BInterfaceModeManage();
                myInterface.IsShowHint = this.HintControlMenu.Checked;
                manages.UpdateLocalRecord(myInterface);
            }
        }

        /// <summary>
        /// 重新设置版本大小,避免界面重叠
        /// </summary>
        internal void ReSetFormSize()
        {
            // Layout is suspended on both the form and the container while sizes change. The
            // container resumes without a forced layout, and the form resumes with a normal
            // layout.
            this.CurrentForm.SuspendLayout();
            this.BizContainer.SuspendLayout();
            this.SetFormSize(false);
            this.BizContainer.ResumeLayout(false);
            this.CurrentForm.ResumeLayout();
        }

        /// <summary>
        /// 设置Form焦点
        /// </summary>
        internal void SetFocus()
        {
            // Does nothing in single-page mode, and does not create the tab control.
            if (this.m_BindTabControl == null) return;
            this.m_BindTabControl.Focus();
        }
    }
}
