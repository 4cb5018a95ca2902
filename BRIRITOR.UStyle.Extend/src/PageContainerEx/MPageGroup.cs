/*
 * Keeps an ordered list of page items for one group and builds items from plain arguments. The
 * argument-based Add overload and AddCutsom reject an empty name or title. When no picture is
 * given, they fall back to the group's DefaultImage and then to the skin's default picture. They
 * stamp the new item with the group id and a running index, then append it. Add(MPageItem) appends
 * a ready-made item as given. GetItem finds an item by its ItemName.
 */
using BRIRITOR.Common;
using BRIRITOR.UStyle.StyleManage;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 页分组
    /// 一个分组下有多个PageItem
    /// </summary>
    public class MPageGroup
    {
        /// <summary>
        /// Starts at 0 and rises by one for each item built by this group, so three built items get
        /// 0, 1 and 2. Items appended through Add(MPageItem) don't advance it and keep their own
        /// Index and GroupId.
        /// </summary>
        private int m_Index = 0;//项的当前索引，决定项的添加顺序

        /// <summary>
        /// Group Id
        /// </summary>
        public string GroupId { get; private set; }

        /// <summary>
        /// 显示的主标题
        /// </summary>
        public string Title { get; internal set; }

        /// <summary>
        /// 当前分组项的说明信息
        /// </summary>
        public string Describle { get; internal set; }

        /// <summary>
        /// 在页的索引，决定项的显示顺序
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// 当前页所有的项
        /// </summary>
        public List<MPageItem> Items { get; private set; }

        /// <summary>
        /// 页的默认图片
        /// 如果添加项时没有图像，就使用这个图像
        /// </summary>
        public Bitmap DefaultImage { get; set; }

        /// <summary>
        /// 用户附件的数据，这个数据要求实现序列化接口
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 页分组构造函数
        /// </summary>
        /// <param name="groupId">当前分组id，好区分不同的分组</param>
        /// <param name="title">当前分组标题</param>
        /// <param name="describle">分组的说明</param>
        public MPageGroup(string groupId, string title, string describle)
        {
            this.m_Index = 0;
            this.GroupId = groupId;
            this.Title = title;
            this.Describle = describle;
            // Items is never reassigned after this because its setter is private.
            this.Items = new List<MPageItem>();
        }

        /// <summary>
        /// 添加一个分组项
        /// </summary>
        /// <param name="model"></param>
        public void Add(MPageItem model)
        {
            // A null item is ignored without error. Names are not checked for duplicates.
            if (model == null) return;
            Items.Add(model);
        }

        /// <summary>
        /// 添加一个分组项
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="title"></param>
        /// <param name="hint"></param>
        /// <param name="isVisible"></param>
        public void Add(string itemName, string title, string hint, bool isVisible = true)
        {
            // Passes a null picture, so the image fallback applies, with state Normal and a
            // synchronous click.
            Add(itemName, title, hint, null, isVisible, PageItemState.Normal, false);
        }

        /// <summary>
        /// 添加一个分组项
        /// </summary>
        /// <param name="itemName">项标识</param>
        /// <param name="title">标题</param>
        /// <param name="hint">提示信息</param>
        /// <param name="image">项要显示的图像</param>
        /// <param name="isVisible">是否显示</param>
        /// <param name="state">项状态</param>
        /// <param name="isAsyncClick">是否异步方式发送点击消息，N：表达项的点击是系统之外的，开发者需要自行处理</param>
        public void Add(string itemName,
string title,
string hint,
Bitmap image,
bool isVisible = true,
PageItemState state = PageItemState.Normal,
bool isAsyncClick = false)
        {
            // An empty or null name or title throws UStyleException before anything is added; hint
            // may be null.
            if (String.IsNullOrEmpty(itemName))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "itemName is not allow null or empty");
            if (String.IsNullOrEmpty(title))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "title is not allow null or empty");
            // The argument wins, then DefaultImage, then the skin's PageItem_Default picture. The
            // "as Bitmap" cast yields null if the skin returns an Image that is not a Bitmap.
            if (image == null)
            {
                if (DefaultImage != null)
                    image = DefaultImage;
                else
                    image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageItem_Default) as Bitmap;
            }
            // The MPageItem constructor sets a fresh GUID name and Custom state; both are
            // overwritten below.
            MPageItem item = new MPageItem();
            item.ItemName = itemName;
            item.Title = title;
            item.Hint = hint;
            // Setting a non-null Image also builds its black-and-white copy through
            // ImageEffect.GetBAndWEffect.
            item.Image = image;
            item.State = state;
            item.IsAsyncClick = isAsyncClick;
            item.IsVisible = isVisible;
            // Index is read before m_Index is increased, so it is this item's 0-based order among
            // the items this group built.
            item.Index = m_Index;
            item.GroupId = GroupId;
            Items.Add(item);
            m_Index++;
        }

        /// <summary>
        /// 添加一个自定义方式的项
        /// </summary>
        /// <param name="cmdText">项点击时触发的命令文本</param>
        /// <param name="image">默认显示图片，如果为空就采用分组的默认图片，如果默认图片也为空，就采用皮肤中的默认图片</param>
        public void AddCutsom(string itemName, string title, string hint, string cmdText, Bitmap image)
        {
            if (String.IsNullOrEmpty(itemName))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "itemName is not allow null or empty");
            if (String.IsNullOrEmpty(title))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "title is not allow null or empty");
            // The command text is required because it is stored as CmdText on the item.
            if (String.IsNullOrEmpty(cmdText))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull, "cmdText is not allow null or empty");
            if (image == null)
            {
                if (DefaultImage != null)
                    image = DefaultImage;
                else
                    image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageItem_Default) as Bitmap;
            }
            MPageItem item = new MPageItem();
            item.ItemName = itemName;
            item.Title = title;
            item.Hint = hint;
            item.Image = image;
            // Items built here are always Custom, asynchronous and visible. Only this method sets
            // CmdText.
            item.State = PageItemState.Custom;
            item.IsAsyncClick = true;
            item.IsVisible = true;
            item.Index = m_Index;
            item.GroupId = GroupId;
            item.CmdText = cmdText;
            Items.Add(item);
            m_Index++;
        }

        /// <summary>
        /// 获取指定itemId的项
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public MPageItem GetItem(string itemId)
        {
            // Scans in list order and returns the first item whose ItemName equals itemId
            // (case-sensitive ordinal comparison). With duplicate names the earlier item wins, and
            // no match gives null.
            if (Items == null) return null;
            MPageItem model = null;
            foreach (MPageItem item in Items)
            {
                if (item.ItemName == itemId)
                {
                    model = item;
                    break;
                }
            }
            return model;
        }
    }
}
