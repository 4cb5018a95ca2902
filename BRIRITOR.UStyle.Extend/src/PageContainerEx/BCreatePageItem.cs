using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.PageContainerEx
{
    internal class BCreatePageItem
    {
        #region 构造函数
        public BCreatePageItem()
        {
            this.GroupTitleHeight = 20;
        }
        #endregion

        #region 属性
        /// <summary>
        /// The source data for drawing
        /// </summary>
        public MPageSource PageSource
        {
            get;
            set;
        }
        /// <summary>
        /// The owner
        /// </summary>
        public UPanel Owner
        {
            get;
            set;
        }
        /// <summary>
        /// The main control
        /// </summary>
        public UPageContainer MainControl
        {
            get;
            set;
        }
        /// <summary>
        /// The operation note of picturebox
        /// </summary>
        public PictureBoxSizeMode SizeMode
        {
            get;
            set;
        }
        /// <summary>
        /// The ui effect type which will be showns
        /// </summary> 
        public PageItemTypes PageItemType
        {
            get;
            set;
        }
        /// <summary>
        /// The align of the title text
        /// </summary>
        public TextAligns TitleTextAlign
        {
            get;
            set;
        }
        /// <summary>
        /// The group title height
        /// </summary>
        public int GroupTitleHeight
        {
            get;
            set;
        }
        /// <summary>
        /// The event to execute item
        /// </summary>
        public PageItemClickEventHandle AfterClickPageItem
        {
            get;
            set;
        }
        /// <summary>
        /// The event to execute item asynchronously
        /// </summary>
        public PageItemClickEventHandle AfterClickPageItemAsync
        {
            get;
            set;
        }
        /// <summary>
        /// The event to execute item meted clicked add pagebutton
        /// </summary>
        public AddPageItemEventHandle AfterClickAddPageItem
        {
            get;
            set;
        }
        /// <summary>
        /// The event to execute after reading source
        /// </summary>
        public AfterFeedPageEventHandle AfterFeedPage
        {
            get;
            set;
        }
        /// <summary>
        /// The event to execute after the item indexs changed
        /// </summary>
        public PageItemIndexChanged AfterItemIndexChanged
        {
            get;
            set;
        }
        /// <summary>
        /// Item left distance
        /// </summary>
        private int m_ItemLeft;
        /// <summary>
        /// The item width
        /// </summary>
        private int m_ItemWidth;
        /// <summary>
        /// The item height
        /// </summary>
        private int m_ItemHeight;
        /// <summary>
        /// Whether add pageitem
        /// </summary>
        private Boolean m_ShowAddItem;
        #endregion

        #region 方法
        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="pageItemSize">The size of pageItem </param>
        /// <param name="isShowAddItem">Whether add pageitem</param>
        public void Init(Size pageItemSize, Boolean isShowAddItem)
        {
            // Grouped layouts indent tiles by 20 pixels, plus the container's horizontal item
            // offset.
            this.m_ItemLeft = this.PageSource.IsGroup ? 20 : 0;
            m_ItemLeft += this.MainControl.ItemOffset.X;
            this.m_ShowAddItem = isShowAddItem;

            //Means that the height its reserved
            int reserveHeight = 0;
            // Reserved height is only used by auto sizing, and only when page buttons are shown.
            if (this.MainControl.ShowPageButton)
            {
                reserveHeight = this.MainControl.PageButtonOffset.Y;
            }

            //When auto set size
            if (pageItemSize == Size.Empty)
            {
                // Auto size divides the owner evenly, so ColumnCount and RowCount must be
                // non-zero. Example: height 400, no reserve or offset, RowCount 4 gives
                // m_ItemHeight 100, of which 80 is drawn below a 20-pixel title band.
                this.m_ItemWidth = (this.Owner.Width - this.m_ItemLeft) / this.PageSource.ColumnCount;
                this.m_ItemHeight = (this.Owner.Height - reserveHeight - MainControl.ItemOffset.Y) / this.PageSource.RowCount;
            }
            else
            {
                this.m_ItemWidth = pageItemSize.Width;
                // m_ItemHeight includes the title band, because AddSubItem subtracts
                // GroupTitleHeight again. Example: a 100x80 tile gives m_ItemHeight 100, and row 2
                // is drawn at top 20 + 200 = 220 with height 80.
                this.m_ItemHeight = pageItemSize.Height + GroupTitleHeight;
            }
        }
        /// <summary>
        /// Create pagepanel
        /// </summary>
        /// <returns>The PagePanels to display</returns>
        public List<PagePanel> Create()
        {
            List<PagePanel> myList = null;
            if (PageSource.IsGroup) myList = CreateGroupPanel();
            else myList = CreateNoGroupPanel();
            return myList;
        }
        #endregion

        #region Private
        /// <summary>
        /// Set the group title into pagepanel
        /// </summary>
        /// <param name="myPanel">The PagePanel that save the group title.</param>
        /// <param name="myGroup">The MPageGroup that save the group title</param>
        /// <param name="rowId">The row position which will draw the title </param>
        private void SetDrawGroup(PagePanel myPanel, MPageGroup myGroup, int rowId)
        {
            if (!PageSource.IsGroup) return;
            if (rowId == -1) rowId = 0;

            //New an instance of grouptitle
            GroupDrawItem mDrawTitle = new GroupDrawItem();
            mDrawTitle.GroupItem = myGroup;
            // The title sits at the top of the row's cell, in the GroupTitleHeight band that every
            // tile in that row leaves free.
            mDrawTitle.Init(this.m_ItemLeft, this.m_ItemHeight * rowId, myPanel);

            //Save it into PagePanel
            myPanel.GroupItems.Add(mDrawTitle);
        }
        /// <summary>
        /// Whether the group has one serveral subitems that is visible.
        /// </summary>
        /// <param name="myGroup">The judged group</param>
        /// <returns>Whether the group has one serveral subitems that is visible.</returns>
        private Boolean JudgeExistShowItem(MPageGroup myGroup)
        {
            // A null group counts as having visible items.
            if (myGroup == null) return true;
            else
            {
                Boolean isExistVisible = false;
                foreach (MPageItem mySub in myGroup.Items)
                {
                    if (mySub.IsVisible)
                    {
                        isExistVisible = true;
                        break;
                    }
                }
                return isExistVisible;
            }
        }
        /// <summary>
        /// Create an instance of PagePanel
        /// </summary>
        /// <returns>An instance of PagePanel</returns>
        private PagePanel CreatePagePanel()
        {
            PagePanel myPanel = new PagePanel(this.Owner);
            myPanel.MainControl = this.MainControl;
            myPanel.PageItemType = this.PageItemType;
            myPanel.TitleTextAlign = this.TitleTextAlign;
            // Clicks are routed through ClickPageItem so the add tile can be told apart. The async
            // handler is passed through directly, so it sees add-tile clicks unfiltered.
            myPanel.AfterClickPageItem = new PageItemClickEventHandle(this.ClickPageItem);
            myPanel.AfterClickPageItemAsync = this.AfterClickPageItemAsync;
            myPanel.AfterFeedPage = this.AfterFeedPage;
            myPanel.AfterItemIndexChanged = this.AfterItemIndexChanged;
            return myPanel;
        }
        /// <summary>
        /// Click upage
        /// </summary>
        /// <param name="sender">The item clicked</param>
        private void ClickPageItem(MPageItem sender)
        {
            // The add tile is recognised only by its CmdText. AfterClickAddPageItem may be null,
            // but AfterClickPageItem must be set before any other tile is clicked.
            if (sender.CmdText == "btnAdd")
            {
                if (this.AfterClickAddPageItem != null)
                    this.AfterClickAddPageItem(sender.GroupId);
            }
            else
                this.AfterClickPageItem(sender);
        }
        /// <summary>
        /// Create the paneels of upage contain group
        /// </summary>
        /// <returns>The PagePanels to display</returns>
        private List<PagePanel> CreateGroupPanel()
        {
            int rowId = -1;
            Boolean isAllGroup = true;
            List<PagePanel> myPageCollection = new List<PagePanel>();
            PagePanel myPanel = CreatePagePanel();
            myPageCollection.Add(myPanel);

            //Group ... Group
            foreach (MPageGroup myGroup in PageSource.GroupCollection)
            {
                if (myGroup.Items.Count == 0) continue;
                // rowId is advanced before the visibility check, so a group whose items are all
                // hidden still uses a row index. Each group starts on a new row because
                // SetGroupPanelItems resets the column to 0.
                rowId++;
                //Does group exist one serveral item  that we can show ? 
                Boolean isExistVisible = JudgeExistShowItem(myGroup);
                if (!isExistVisible)
                {
                    continue;
                }

                isAllGroup = false;
                SetDrawGroup(myPanel, myGroup, rowId);
                this.SetGroupPanelItems(myGroup.Items, myGroup, ref myPanel, ref rowId, ref myPageCollection);
            }


            //Not mean to Group
            if (isAllGroup)
            {
                if (rowId == -1) rowId = 0;
                SetDrawGroup(myPanel, PageSource.DefaultGroup, rowId);
                this.SetGroupPanelItems(PageSource.DefaultGroup.Items, PageSource.DefaultGroup, ref myPanel, ref rowId, ref myPageCollection);
            }

            return myPageCollection;
        }
        /// <summary>
        /// Create the paneels of upage not contain group
        /// </summary>
        /// <returns>The PagePanels to display</returns>
        private List<PagePanel> CreateNoGroupPanel()
        {
            int columnId = 0;
            List<MPageItem> myItems = PageSource.GetPageItems();
            List<PagePanel> myPageCollection = new List<PagePanel>();
            PagePanel myPanel = CreatePagePanel();
            myPageCollection.Add(myPanel);
            // The row counter starts at 0 here, so no-group items fill from the first row.
            this.SetGroupPanelItems(myItems, null, ref myPanel, ref columnId, ref myPageCollection);
            return myPageCollection;
        }
        /// <summary>
        /// Add the subitem to currently active pagepanel.And save it.
        /// </summary>
        /// <param name="myItems">Items which will be added</param>
        /// <param name="myGroup">The group of items</param>
        /// <param name="myPanel">The current  pagepanel</param>
        /// <param name="rowId">The current  row position</param>
        private void SetGroupPanelItems(List<MPageItem> myItems, MPageGroup myGroup, ref PagePanel myPanel, ref int rowId, ref List<PagePanel> myPageCollection)
        {
            int columnId = 0;
            List<MPageItem> myVisibleList = myItems.FindAll(mySub => mySub.IsVisible);
            //this is fix bug for whene group has a line,after add a btnadd column=c-1 but raw not equal r-1,so a line is black
            int line = myVisibleList.Count / PageSource.ColumnCount;
            int column = myVisibleList.Count % PageSource.ColumnCount;
            if (column != 0) line++;
            int c_Index = 0;
            // c_Index is the column the cursor must reach on row r_Index - 1 for the add tile to
            // be placed inline. In the line > RowCount branch the result is always ColumnCount -
            // 1, because column + 1 never exceeds ColumnCount - 1 there. In the equal branch a
            // non-zero column is always below ColumnCount, so Min returns column.
            if (line < PageSource.RowCount)
            {
                c_Index = column;
            }
            else if (line > PageSource.RowCount)
            {
                //优化算法，主要为了解决product页面group行间除了最后row全满样式问题
                if (column == 0 || column == PageSource.ColumnCount - 1) c_Index = PageSource.ColumnCount - 1;
                else c_Index = Math.Max(column + 1, PageSource.ColumnCount - 1);
            }
            else
            {
                if (column == 0) c_Index = PageSource.ColumnCount - 1;
                else c_Index = Math.Min(column, PageSource.ColumnCount - 1);
            }
            int r_Index = Math.Min(line, PageSource.RowCount);

            foreach (MPageItem mySub in myItems)
            {
                if (!mySub.IsVisible) continue;
                this.AddSubItem(mySub, ref columnId, ref rowId, myGroup, ref myPanel, ref myPageCollection);
                // The inline add tile is only considered on the first page, and only when the
                // cursor reaches c_Index on row r_Index - 1. rowId is the running row of the whole
                // panel, so in group mode it already includes earlier groups' rows.
                if (myPageCollection.Count == 1 && columnId == c_Index && rowId == r_Index - 1)
                {
                    //以下代码在pageitems太少时的情况下显示btnAdd，修改判断条件已达到PageButton的行为
                    if (this.m_ShowAddItem && !this.MainControl.ShowPageButton && MainControl.AlwaysDisplayAdd)
                    {
                        MPageItem myAddPageItem = CreateAddPageItem(myGroup);
                        this.AddSubItem(myAddPageItem, ref columnId, ref rowId, myGroup, ref myPanel, ref myPageCollection);
                    }
                }
            }

            //如果最后一行恰好排满，其后是否显示加号
            //如果MainControl有显示PageButton，或者c_Index等于0，则显示Add
            if (this.m_ShowAddItem && (this.MainControl.ShowPageButton || c_Index == 0))
            {
                MPageItem myAddPageItem = CreateAddPageItem(myGroup);
                // A rowId of -1 would place the add tile above the panel, so it is forced into
                // row 0.
                if (rowId == -1) rowId = 0;
                this.AddSubItem(myAddPageItem, ref columnId, ref rowId, myGroup, ref myPanel, ref myPageCollection);
            }
        }
        /// <summary>
        /// Create the instance of add pageitem
        /// </summary>
        /// <param name="myGroup">The group that additem belongs to</param>
        /// <returns>The instance of add pageitem</returns>
        private MPageItem CreateAddPageItem(MPageGroup myGroup)
        {
            MPageItem additem = new MPageItem();
            if (myGroup != null) additem.GroupId = myGroup.GroupId;
            additem.Image = SkinStyleManage.CurrentSkin.ReadImage(CommonString.AddItemImage) as Bitmap;
            additem.Title = string.Empty;
            additem.State = PageItemState.Normal;
            additem.IsVisible = true;
            additem.CmdText = CommonString.AddItemCmdtext;
            return additem;
        }
        /// <summary>
        /// Add the subitem to current pagepanel
        /// </summary>
        /// <param name="myItem">The subitem instance</param>
        /// <param name="columnId">The column position of the subitem</param>
        /// <param name="rowId">The row position of the subitem</param>
        /// <param name="myGroup">The group of the subitem</param>
        /// <param name="myPanel">The pagepanel of the subitem</param>
        private void AddSubItem(MPageItem myItem, ref int columnId, ref int rowId, MPageGroup myGroup, ref PagePanel myPanel,
            ref List<PagePanel> myPageCollection)
        {
            // Wrapping happens only when the next item arrives. A full last row therefore never
            // opens an empty page, and a column wrap into row RowCount opens a new page in the
            // same call.
            if (columnId >= this.PageSource.ColumnCount)
            {
                columnId = 0;
                rowId++;
            }
            if (rowId >= this.PageSource.RowCount)
            {
                rowId = 0;
                columnId = 0;
                myPanel = CreatePagePanel();
                myPageCollection.Add(myPanel);
                // A group that spills onto a new page gets its title drawn again at row 0 of that
                // page. In no-group mode SetDrawGroup returns at once.
                SetDrawGroup(myPanel, myGroup, rowId);
            }

            MDrawItemParam myParam = new MDrawItemParam();
            myParam.MyGraphics = myPanel.CreateGraphics();
            myParam.ItemTextFont = MainControl.ItemTextFont;
            myParam.PageItem = myItem;
            myParam.SizeMode = this.SizeMode;

            //draw by different method by different pageitemType 
            DrawItemAbstract myDrawItem = null;
            if (this.PageItemType == PageItemTypes.Button)
            {
                myDrawItem = new DrawItemOfButton(m_ItemLeft + m_ItemWidth * columnId, this.GroupTitleHeight + m_ItemHeight * rowId
                   , m_ItemWidth, m_ItemHeight - this.GroupTitleHeight, myParam);
            }
            else
            {
                myDrawItem = new DrawItemOfLabel(m_ItemLeft + m_ItemWidth * columnId, this.GroupTitleHeight + m_ItemHeight * rowId
                    , m_ItemWidth, m_ItemHeight - this.GroupTitleHeight, myParam);
            }
            myDrawItem.BindPanel = myPanel;
            myDrawItem.SetImageSizeMode(this.SizeMode);

            // After this, columnId points at the next free cell, not the one just used.
            columnId++;

            //save in the PagePanel
            myPanel.DrawItems.Add(myDrawItem);
        }
        #endregion
    }
}
