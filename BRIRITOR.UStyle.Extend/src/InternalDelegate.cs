using System;
using System.Collections.Generic;
using BRIRITOR.UStyle.PaginationEx;
using BRIRITOR.UStyle.PageContainerEx;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 内部数据模式下，保存选项的类型
    /// </summary>
    public delegate void SaveOptionEventHandler(UPaginationOption myOption);

    /// <summary>
    /// 保存统计项的委托定义
    /// </summary>
    /// <param name="myCollect">统计结果的集合</param>
    public delegate void SaveStatisItemsEventHandler(List<UStatisticsItem> myCollect);

    /// <summary>
    /// 分页数据模式，加载数据的委托定义
    /// </summary>
    internal delegate void PaginationModeLoadData(PaginationCache myCache);

    /// <summary>
    /// 页面容器收集数据后，触发处理
    /// </summary>
    internal delegate void AfterFeedPageEventHandle(int myPageNo, PageContainerEx.MPagingParam myParam);

    /// <summary>
    /// 页面容器中添加的分组操作
    /// </summary>
    internal delegate void AddPageItemEventHandle(String groupId);

    /// <summary>
    /// Takes two DrawItemAbstract items, a source and a target, when a page item's index changes.
    /// Like the other internal delegates here, the type cannot be used outside this assembly.
    /// </summary>
    internal delegate void PageItemIndexChanged(DrawItemAbstract mySource, DrawItemAbstract myTarget);

    /// <summary>
    /// 鼠标单击在页面项目上
    /// </summary>
    public delegate void PageItemClickEventHandle(MPageItem sender);

    /// <summary>
    /// 载入组的默认数据
    /// </summary>
    public delegate List<MPageGroup> PageDefaultGroupEventHandle();

    /// <summary>
    /// 读取分组的默认数据
    /// </summary>
    public delegate List<MPageItem> PageDefaultItemEventHandle();  
    
    /// <summary>
    /// 读取附件内容
    /// </summary>
    /// <param name="myModel">附件编辑模型</param>
    public delegate Byte[] ReadAttachmentFileEventHandle(BRIRITOR.UStyle.AttachmentEx.UAttachment myModel);

    /// <summary>
    /// 删除附件明细控件
    /// </summary>
    /// <param name="sender">附件明细控件</param>
    internal delegate void DeleteAttachmentControlEventHandle(BRIRITOR.UStyle.AttachmentEx.UAttachmentDetail sender);
}
