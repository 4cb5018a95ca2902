/*
 * A drop-down body that hosts a grid, tree, layout panel, date panel or month calendar inside one
 * split container, and sizes itself to fit. The grid, tree and layout overloads dock their control
 * to fill and pass a height and width to SetExtendControl. SetExtendControl places the main
 * control and an optional extension control into the two panels according to the requested side,
 * sets the splitter distance and computes this panel's size. It collapses the unused panel when no
 * extension is given. The date panel and calendar overloads put their control in Panel1, collapse
 * Panel2 and choose the size by the OS major version.
 */
using System;
using BRIRITOR.UStyle.Model;
using System.Windows.Forms;
using BRIRITOR.UStyle.ControlEx;
using System.Drawing;
using BRIRITOR.UStyle.StyleManage;
using System.ComponentModel;

namespace BRIRITOR.UStyle.BaseControl
{
    [ToolboxBitmap(typeof(PropertyGrid))]
    internal class UComboBoxPanel : UUserControl
    {
        #region 构造函数

        public UComboBoxPanel()
        {
            InitializeComponent();
            
            // The background colour is read from the current skin once, at construction; this
            // class does not update it later.
            this.BackColor= SkinStyleManage.CurrentSkin.CommonBackColor;
        }

        #endregion 构造函数

        #region 初始化界面

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="bindGrid">要绑定的网格</param>
        /// <param name="gridWidth">网格的宽度</param>
        /// <param name="myExtend">要绑定的扩展控件</param>
        /// <param name="myLocation">扩展控件位置</param>
        /// <returns></returns>
        public void InitInterface(UDataGridViewExtend bindGrid, int gridWidth, Control myExtend,
            ExContainerLocations myLocation)
        {
            if (bindGrid == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "网格");
            bindGrid.BorderStyle = BorderStyle.None;
            bindGrid.Dock = DockStyle.Fill;
            // The grid gets a fixed 30-pixel row header. It also gets 50 pixels of extra height: a
            // 200-high grid passes 250 on as the main height.
            bindGrid.RowHeadersWidth = 30;
            int gridHeight = bindGrid.Height + 50;
            SetExtendControl(bindGrid, gridHeight, gridWidth, myExtend, myLocation);
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="bindTree">要绑定的树</param>
        /// <param name="treeWidth">树的宽度</param>
        /// <param name="myExtend">要绑定的扩展控件</param>
        /// <param name="myLocation">扩展控件位置</param>
        /// <returns></returns>
        public void InitInterface(UTreeView bindTree, int  treeWidth, Control myExtend,
            ExContainerLocations myLocation)
        {
            if (bindTree == null)
                throw new ArgumentNullException("要绑定的树");
            bindTree.BorderStyle = BorderStyle.None;
            bindTree.Dock = DockStyle.Fill;
            int treeHeight = bindTree.Height + 50;
            SetExtendControl(bindTree, treeHeight, treeWidth, myExtend, myLocation);
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="bindLayout">要绑定的布局面板</param>
        /// <param name="myExtend">要绑定的扩展控件</param>
        /// <param name="myLocation">扩展控件位置</param>
        /// <returns></returns>
        public void InitInterface(UTableLayoutPanel bindLayout, Control myExtend,
            ExContainerLocations myLocation)
        {
            if (bindLayout == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "网格");
            bindLayout.BorderStyle = BorderStyle.None;
            bindLayout.Dock = DockStyle.Fill;
            // A layout panel gets no extra height margin, and its own width is used as the main
            // width.
            int lyHeight = bindLayout.Height;
            SetExtendControl(bindLayout, lyHeight, bindLayout.Width, myExtend, myLocation);
        }

        public void InitInterface(UDateTimePanel bindPanel)
        {
            if (bindPanel == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "网格");
            t_scList.Panel1.Controls.Add(bindPanel);
            t_scList.Panel2Collapsed = true;
            // A major version above 5 means Windows Vista or later. On older systems the panel is
            // made 40 narrower and 24 shorter than the date panel.
            if(System.Environment.OSVersion.Version.Major>5)
            {
                Width = bindPanel.Width;
                Height = bindPanel.Height;
            }
            else
            {
                Width = bindPanel.Width-40;
                Height = bindPanel.Height-24;
            }
        }

        public void InitInterface(MonthCalendar bindCalendar)
        {
            if (bindCalendar == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "网格");
            t_scList.Panel1.Controls.Add(bindCalendar);
            t_scList.Panel2Collapsed = true;
            if (System.Environment.OSVersion.Version.Major > 5)
            {
                // On newer systems the panel is 42 wider and 22 taller than the calendar. On older
                // ones it is 90 wider and 12 shorter.
                Width = bindCalendar.Width+42;
                Height = bindCalendar.Height+22;
            }
            else
            {
                Width = bindCalendar.Width + 90;
                Height = bindCalendar.Height -12;
            }
        }
        /// <summary>
        /// 设置扩展控件
        /// </summary>
        /// <param name="myControl">主控件</param>
        /// <param name="myHeight">主控件高度</param>
        /// <param name="myWidth">主控件宽度</param>
        /// <param name="myExtend">扩展控件</param>
        /// <param name="myLocation">扩展控件位置</param>
        private void SetExtendControl(Control myControl, int myHeight, int myWidth,
            Control myExtend, ExContainerLocations myLocation)
        {
            // A location outside the four cases leaves the panels and the size untouched, because
            // the switch has no default branch.
            switch (myLocation)
            {
                case ExContainerLocations.Top:
                    t_scList.Orientation = Orientation.Horizontal;
                    t_scList.Panel2.Controls.Add(myControl);

                    if (myExtend != null)
                    {
                        // With a 250-high grid and a 30-high extension above it, the panel becomes
                        // 280 high and the splitter sits at 30. Panel1 is the fixed panel, so it
                        // keeps that 30 when the panel resizes. The width changes only when the
                        // extension is wider than the main width.
                        this.Height = myHeight + myExtend.Height;
                        if (myExtend.Width > myWidth)
                            this.Width = myExtend.Width;
                        t_scList.SplitterDistance = myExtend.Height;
                        t_scList.Panel1.Controls.Add(myExtend);
                    }
                    else
                    {
                        // With no extension, the top panel is collapsed so the main control takes
                        // the whole height.
                        t_scList.Panel1Collapsed = true;
                        this.Height = myHeight;
                    }
                    break;
                case ExContainerLocations.Bottom:
                    // As in Top, Orientation is set before SplitterDistance, so the distance counts
                    // vertically and is not cut to the width.
                    t_scList.Orientation = Orientation.Horizontal;
                    t_scList.Panel1.Controls.Add(myControl);
                    // The main control's width, set first so that a wider extension below widens it.
                    this.Width = myWidth;

                    if (myExtend != null)
                    {
                        // Ten pixels are added between the two controls: a 250-high grid and a
                        // 30-high extension give 290.
                        this.Height = myHeight + myExtend.Height + 10;
                        if (myExtend.Width > myWidth)
                            this.Width = myExtend.Width;
                        // The splitter is put at the main height, so Panel1 holds exactly the main
                        // control.
                        t_scList.SplitterDistance = myHeight;
                        t_scList.Panel2.Controls.Add(myExtend);
                    }
                    else
                    {
                        t_scList.Panel2Collapsed = true;
                        this.Height = myHeight;
                    }
                    break;
                case ExContainerLocations.Left:
                    // Orientation is left unchanged for Left and Right, so these cases rely on the
                    // container's current orientation.
                    t_scList.Panel2.Controls.Add(myControl);

                    if (myExtend != null)
                    {
                        // Ten pixels separate the controls. A 300-wide tree with a 120-wide
                        // extension gives 430, and the splitter sits at 120. The height is raised
                        // only when the extension is taller than the main height.
                        this.Width = myWidth + myExtend.Width + 10;
                        if (myExtend.Height > myHeight)
                            this.Height = myExtend.Height;
                        t_scList.SplitterDistance = myExtend.Width;
                        t_scList.Panel1.Controls.Add(myExtend);
                    }
                    else
                    {
                        t_scList.Panel1Collapsed = true;
                        this.Width = myWidth;
                    }
                    break;
                case ExContainerLocations.Right:
                    // The main control goes into Panel1 and the extension to its right. The
                    // splitter is placed at the main width.
                    t_scList.Panel1.Controls.Add(myControl);

                    if (myExtend != null)
                    {
                        this.Width = myWidth + myExtend.Width + 10;
                        if (myExtend.Height > myHeight)
                            this.Height = myExtend.Height;
                        t_scList.SplitterDistance = myWidth;
                        t_scList.Panel2.Controls.Add(myExtend);
                    }
                    else
                    {
                        t_scList.Panel2Collapsed = true;
                        this.Width = myWidth;
                    }
                    break;
            }
        }

        #endregion 初始化界面

        #region IDisposable members

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The container owns the components created in InitializeComponent.
                components.Dispose();
            }//if
            base.Dispose(disposing);
        }//void Dispose

        #endregion IDisposable members

        #region Fields

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This is the split container that every InitInterface overload fills; the layout always
        /// goes through its two panels.
        /// </summary>
        private USplitContainer t_scList;

        #endregion //Fields

        #region Methods

        #region Windows Forms Designer generated code

        /// <summary>
        /// The splitter is fixed in place, 8 pixels wide and not painted, and Panel1 is the fixed
        /// panel. The 473x222 size and the splitter distance of 157 stay in effect until an
        /// overload resizes the panel or sets the splitter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_scList = new USplitContainer(components);
            ((System.ComponentModel.ISupportInitialize)(this.t_scList)).BeginInit();
            this.t_scList.SuspendLayout();
            this.SuspendLayout();

            this.t_scList.Cursor = System.Windows.Forms.Cursors.Default;
            this.t_scList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_scList.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.t_scList.IsPaintSpliter = false;
            this.t_scList.IsSplitterFixed = true;
            this.t_scList.Location = new System.Drawing.Point(0, 0);
            this.t_scList.Name = "t_scList";
            this.t_scList.Size = new System.Drawing.Size(473, 222);
            this.t_scList.SplitterDistance = 157;
            this.t_scList.SplitterWidth = 8;
            this.t_scList.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            
            this.Controls.Add(this.t_scList);
            this.Name = "ComboBoxPanel";
            this.Size = new System.Drawing.Size(473, 222);
            ((System.ComponentModel.ISupportInitialize)(this.t_scList)).EndInit();
            this.t_scList.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Forms Designer generated code

        #endregion //Methods
    }
}
