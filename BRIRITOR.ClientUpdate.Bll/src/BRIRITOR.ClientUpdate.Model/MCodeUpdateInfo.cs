using System.Collections.Generic;
using System.Xml;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 标准表更新后需要同步到本地表的记录
    /// </summary>
    public class MCodeUpdateInfo
    {
        /// <summary>
        /// 全局强制更新的记录
        /// </summary>
        public List<XmlNode> ForceNodes { get; } = new List<XmlNode>();

        /// <summary>
        /// 一次性(局部强制)更新的记录
        /// </summary>
        public List<XmlNode> OnceNodes { get; } = new List<XmlNode>();

        /// <summary>
        /// 新增的记录
        /// </summary>
        public List<XmlNode> NewNodes { get; } = new List<XmlNode>();

        /// <summary>
        /// 是否有需要同步的记录
        /// </summary>
        public bool IsNeedUpdate()
        {
            return ForceNodes.Count > 0 || OnceNodes.Count > 0 || NewNodes.Count > 0;
        }
    }
}
