using System.Drawing;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Style
{
    /// <summary>
    /// 皮肤展示模型。
    /// </summary>
    internal class MSubject
    {
        /// <summary>
        /// 获取或设置此皮肤的文件名称。
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 获取或设置此皮肤的主题Id。
        /// </summary>
        public string SubjectId { get; set; }

        /// <summary>
        /// 获取或设置此皮肤的显示名称。
        /// </summary>
        public string SubjectName { get; set; }

        /// <summary>
        /// 获取或设置此皮肤的描述。
        /// </summary>
        public string Describle { get; set; }

        /// <summary>
        /// 获取或设置此皮肤的创建人。
        /// </summary>
        public string Creator { get; set; }

        /// <summary>
        /// 获取或设置此皮肤的创建时间。
        /// </summary>
        public string CreateDate { get; set; }

        /// <summary>
        /// 获取或设置此皮肤的主题名称。
        /// </summary>
        public string ControlSubjectName { get; set; }

        /// <summary>
        /// 获取或设置此皮肤的预览图。
        /// </summary>
        public Image Thumbnail { get; set; }
    }
}
