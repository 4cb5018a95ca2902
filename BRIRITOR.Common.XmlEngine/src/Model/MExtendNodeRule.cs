namespace BRIRITOR.Common.XmlEngine.Model
{
	/// <summary>
	/// 图素扩展节点命名规则；由于组件的数据字段命名可能与模版定义并不一致，可以按此规则进行命名扩展映射
	/// 如果主模块的配置发生变动，可以联动更新子模块数据结构
	/// 系统出厂默认为：表节点取数据库表名，数据节点取数据库字段
	/// 随系统灵活度增强，可以通过以下属性配置进行调整；
	/// </summary>
	public class MExtendNodeRule
	{
		/// <summary>
		/// Both naming rules start as Default, so a table or field mapping other than Default must
		/// be set explicitly.
		/// </summary>
		public MExtendNodeRule()
		{
			TableNameType = NodeNameTypes.Default;
			FieldNameType = NodeNameTypes.Default;
		}
		/// <summary>
		/// 主图素配置文件中为设置专用方式，默认采用列模式对应；
		/// 第三方表集成，采用属性、元素混合模式
		/// 如果设置为默认模式，模版内的命名可能会与数据库不一致；
		/// </summary>
		public NodeNameTypes TableNameType { get; set; }
		/// <summary>
		/// 主图素配置文件中为设置专用方式，默认采用列模式对应；
		/// 第三方表集成，采用属性、元素混合模式
		/// 如果设置为默认模式，模版内的命名可能会与数据库不一致；
		/// </summary>
		public NodeNameTypes FieldNameType { get; set; }
	}
}
