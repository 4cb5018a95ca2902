/*
 * Walks a template tree once at construction to index its table and object nodes by name, remember
 * the first such node met, and gather each indexed node's import-settled fields. Containers are
 * descended into but not indexed, so the tables they hold are flattened into the same dictionary.
 * The results are exposed as properties with private setters. GetParentByRelationNode separately
 * climbs owner links past containers to the nearest non-container ancestor.
 */
using System.Collections.Generic;
using BRIRITOR.Common.XmlEngine.Model;

namespace BRIRITOR.Common.XmlEngine.ReportBll.WriteToDB
{
    /// <summary>
    /// 报表分析器
    /// </summary>
    internal class TempletAnalyse
    {
        /// <summary>
        /// 报表模板
        /// </summary>
        private TempletNode m_CurrentTemplet = null;

        public TempletAnalyse(TempletNode sender)
        {
            m_CurrentTemplet = sender;
            // Order matters: GetImportSettledFields reads TableCollect, and RootNodeTemplet is set
            // as a side effect of this walk.
            TableCollect = GetTableCollect(m_CurrentTemplet);
            ImportSettledFields = GetImportSettledFields();
        }
        /// <summary>
        /// 表集合
        /// </summary>
        public Dictionary<string, TempletNode> TableCollect { get; private set; }

        /// <summary>
        /// 数据源确定字段
        /// </summary>
        public Dictionary<string, List<TempletNode>> ImportSettledFields { get; private set; }

        /// <summary>
        /// 根结点的模板
        /// </summary>
        public TempletNode RootNodeTemplet { get; private set; }

        /// <summary>
        /// 获取模板的集合
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private Dictionary<string, TempletNode> GetTableCollect(TempletNode sender)
        {
            Dictionary<string, TempletNode> myCollect = new Dictionary<string, TempletNode>();
            Dictionary<string, TempletNode> childCollect = null;
            // Depth-first walk in item order: a table or object is added before its descendants
            // are appended, a container contributes only its descendants, and other node types are
            // ignored. Names must be unique across the whole tree, because Dictionary.Add throws
            // on a repeated key.
            foreach (TempletNode childNode in sender.Items)
            {
                switch (childNode.NodeType)
                {
                    case NodeSignType.Table:
                    case NodeSignType.Object:
                        // Set only once, so it ends up as the first table or object reached in
                        // this preorder walk, which may sit inside a leading container.
                        if (RootNodeTemplet == null) RootNodeTemplet = childNode;
                        myCollect.Add(childNode.NodeName, childNode);
                        childCollect = GetTableCollect(childNode);
                        break;
                    case NodeSignType.Container:
                        childCollect = GetTableCollect(childNode);
                        break;
                }
                AppendTableCollect(ref myCollect, childCollect);
                // Reset so that a later item of an ignored type does not append the previous
                // child's entries a second time, which would throw on the duplicate keys.
                childCollect = null;
            }
            return myCollect;
        }

        /// <summary>
        /// 将子集表的结构追加进来
        /// </summary>
        /// <param name="myCollect"></param>
        /// <param name="appendCollect"></param>
        private void AppendTableCollect(ref Dictionary<string, TempletNode> myCollect, Dictionary<string, TempletNode> appendCollect)
        {
            if (appendCollect == null) return;
            foreach (string key in appendCollect.Keys)
            {
                myCollect.Add(key, appendCollect[key]);
            }
        }

        /// <summary>
        /// 获取固定字段
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<TempletNode>> GetImportSettledFields()
        {
            Dictionary<string, List<TempletNode>> myCollect = new Dictionary<string, List<TempletNode>>();
            foreach (string key in TableCollect.Keys)
            {
                List<TempletNode> settledItems = TableCollect[key].GetImportSettledNodes();
                // Nodes with no settled fields get no entry, so callers must test for the key
                // rather than expect an empty list.
                if (settledItems == null || settledItems.Count == 0) continue;
                myCollect.Add(key, settledItems);
            }
            return myCollect;
        }

        /// <summary>
        /// 根据关联信息，获取关联业务的表
        /// </summary>
        /// <param name="relationNode"></param>
        /// <returns></returns>
        public TempletNode GetParentByRelationNode(TempletNode relationNode)
        {
            // Example: for a relation node in table B, which sits in container C under table A,
            // this starts at B, skips C and returns A; it returns null when no non-container
            // ancestor exists above the owner.
            if (relationNode.Owner == null) return null;
            TempletNode myTemplet = SubGetParentByRelationNode(relationNode.Owner);
            return myTemplet;
        }

        /// <summary>
        /// 递归获取
        /// </summary>
        /// <param name="myNode"></param>
        /// <returns></returns>
        private TempletNode SubGetParentByRelationNode(TempletNode myNode)
        {
            // Containers are skipped by recursion, and the first owner of any other type is
            // returned.
            if (myNode.Owner == null) return null;
            TempletNode myTemplet = null;
            if (myNode.Owner.NodeType == NodeSignType.Container)
                myTemplet = SubGetParentByRelationNode(myNode.Owner);
            else
                myTemplet = myNode.Owner;
            return myTemplet;
        }
    }
}
