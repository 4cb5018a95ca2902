using BRIRITOR.Common.Drawing;
using System;
using System.Drawing;

namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// Data for one page item. The greyed copy for the disabled state is derived from Image.
    /// </summary>
    public class MPageItem
    {
        /// <summary>
        /// 排序用的属性名
        /// </summary>
        public const string PM_INDEX = "Index";

        private Bitmap m_Image;//项要显示的图像
        private Bitmap m_DisableImage;//当禁用时要显示的图像

        public MPageItem()
        {
            IsVisible = true;
            // A directly constructed item defaults to Custom, whereas MPageGroup.Add defaults to
            // Normal.
            State = PageItemState.Custom;
            // A fresh GUID gives every directly created item a distinct ItemName until one is
            // assigned.
            ItemName = Guid.NewGuid().ToString("");
        }

        /// <summary>
        /// 当前项的groupId
        /// </summary>
        public string GroupId { get; internal set; }

        /// <summary>
        /// Item Unique Id
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 大标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Hint { get; set; }

        /// <summary>
        /// 预览图像
        /// </summary>
        public Bitmap Image
        {
            get
            {
                return m_Image;
            }
            set
            {
                // The grey copy is rebuilt on every non-null assignment, so it matches the latest
                // picture. Assigning null keeps the previous grey copy.
                if (value != null)
                    m_DisableImage = ImageEffect.GetBAndWEffect(value, 0);
                m_Image = value;
            }
        }

        /// <summary>
        /// 当禁用时的图像显示
        /// 图片去色
        /// </summary>
        internal Bitmap DisableImage
        {
            get
            {
                // The grey copy is built on demand here when the setter never produced one.
                if (m_DisableImage == null)
                {
                    m_DisableImage = ImageEffect.GetBAndWEffect(Image, 0);
                }
                return m_DisableImage;
            }
        }

        /// <summary>
        /// 项的状态
        /// </summary>
        public PageItemState State { get; set; }

        /// <summary>
        /// 是否使用异步方式触发点击事件，
        /// 异步方式：不影响没有其他任务
        /// 同步方式：处于等待状态，此时其他任务不能进行
        /// </summary>
        public bool IsAsyncClick { get; set; }

        /// <summary>
        /// 是否显示，不显示的项不绘制也不影响整体呈现
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// 项在组中的位置索引
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 当项状态为自定义的情况下，触发的命令文本消息，如果不是这项的内容不作考虑
        /// 后台会解释这个文章，做相应的解释操作
        /// 
        /// 默认的命令文本：cmd:模块要触发的动作[|参数配置[&参数配置]]
        /// demo：
        /// cmd:CreateControl|dllPath=MsgBookDemo.dll&className=Jg.Forms.SearchForm
        /// 动作：CreateControl -1
        /// 参数：string className 类名,必须项
        /// string dllPath相对或绝对路径,如果地址中含有中文相对路径,要加上@符号来使用相对路径,必须项
        /// 
        /// cmd:FormAlert|dllPath=MsgBookDemo.dll&className=Jg.Forms.SearchForm
        /// 动作：FormAlert -2
        /// 参数：string className 类名,必须项
        /// string dllPath相对或绝对路径,如果地址中含有中文相对路径,要加上@符号来使用相对路径,必须项
        /// </summary>
        public string CmdText { get; set; }

        /// <summary>
        /// 自定义数据，此数据实现序列化
        /// </summary>
        public object Tag { get; set; }
    }
}
