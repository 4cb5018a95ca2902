/*
 * Builds the row of business-system buttons across the top of a bound control and turns clicks on
 * them into AfterClickButton calls that carry the clicked MBizSystem. Systems come from the
 * configuration list, then plugin-provided systems, then InstallSystems. The first eight become
 * labels placed left to right after an optional home button, and the rest go into a context menu
 * opened from a narrow drop button. Each label keeps its MBizSystem in Tag, and the hovered and
 * last-clicked labels are tracked so their Paint handler draws the hover or click background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.MainForm.MultipleForm
{
    /// <summary>
    /// 创建顶部业务系统菜单面板
    /// </summary>
    internal class BCreateTopPanel
    {
        /// <summary>
        /// Supplies the home page control and the base system list that Create reads.
        /// </summary>
        MMultipleConfig m_CurrentConfig;

        /// <summary>
        /// Every label created here, including the home and drop buttons, is added to this
        /// control's Controls.
        /// </summary>
        Control m_BindPanel;

        UStyle.ULabel m_HomePageButton;
        UStyle.ULabel m_DropButton;
        ContextMenuStrip m_DorpMenu;

        //移动指针位置下的按钮：当指针离段后将自动清除状态----------
        UStyle.ULabel m_MoveLabel;
        //通过单点操作的按钮---通过这个按钮显示当前控制的操作状态----
        UStyle.ULabel m_ClickLabel;

        /// <summary>
        /// Starts false, so buttons stay enabled unless their own model forbids them.
        /// </summary>
        bool m_IsForbidden;

        /// <summary>
        /// Background images drawn behind the hovered and clicked labels; RefreshCurrentStyle
        /// reloads them.
        /// </summary>
        Image m_MainHover;
        Image m_MainClick;

        /// <summary>
        /// 创建顶部业务系统菜单面板
        /// </summary>
        /// <param name="sender">绑定控件</param>
        /// <param name="myConfig">多界面配置</param>
        public BCreateTopPanel(Control sender, MMultipleConfig myConfig)
        {
            m_BindPanel = sender;
            m_CurrentConfig = myConfig;
            m_BizButtonList = new List<UStyle.ULabel>();
            m_MainHover = StyleManage.GetImage("top_hover.png");
            m_MainClick = StyleManage.GetImage("top_click.png");
        }


        #region 接口定义

        /// <summary>
        /// 首页按钮
        /// </summary>
        public UStyle.ULabel HomePageButton
        {
            get
            {
                // Created and added to the panel on first access, so just reading this property
                // places the home button; Create and CreateDropButton read it only when the config
                // has a home page.
                if (m_HomePageButton == null)
                {
                    m_HomePageButton = CreateHomePageButton();
                    m_BindPanel.Controls.Add(m_HomePageButton);
                }
                return m_HomePageButton;
            }
        }



        ContextMenuStrip DorpMenu
        {
            get
            {
                // Created lazily when the first overflow system is added.
                if (m_DorpMenu == null)
                {
                    m_DorpMenu = new ContextMenuStrip();
                    m_DorpMenu.Name = "dropSystem";
                }
                return m_DorpMenu;
            }
        }

        /// <summary>
        /// 接收和回送系统切换点击的委托引用
        /// </summary>
        public BizSystemClickEventHandler AfterClickButton { get; set; }


        /// <summary>
        /// 是否禁用菜单系统操作
        /// </summary>
        /// <example>
        /// 在基础信息维护的时间，大多数的系统菜单是没有办法点击的操作。
        /// </example>
        public bool IsForbidden
        {
            get
            {
                return this.m_IsForbidden;
            }
            set
            {
                // Setting the same value again does nothing.
                if (m_IsForbidden == value) return;
                m_IsForbidden = value;
                foreach (var item in m_BizButtonList)
                {
                    // Setting false enables every listed button, including any that Create
                    // disabled from the model's IsForidden flag; the home button is not in this
                    // list and is never changed here.
                    item.Enabled = !value;
                }
                // The drop button exists only once Create has met more than eight systems.
                if (m_DropButton != null)
                    m_DropButton.Enabled = !value;
            }
        }

        /// <summary>
        /// 接收和设置额外安装的业务系统
        /// </summary>
        public List<MBizSystem> InstallSystems { get; set; }




        #endregion

        #region 基本操作



        /// <summary>
        /// 创建普通按钮
        /// </summary>
        /// <param name="model">按钮配置</param>
        /// <returns>按钮</returns>
        private UStyle.ULabel CreateButton(MBizSystem model)
        {
            UStyle.ULabel tempButton = new UStyle.ULabel();
            tempButton.Name = "tsbSys_" + model.SystemId;
            tempButton.Text = model.Name;
            // Tag holds the model that OpenBizSystem passes on and RefreshCurrentStyle reads.
            tempButton.Tag = model;
            tempButton.Image = model.ButtonImage;
            //按钮图片对齐方式
            tempButton.ImageAlign = ContentAlignment.TopCenter;
            //文本对齐方式
            tempButton.TextAlign = ContentAlignment.BottomCenter;
            //设置字体
            tempButton.Font = new Font("宋体", 9.0f);
            //设置文字固定颜色
            tempButton.ForeColor = StyleManage.GetColor("top_font.back");
            tempButton.BackColor = Color.Transparent;
            // Create places each next button at this width plus 2, which gives 86-pixel slots.
            tempButton.Size = new Size(84, 90);

            tempButton.Padding = new Padding(0, 10, 0, 8);


            tempButton.Top = 20;

            tempButton.MouseClick += myButton_MouseClick;
            tempButton.MouseEnter += myButton_MouseEnter;
            tempButton.MouseLeave += myButton_MouseLeave;
            // Painting depends on m_MoveLabel and m_ClickLabel, so the handlers that change them
            // invalidate the labels affected.
            tempButton.Paint += DrawButtonBackground;
            return tempButton;
        }



        /// <summary>
        /// 绘制按钮背景
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">绘制参数</param>
        private void DrawButtonBackground(object sender, PaintEventArgs e)
        {
            Control tempCtrl = sender as Control;
            // The image is drawn at its own size from the top-left corner, not scaled to the
            // label, and the click image uses the hover image's size.
            Rectangle rec = new Rectangle(0, 0, m_MainHover.Width, m_MainHover.Height);
            // A label that is both hovered and clicked gets the hover image; all other labels get
            // no background.
            if (tempCtrl == m_MoveLabel)
                e.Graphics.DrawImage(m_MainHover, rec);
            else if (tempCtrl == m_ClickLabel)
                e.Graphics.DrawImage(m_MainClick, rec);
            else
            {
            }
        }

        private void myButton_MouseLeave(object sender, EventArgs e)
        {
            // Invalidated before the field is cleared; the repaint comes later, when the label is
            // no longer the hover target, so its hover background disappears.
            if (m_MoveLabel != null)
                m_MoveLabel.Invalidate();
            m_MoveLabel = null;
        }

        private void myButton_MouseEnter(object sender, EventArgs e)
        {
            m_MoveLabel = sender as UStyle.ULabel;
            m_MoveLabel.Invalidate();
        }






        private void myButton_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks open a system.
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            OpenBizSystem(sender);
        }

        private void OpenBizSystem(object sender)
        {
            MBizSystem model = null;
            UStyle.ULabel myButton = sender as UStyle.ULabel;
            // Drop-down menu items also arrive here; they pass their model on but do not change
            // the click highlight.
            if (myButton == null)
            {
                ToolStripMenuItem myItem = sender as ToolStripMenuItem;
                // Any other sender is ignored.
                if (myItem == null) return;
                model = myItem.Tag as MBizSystem;
            }
            else
            {
                //设置按键单击的效果-------------
                if (m_ClickLabel != null)
                    m_ClickLabel.Invalidate();
                // The previously clicked label was invalidated first to remove its click
                // background, and this one is repainted with it.
                m_ClickLabel = myButton;
                m_ClickLabel.Invalidate();
                // model is null when Tag holds no MBizSystem, and the callback still receives it.
                model = myButton.Tag as MBizSystem;
            }
            // With no subscriber, a click only updates the highlight.
            if (this.AfterClickButton != null)
                this.AfterClickButton(model);
        }


        /// <summary>
        /// 创建更多按钮
        /// </summary>
        /// <returns>更多按钮引用</returns>
        private UStyle.ULabel CreateDropButton()
        {

            //控件本身是一个按钮
            MBizSystem tempModel = new MBizSystem();
            // The drop button is an ordinary label built from a model with this SystemId and no
            // text, so it carries a Tag and RefreshCurrentStyle restyles it like the others.
            tempModel.SystemId = "dropSys";
            tempModel.Name = string.Empty;
            // The drop button gets the hover handlers from CreateButton. A left click only opens
            // the menu.
            UStyle.ULabel tempButton = CreateButton(tempModel);
            tempButton.MouseClick -= myButton_MouseClick;
            // Leaves room for 8 slots of 86 after the home button, or after 8 when there is none
            // (the slots then start at 10). With the home button at 20 and
            // width 84: 20 + 84 + 688 + 6 = 798.
            tempButton.Left = (m_CurrentConfig.HomePage == null ? 8 : HomePageButton.Left + HomePageButton.Width) + 8 * 86 + 6;
            tempButton.Click += ShowDropSystemMenu;
            // Narrowed to 25 after CreateButton set the width to 84.
            tempButton.Width = 25;
            // Added to the panel here, whereas Create adds the plain buttons itself.
            m_BindPanel.Controls.Add(tempButton);
            return tempButton;
        }



        UStyle.ULabel CreateHomePageButton()
        {
            MBizSystem model = new MBizSystem();
            model.SystemId = "IndexPage";
            model.Name = Properties.Resources.H_369;
            model.ButtonImage = StyleManage.GetImage("top-index.png");
            // The home model's panel is supplied on demand through ReadHomePage, which returns the
            // configured home page control.
            model.OnCreateBindPanel = ReadHomePage;
            model.BindPanel.Dock = DockStyle.Fill;
            //首页默认样式
            UStyle.ULabel myButton = CreateButton(model);
            // At 20 the home button's right edge is at 104, so Create places the first system
            // button at 106.
            myButton.Left = 20;
            return myButton;
        }

        /// <summary>
        /// 创建一个下拉的导航按钮选择项
        /// </summary>
        /// <param name="model">切换的界面的配置信息</param>
        /// <returns>下拉导航按钮选择项</returns>
        private ToolStripMenuItem CreateDropSystemItem(MBizSystem model)
        {
            ToolStripMenuItem tempItem = new ToolStripMenuItem();
            // Uses the same name prefix and Tag as a label button, so OpenBizSystem reads the
            // model in the same way.
            tempItem.Name = "tsbSys_" + model.SystemId;
            tempItem.Text = model.Name;
            tempItem.Tag = model;
            tempItem.Click += myItem_Click;
            return tempItem;
        }


        private void myItem_Click(object sender, EventArgs e)
        {
            OpenBizSystem(sender);
        }

        /// <summary>
        /// 显示更多按钮中的业务菜单切换列表
        /// </summary>
        /// <param name="sender">触发显示更多列表的按钮（"更多"）</param>
        /// <param name="e">触发事件的参数</param>
        private void ShowDropSystemMenu(object sender, EventArgs e)
        {
            // The menu opens directly below the drop button's left edge.
            DorpMenu.Show(m_DropButton, 0, m_DropButton.Height);
        }


        #endregion






        #region 创建对应的业务系统分区按钮---------

        /// <summary>
        /// 接收和设置菜单按钮
        /// </summary>
        List<UStyle.ULabel> m_BizButtonList;


        /// <summary>
        /// 得到最终形成的所有业务系统
        /// </summary>
        /// <returns>业务系统集合</returns>
        /// <example>
        /// 包括下列的数据
        /// 1.用户定义的
        /// 2.来自于目录选择的
        /// 3.来自于BIU的业务系统
        /// 
        /// 说明解决的问题：
        /// 1.配置信息中存在的系统
        /// 2.并且存在对应的插件---开发者添加的
        /// </example>
        List<MBizSystem> ReadBizSystemCollection()
        {
            //基于功能和可读性的考虑------
            List<MBizSystem> tempColletion = m_CurrentConfig.BizSystemCollection;
            // A missing config list is replaced with a new one; when the list exists, plugin and
            // installed systems are appended to the same list object the configuration holds.
            if (tempColletion == null)
                tempColletion = new List<MBizSystem>();
            //增加动态操作的BIU的系统-----
            //BIUP形成的业务系统-------
            BPluginSystem myAgent = new BPluginSystem();
            // A null result from the plugin reader adds nothing.
            List<MBizSystem> pluginSysCollection = myAgent.ReadExtendSystem();
            if (pluginSysCollection != null)
                tempColletion.AddRange(pluginSysCollection);
            //在行业模式下可能会根据标准包装业务系统----------
            if (InstallSystems != null)
                tempColletion.AddRange(InstallSystems);
            // Order decides placement: only the first eight entries get top buttons, and
            // configured systems come before plugin and installed ones.
            return tempColletion;
        }


        /// <summary>
        /// 读取首页面板
        /// </summary>
        /// <param name="sortId">分类标识</param>
        /// <returns>首页面板</returns>
        Control ReadHomePage(string sortId)
        {
            // sortId is ignored; the same home control is always returned.
            return m_CurrentConfig.HomePage;
        }

        /// <summary>
        /// 创建业务系统按钮
        /// </summary>
        /// <example>
        /// 如果使用多界面形式，那么单击一个业务系统切换按钮，那么就切换到另外一个主界面上
        /// </example>
        public void Create()
        {
            //如果设置了在界面中隐藏切换按钮，那么就不显示更多按钮------
            if (m_DropButton != null)
                m_DropButton.Visible = false;

            // Each call reads the list again and adds a fresh set of labels to the panel and to
            // m_BizButtonList.
            List<MBizSystem> collection = ReadBizSystemCollection();

            // Without a home page the first button sits at 10; with one it sits 2 pixels after it,
            // for example 20 + 84 + 2 = 106.
            int left = m_CurrentConfig.HomePage == null ? 10 : HomePageButton.Left + HomePageButton.Width + 2;
            for (int i = 0; i < collection.Count; i++)
            {
                MBizSystem tempModel = collection[i];
                // Indices 0 to 7 become labels; with 11 systems, 8 labels are placed and 3 items
                // go into the menu.
                if (i < 8)
                {
                    UStyle.ULabel tempButton = CreateButton(tempModel);
                    // Per-system disabling is applied here, and a later IsForbidden change
                    // overrides it.
                    tempButton.Enabled = !tempModel.IsForidden;
                    tempButton.Left = left;
                    m_BindPanel.Controls.Add(tempButton);
                    m_BizButtonList.Add(tempButton);
                    // Each step is 84 + 2 = 86, so with a home button the eighth label starts at
                    // 106 + 7 × 86 = 708.
                    left = left + tempButton.Width + 2;
                }
                else
                {
                    //新建更多按钮-------
                    if (m_DropButton == null)
                        m_DropButton = CreateDropButton();
                    else
                        m_DropButton.Visible = true;
                    // Overflow items are appended to the menu in list order.
                    ToolStripMenuItem tempDropItem = CreateDropSystemItem(tempModel);
                    DorpMenu.Items.Add(tempDropItem);
                }
            }
            // The home button starts highlighted; with no home page the field is null and no label
            // is highlighted.
            m_ClickLabel = m_HomePageButton;
        }




        #endregion



        /// <summary>
        /// 刷新样式显示
        /// </summary>
        public void RefreshCurrentStyle()
        {
            // Every label with an MBizSystem in its Tag is restyled, including the home and drop
            // buttons.
            foreach (Control control in this.m_BindPanel.Controls)
            {
                UStyle.ULabel myButton = control as UStyle.ULabel;
                if (myButton == null) continue;
                MBizSystem model = myButton.Tag as MBizSystem;
                if (model == null) continue;
                // Images are looked up by the biu_ prefix plus SystemId and replace the image
                // taken from the model at creation.
                myButton.Image = StyleManage.GetImage("biu_" + model.SystemId);
                myButton.ForeColor = StyleManage.GetColor("top_font.back");
            }
            // The new hover and click images take effect on the next repaint, because this method
            // invalidates nothing itself.
            m_MainHover = StyleManage.GetImage("top_hover.png");
            m_MainClick = StyleManage.GetImage("top_click.png");
        }

        
    }
}
