using BRIRITOR.UStyle.AttachmentEx;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 编辑附件处理方法
    /// </summary>
    public delegate void AttachmentEventHandle(UAttachment sender);
}
