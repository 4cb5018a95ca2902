/*
 * Holds the root of a template together with its file-level settings: version, encoding, and
 * update, cascade and main-table field names. The encoding is resolved lazily from EncodingName
 * and cached. The main table's primary field is found by descending through first children until
 * some level has a primary child.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BRIRITOR.Common.XmlEngine.Model
{
	/// <summary>
	/// 模版配置信息
	/// </summary>
	public class TempleteConfig : TempletNode, IReportTemplate
	{
		/// <summary>
		/// 编码标识
		/// </summary>
		Encoding m_Encoding = null;
		/// <summary>
		/// 获取/设置模版版本
		/// </summary>
		public string VersionNo { get; set; }
		/// <summary>
		/// 获取/设置编码名称
		/// </summary>
		public string EncodingName { get; set; }
		/// <summary>
		/// 获取编码组件
		/// </summary>
		public Encoding Encoding
		{
			get
			{
				// The encoding is computed on the first read and then reused. Changing
				// EncodingName after that first read has no effect.
				if (m_Encoding == null)
				{
					if (string.IsNullOrEmpty(this.EncodingName))
					{
						m_Encoding = Encoding.Default;
					}
					else
					{
						// Only the exact text "utf-8" (any case) takes this branch. Spellings such
						// as "utf8" go to Encoding.GetEncoding.
						if (this.EncodingName.ToLower() == "utf-8")
						{
							//修正UTF-8字节顺序标记(BOM)：采用不带BOM的UTF-8编码，避免导出文件的文件头被破坏；
							m_Encoding = new UTF8Encoding(false);
						}
						else
						{
							m_Encoding = Encoding.GetEncoding(this.EncodingName);
						}
					}
				}
				return this.m_Encoding;
			}
		}
		/// <summary>
		/// 更新的字段名称
		/// </summary>
		public string UpdateFieldName { get; set; }
		/// <summary>
		/// 级联的字段名称
		/// </summary>
		public string CascadeFieldName { get; set; }
		/// <summary>
		/// 业务主表名称
		/// </summary>
		public string MainTableName { get; set; }
		/// <summary>
		/// 获取主表主键字段结构
		/// </summary>
		/// <returns></returns>
		public string GetMainTablePrimaryField()
		{
			// The main table is taken to be the first child of the root.
			if (this.Items == null || this.Items.Count == 0)
				return string.Empty;
			return GetPrimaryNodes(this.Items[0]);
		}

		#region 私有方法
		/// <summary>
		/// 获取子元素中的主键属性
		/// </summary>
		/// <param name="myNode">参考节点</param>
		/// <returns>指定节点的直接子元素节点之中包含的主键数据字段名称</returns>
		private string GetPrimaryNodes(TempletNode myNode)
		{
			List<TempletNode> _nodes = myNode.GetPrimaryNodes();
			//没有索引，递归
			if (_nodes == null ||
				_nodes.Count == 0)
			{
				// When no direct child is primary, the search moves to the first child only.
				// Siblings are never examined, so a primary key under Items[1] is not found.
				if (myNode.Items == null ||
					myNode.Items.Count == 0)
					return string.Empty;

				return GetPrimaryNodes(myNode.Items[0]);
			}

			// If several children are primary, only the first one's data field is returned.
			return _nodes[0].DataProperty;
		}
		#endregion
	}
}
