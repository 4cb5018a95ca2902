using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Links
{
    /// <summary>
    /// 菜单链接信息
    /// </summary>
    class MLinks : MObjectAbstract
    {
        #region 属性
        /// <summary>
        /// 菜单链接编号
        /// </summary>
        public string LinksId { get; set; }

        /// <summary>
        /// 分类Id
        /// </summary>
        public string SortId { get; set; }

        /// <summary>
        /// 菜单链接标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 菜单链接描述
        /// </summary>
        public string Describle { get; set; }

        /// <summary>
        /// 菜单链接命令文本
        /// </summary>
        public string CmdText { get; set; }

        /// <summary>
        /// 菜单链接图标
        /// </summary>
        public Bitmap ItemImage { get; set; }

        /// <summary>
        /// 参数占位符(以逗号分隔)
        /// </summary>
        public string ParamsNames { get; set; }

        /// <summary>
        /// 链接项序号
        /// </summary>
        public int SeqNo { get; set; }
        #endregion

        #region 构造方法

        /// <summary>
        /// 初始化 <see cref="MLinks"/> 类的新实例
        /// </summary>
        public MLinks()
        {
        }

        #endregion
    }

    /// <summary>
    /// One link category. The form draws SortName as a bold heading, then Items in list order, four
    /// to a row; a null or empty Items leaves just the heading. This class does not order Items by
    /// SeqNo, so the drawn order is whatever order the loaded list holds.
    /// </summary>
    class MLinksSort : MObjectAbstract
    {
        #region 属性
        /// <summary>
        /// 分类Id
        /// </summary>
        public string SortId { get; set; }

        /// <summary>
        /// 菜单链接分类名称
        /// </summary>
        public string SortName { get; set; }

        /// <summary>
        /// 菜单链接分类描述
        /// </summary>
        public string Describle { get; set; }

        /// <summary>
        /// 菜单项集合
        /// </summary>
        public List<MLinks> Items { get; set; }
        #endregion

        #region 构造方法

        /// <summary>
        /// 初始化 <see cref="MLinksSort"/> 类的新实例
        /// </summary>
        public MLinksSort()
        {
        }

        #endregion
    }
}
