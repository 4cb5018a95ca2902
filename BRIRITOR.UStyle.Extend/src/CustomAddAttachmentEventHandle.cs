using BRIRITOR.UStyle.AttachmentEx;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 自定义的添加附件
    /// </summary>
    public delegate UAttachment CustomAddAttachmentEventHandle();
}
