using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Forms;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Links
{
    /// <summary>
    /// 软件技术服务链接信息
    /// </summary>
    partial class FrmLinksInfo : UBaseForm
    {
        #region 构造方法
        /// <summary>
        /// 初始化 <see cref="FrmLinksInfo"/> 类的新实例
        /// </summary>
        public FrmLinksInfo()
        {
            InitializeComponent();
        }
        
        #endregion

        #region 内部接口
        /// <summary>
        /// 创建分类标签
        /// </summary>
        /// <param name="mySort">所要创建菜单链接分类实体</param>
        /// <param name="myTop">开始位置</param>
        /// <returns>返回创建的分类标签控件实例</returns>
        ULabel CreateSortLabel(MLinksSort mySort,int myTop)
        {
            ULabel myLabel = new ULabel();
            myLabel.Font = new Font("微软雅黑", 10, FontStyle.Bold);
            myLabel.Text = mySort.SortName;
            myLabel.Location = new Point(15, myTop);
            return myLabel;
        }
        /// <summary>
        /// 创建分类下链接菜单
        /// </summary>
        /// <param name="mySort">所要创建菜单链接分类实体</param>
        /// <param name="myTop">开始位置</param>
        void CreateSortItem(MLinksSort mySort,ref int myTop)
        {
            // The category label is already added by the caller, so a category with no item list
            // shows only its heading.
            if (mySort.Items == null) return;
            int myLeft = 20;
            int myColumn = 0;
            for (int i = 0; i < mySort.Items.Count; i++)
            {
                MLinks myLink = mySort.Items[i];
                UecLinkItem myItem = new UecLinkItem();
                myItem.BindSource(myLink);
                myItem.Location = new Point(myLeft, myTop);
                t_pnl_Container.Controls.Add(myItem);

                // Four items fill a row: columns 0 to 2 step right, and placing the item in column
                // 3 or the last item wraps the next one.
                if (myColumn < 3 && i < mySort.Items.Count - 1)
                {
                    // With the designer width of 125, columns start at 20, 145, 270 and 395.
                    myLeft += (myItem.Width + 10);
                    myColumn += 1;
                }
                else
                {
                    myColumn = 0;
                    myLeft = 10;
                    // With the designer height of 75, each row moves the next row down 85
                    // pixels.
                    myTop = myTop + (myItem.Height + 10);
                }
            }
        }
        #endregion

        #region 窗体事件
        /// <summary>
        /// 窗体加载
        /// </summary>
        void FrmLinksInfo_Load(object sender, EventArgs e)
        {
            try
            {
                BLinksManage myBLL = new BLinksManage();
                List<MLinksSort> myList = myBLL.GetLinksCollection();

                // Each category takes its label, 20 pixels down to its items, its item rows, then
                // a 30-pixel gap.
                int myTop = 15;
                foreach (MLinksSort mySort in myList)
                {
                    ULabel myLbl = this.CreateSortLabel(mySort, myTop);
                    t_pnl_Container.Controls.Add(myLbl);
                    myTop += 20;
                    // Passed by reference so the next category starts below the rows this one
                    // used.
                    this.CreateSortItem(mySort, ref myTop);
                    myTop += 30;
                }
            }
            catch (Exception ex)
            {
                // Any load failure is reported here, and the controls added so far stay on the
                // panel.
                UMessageBox.Exception(ex);
            }
        }
        #endregion
    }
}
