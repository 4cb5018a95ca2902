using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.SystemSetting
{
	/// <summary>
	/// 管理模块
	/// </summary>
	public class MManageSort
	{
		#region [ 字段 ]
		/// <summary>
		/// 绑定控件
		/// </summary>
		private Control m_BindControl;
		
		/// <summary>
		/// 模块ID，对应CysaRel_Modules表中ModuleId;sortid和moduleid一致；
		/// 系统管理moduleid，不在数据库中，当前时它自定义;
		/// </summary>
		private string m_ModuleId;
		#endregion
		
		/// <summary>
		/// 设置构造函数
		/// </summary>
		public MManageSort()
		{
			// Non-custom by default, so the form attaches its own panel factory.
			this.IsCustom = false;
		}
		
		/// <summary>
		/// 子Id,对应ModulemProxy的ModuleId
		/// </summary>
		internal string SortId { get; set; }

		/// <summary>
		/// 模块名称
		/// </summary>
		public string SortName { get; set; }
		
		/// <summary>
		/// 模块图片
		/// </summary>
		public string ImageName { get; set; }
		
		/// <summary>
		/// 系统管理子ModuleId,对应ModulemProxy的ModuleId
		/// </summary>
		public string ModuleId
		{
			get
			{
				return m_ModuleId;
			}
			set
			{
				m_ModuleId = value;
				// Setting ModuleId also sets SortId, so the two stay equal unless SortId is
				// assigned later.
				SortId = value;
			}
		}
		
		/// <summary>
		/// 列表顺序
		/// </summary>
		internal int Index { get; set; }
		
		/// <summary>
		/// 是否系统自定义
		/// </summary>
		internal bool IsCustom { get; set; }
		
		/// <summary>
		/// 创建面板事件
		/// </summary>
		public CreatePanelEventHandle OnCreatePanel { get; set; }

		/// <summary>
		/// BindControl
		/// </summary>
		internal Control BindControl
		{
			get
			{
				// Created lazily on first access and cached until Reset. Without a handler this
				// returns null.
				if(m_BindControl == null && OnCreatePanel != null)
					m_BindControl = OnCreatePanel(this.SortId);
				return m_BindControl;
			}
		}
		
		/// <summary>
		/// 重置
		/// </summary>
		internal void Reset()
		{
			m_BindControl = null;
		}
	}
}
