/*
 * Holds one attachment's id, name, path, extension, binary body and a free-use tag, and is marked
 * serializable. Setting the path also recomputes the extension. A new attachment starts in the
 * UnChanged state, which only code inside this assembly can change.
 */
using System;

namespace BRIRITOR.UStyle.AttachmentEx
{
	/// <summary>
	/// 附件
	/// </summary>
    [Serializable()]
    public sealed class UAttachment
	{
        #region 构造函数

        /// <summary>
        /// 无参数构造函数
        /// </summary>
        public UAttachment()
        {
            // Every new attachment starts UnChanged; the setter of AttachType is internal, so
            // callers outside the assembly cannot move it.
            AttachType = AttachTypes.UnChanged;
        }

        #endregion //构造函数
        #region 属性

        /// <summary>
        /// 附件ID
        /// </summary>
        /// <remarks>附件在存储的时候需要生成附件ID</remarks>
        public string AttachId { get; set; }

        /// <summary>
        /// 附件状态
        /// </summary>
        public AttachTypes AttachType { get; internal set; }

        /// <summary>
        /// 附件名
        /// </summary>
        public string AttachName { get; set; }

        /// <summary>
        /// 附件扩展名
        /// </summary>
        public string AttachExt { get; set; }

        /// <summary>
        /// 附件路径
        /// </summary>
        private string m_AttachPath;
        public string AttachPath
        {
            get { return m_AttachPath; }
            set
            {
                m_AttachPath = value;
                // Assigning a path overwrites any extension set earlier. For example,
                // "report.docx" gives ".docx", and a null or empty path gives an empty string.
                AttachExt = GetFileExtName(value);
            }
        }

        /// <summary>
        /// 附件二进制内容
        /// </summary>
        public byte[] Body { get; set; }

        /// <summary>
        /// 附件临时数据
        /// </summary>
        public object Tag { get; set; }

        #endregion //属性

        #region 方法

        /// <summary>
        /// 获取文件扩展名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>返回扩展名称</returns>
        private string GetFileExtName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return string.Empty;
            int s = fileName.LastIndexOf('.');
            if (s < 0)
                return string.Empty;
            // The result runs from the last dot to the end, so the dot is kept: "a.tar.gz" gives
            // ".gz", and a name with no dot gives an empty string.
            string temp = fileName.Substring(s, fileName.Length - s);

            return temp;
        }

        #endregion 方法


    }
}
