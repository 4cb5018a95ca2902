using BRIRITOR.UStyle.AttachmentEx;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 编辑类型处理方法
    /// </summary>
    /// <param name="myModel">编辑模型</param>
    public delegate bool BeforeAttachmentEventHandle(UAttachment myModel);
}
