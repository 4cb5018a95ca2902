/*
 * Models one node of a template tree. Each node carries a name, a node type, the data property and
 * table it binds to, its child Items and an Owner link back to its parent. Setters are internal,
 * so the tree is built inside this assembly. The internal helpers answer questions about direct
 * children: which are primary, which are importable, which node maps a field, and which are
 * tables. GetParentTableNode instead walks up the Owner chain. The helpers rely on Items and Owner
 * being linked consistently, because the downward scans read Items and the upward walk reads
 * Owner.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.Common.XmlEngine.Model
{
	/// <summary>
	/// 模版节点结构定义
	/// </summary>
	public class TempletNode
	{
		/// <summary>
		/// 节点名称
		/// </summary>
		string m_NodeName = null;
		/// <summary>
		/// 节点类型
		/// </summary>
		NodeSignType m_NodeType;
		/// <summary>
		/// 数据属性
		/// </summary>
		string m_DataProperty = null;
		/// <summary>
		/// 变量格式化
		/// </summary>
		string m_Format = null;
		/// <summary>
		/// 数据属性类型
		/// </summary>
		DataPropertyType m_DataType;
		/// <summary>
		/// 此节点是否是业务主表
		/// </summary>
		bool m_IsBusinessRootTable = false;
		/// <summary>
		/// 数据表
		/// </summary>
		string m_DataTableName = null;

		/// <summary>
		/// 容许重名的节点集合
		/// </summary>
		List<TempletNode> m_Items = null;
		/// <summary>
		/// 容许重名的拥有者节点：如果没有，高层为空
		/// </summary>
		TempletNode m_Owner = null;
		/// <summary>
		/// 多对多关系容许重名的节点集合
		/// </summary>
		List<TempletNode> m_RelationItems = null;
		/// <summary>
		/// 初始化模版节点：默认可见、非主键
		/// </summary>
		public TempletNode()
		{
			// A new node starts visible and non-primary. Every other flag defaults to false and
			// every reference defaults to null until the builder sets it.
			IsVisible = true;
			IsPrimary = false;
		}
		/// <summary>
		/// 节点是否是业务主表
		/// </summary>
		public bool IsBusinessRootTable
		{
			get { return m_IsBusinessRootTable; }
			internal set { m_IsBusinessRootTable = value; }
		}
		/// <summary>
		/// 根节点命名空间
		/// </summary>
		public string Xmlns { get; internal set; }
		/// <summary>
		/// 是否包含可导入字段的定义
		/// </summary>
		public bool IsImportSettedField { get; internal set; }
		/// <summary>
		/// 不处理导入字段
		/// </summary>
		public bool IsImportIgnoreField { get; internal set; }
		/// <summary>
		/// 多对多关系容许重名的节点集合
		/// </summary>
		public List<TempletNode> RelationItems
		{
			get { return m_RelationItems; }
			internal set { m_RelationItems = value; }
		}
		/// <summary>
		/// 代理主键字段=值
		/// </summary>
		public string RelationFieldName { get; internal set; }
		/// <summary>
		/// 是否是主键：
		/// 注意意义
		/// 1、如果是业务主表，可以对多子表进行按主键进行更新，标记为此属性
		/// 2、导出的时候可以按照元素主键进行过滤影响的记录；性能优化提示；
		/// </summary>
		public bool IsPrimary { get; internal set; }
		/// <summary>
		/// 节点是否需要可见；1.0.0.6目前采用的是忽略输入的方式影响可见性：导出的时候影响比较大，后续可以控制；
		/// 大部分情况下，需要忽略的字段基本上不需要进行模版设计和导出处理；
		/// 目的在于进行协同交互内容的传递；
		/// 为了处理一致性，先临时加上此一属性处理：不知道会不会有问题；
		/// </summary>
		public bool IsVisible { get; internal set; }
		#region public属性对外
		/// <summary>节点集合</summary>
		public List<TempletNode> Items
		{
			get { return m_Items; }
			internal set { m_Items = value; }
		}
		/// <summary>获取/设置数据表名称</summary>
		public string DataTableName
		{
			get { return m_DataTableName; }
			internal set { m_DataTableName = value; }
		}
		/// <summary>获取/设置格式化字符串</summary>
		public string Format
		{
			get { return m_Format; }
			internal set { m_Format = value; }
		}
		/// <summary>获取/设置数据属性</summary>
		public string DataProperty
		{
			get { return m_DataProperty; }
			internal set { m_DataProperty = value; }
		}
		/// <summary>获取/设置节点名称</summary>
		public string NodeName
		{
			get { return m_NodeName; }
			internal set { m_NodeName = value; }
		}
		#endregion
		#region internal属性：供内部处理使用
		/// <summary> 获取/设置当前节点所属的上级节点 </summary>
		internal TempletNode Owner
		{
			get { return m_Owner; }
			set { m_Owner = value; }
		}
		/// <summary> 获取/设置节点值类型 </summary>
		internal DataPropertyType DataType
		{
			get { return m_DataType; }
			set { m_DataType = value; }
		}
		/// <summary>获取/设置节点类型</summary>
		internal NodeSignType NodeType
		{
			get { return m_NodeType; }
			set { m_NodeType = value; }
		}

		//采用字典方式描述：该属性描述名称有歧义：描述内容和自定义属性描述易混
		Dictionary<string, string> customAttribute;
		/// <summary>
		/// 获取/设置自定义属性
		/// </summary>
		internal Dictionary<string, string> CustomAttribute
		{
			get { return customAttribute; }
			set { customAttribute = value; }
		}
		#endregion
		#region internal方法：供内部处理使用
		/// <summary>
		/// 获取当前节点内为主键的节点集合
		/// </summary>
		/// <returns></returns>
		internal List<TempletNode> GetPrimaryNodes()
		{
			// Returns null rather than an empty list when there are no children. A caller can
			// therefore tell "no children" (null) from "children but none primary" (empty list).
			if (Items == null || Items.Count == 0) return null;

			//查询出主键集合
			List<TempletNode> _indexNodes = new List<TempletNode>();
			// Only direct children are scanned, not deeper descendants, and their order is kept.
			for (int i = 0; i < Items.Count; i++)
			{
				if (Items[i].IsPrimary)
				{
					_indexNodes.Add(Items[i]);
				}
			}
			return _indexNodes;
		}
		/// <summary>
		/// 获取当前节点内的可以导入的节点
		/// </summary>
		/// <returns></returns>
		internal List<TempletNode> GetImportSettledNodes()
		{
			// Uses the same null-versus-empty convention as GetPrimaryNodes, here for importable
			// fields.
			if (Items == null || Items.Count == 0) return null;

			//查询出可导入的节点集合
			List<TempletNode> _indexNodes = new List<TempletNode>();
			for (int i = 0; i < Items.Count; i++)
			{
				if (Items[i].IsImportSettedField)
				{
					_indexNodes.Add(Items[i]);
				}
			}
			return _indexNodes;
		}
		/// <summary>
		/// 获取当前节点内指定属性的节点名称；如果不存在，返回string.Empty。
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		internal string GetNodeNameByFieldName(string fieldName)
		{
			// A null or empty field name is treated as a caller error and throws. An unmatched
			// non-empty name instead yields string.Empty.
			if (string.IsNullOrEmpty(fieldName))
				throw new ReportEngineException(ExceptionType.ITEM_UNEXIST, "TempletNode::GetNodeNameByFieldName---调用者给定的属性为空。");

			string _nodeName = string.Empty;
			// The first direct child whose DataProperty equals fieldName exactly wins. Any later
			// children bound to the same field are ignored.
			for (int i = 0; i < this.Items.Count; i++)
			{
				if (this.Items[i].DataProperty == fieldName)
				{
					_nodeName = this.Items[i].NodeName;
					break;
				}
			}
			return _nodeName;
		}
		/// <summary>
		/// 获取当前节点的直接子元素节点中类型为Table的节点集合；
		/// </summary>
		/// <returns>指定节点的直接子元素节点中类型为Table的节点集合</returns>
		internal List<TempletNode> GetChildBuesinessTableNode()
		{
			// A Field node has no table children, so it returns null. Other nodes go to the
			// recursive helper, which looks through Container nodes.
			if (this.NodeType == NodeSignType.Field) return null;
			List<TempletNode> _nodes = SubGetChildTableNode(this);
			return _nodes;
		}
		/// <summary>
		/// 获取当前节点的直接子元素节点中类型为Table的节点集合；
		/// </summary>
		/// <returns>指定节点的直接子元素节点中类型为Table的节点集合</returns>
		internal List<TempletNode> GetChildTableNode()
		{
			// Unlike GetChildBuesinessTableNode, this includes XTable children and does not
			// descend into Container nodes.
			if (this.NodeType == NodeSignType.Field) return null;
			List<TempletNode> _nodes = new List<TempletNode>();
			for (int i = 0; i < this.Items.Count; i++)
			{
			  // Table, XTable and Object reach the Add below via break. Every other type skips it
			  // via continue.
			  switch(this.Items[i].NodeType)
			  {
				case NodeSignType.Table:
				case NodeSignType.XTable:
				case NodeSignType.Object: break;
				default: continue;
			  }

				_nodes.Add(this.Items[i]);
			}
			return _nodes;
		}
		/// <summary>
		/// 获取当前节点的最近类型为Table的上级节点；
		/// </summary>
		/// <returns>指定节点的最近类型为Table的上级节点</returns>
		internal TempletNode GetParentTableNode()
		{
			TempletNode _node = SubGetParentTableNode(this);
			return _node;
		}
		#endregion
		#region 私有方法
		/// <summary>
		/// 获取指定节点的直接子元素节点中类型为Table的节点集合
		/// </summary>
		/// <param name="parentNode"></param>
		/// <returns>获取指定节点的直接子元素节点中类型为Table的节点集合</returns>
		private List<TempletNode> SubGetChildTableNode(TempletNode parentNode)
		{
			// Field nodes are skipped. Table and Object nodes are collected without looking inside
			// them. Container nodes are flattened by recursion, and any other type falls through
			// the switch unlisted. For example, a node holding Container{Table A, Container{Object
			// B}} yields [A, B].
			List<TempletNode> _nodes = new List<TempletNode>();
			for (int i = 0; i < parentNode.Items.Count; i++)
			{
				switch (parentNode.Items[i].NodeType)
				{
					case NodeSignType.Field:
						break;
					case NodeSignType.Table:
					case NodeSignType.Object:
						_nodes.Add(parentNode.Items[i]);
						break;
					case NodeSignType.Container:
						List<TempletNode> _childs = SubGetChildTableNode(parentNode.Items[i]);
						_nodes.AddRange(_childs);
						break;
				}
			}
			return _nodes;
		}
		/// <summary>
		/// 获取指定节点的最近类型为Table的上级节点；
		/// </summary>
		/// <param name="myNode">指定节点</param>
		/// <returns>获取指定节点的最近类型为Table的上级节点</returns>
		internal TempletNode SubGetParentTableNode(TempletNode myNode)
		{
			//最近的节点上面没有节点，返回空
			if (myNode == null ||
				myNode.Owner == null) return null;
			// A null node, or the root (no Owner), has no table ancestor and returns null.
			TempletNode _myNode = null;
			// Only Table and Object owners count as the table ancestor. For a Field under a
			// Container under a Table, the Container is passed over and the Table is returned.
			if (myNode.Owner.NodeType == NodeSignType.Table ||
				myNode.Owner.NodeType == NodeSignType.Object)
			{
				_myNode = myNode.Owner;
			}
			else
			{
				// Recursion climbs one Owner at a time and stops at the first Table or Object, or
				// at the root.
				_myNode = SubGetParentTableNode(myNode.Owner);
			}
			return _myNode;
		}
    #endregion
  }
}
