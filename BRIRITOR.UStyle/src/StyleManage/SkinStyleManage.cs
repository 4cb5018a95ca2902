/*
 * Keeps the active skin, the style mode and the custom form-image settings in static state.
 * CurrentSkin builds the skin lazily: DefaultConfig when no custom style name is set, otherwise
 * ReadCustomResources from that name and directory. Setting CustomStyleName clears the cached skin
 * so the next read rebuilds it. Setters that change a value raise AfterStyleModeChanged and/or
 * OnImageFormInvalidate with a null sender and null arguments, so subscribers can refresh.
 */
using System;

using BRIRITOR.UStyle.StyleManage.StyleResource;
using BRIRITOR.Common;
namespace BRIRITOR.UStyle.StyleManage
{
	/// <summary>
	/// 皮肤风格管理-单例类
	/// 这个类用来全局管理窗体的皮肤风格，通过调用一个静态的属性值来设置窗体的皮肤，
	/// 也可以通过在内存中动态创建皮肤资源文件来扩展出更多的皮肤。
	/// </summary>
	public sealed class SkinStyleManage
    {
		#region Private varilable
		private static IUStyleSkin m_CurrentSkin = null;
		private static StyleTypes m_StyleType = StyleTypes.ControlsTheme;
		private static bool m_CustomStyle=false;
		private static ImageFormConfig m_CustomConfig;
		private static bool m_UseCustomFormImage = false;
		private static string m_CustomStyleName = null;
		private static string m_CustomStyleDirectory = null;
		private static EventHandler m_AfterStyleModeChanged;
		private static NullParamVoidDelegate m_OnImageFormInvalidate;
#endregion
		#region Public method
		/// <summary>
		/// 获取当前风格对象，
		/// 0：标准风格;
		/// 1：自定义风格;
		/// </summary>
		/// <creationDate>2014/9/23 20:13:28</creationDate>
		public static IUStyleSkin CurrentSkin
		{
			get
			{

				if (m_CurrentSkin == null)
				{
					if (string.IsNullOrEmpty(CustomStyleName))
					{
						
						m_CurrentSkin = new DefaultConfig();
					}
					else
					{
						// Reading CustomStyleDirectory throws UStyleException when it is null or
						// empty, so the directory must be set before a non-empty style name is
						// used here.
						m_CurrentSkin = new ReadCustomResources(CustomStyleName,CustomStyleDirectory);
					}
				}
				return m_CurrentSkin;
			}


		}
		/// <summary>
		/// 获取或设置风格类型
		/// </summary>
		/// <creationDate>2014/9/25 14:25:28</creationDate>
		public static StyleTypes StyleType
		{
			get
			{
				return m_StyleType;
			}
			set
			{
				// Assigning the current value raises nothing; a real change raises
				// AfterStyleModeChanged first, then OnImageFormInvalidate.
				if (value != m_StyleType)
				{
					m_StyleType = value;
					if (m_AfterStyleModeChanged != null)
						m_AfterStyleModeChanged(null, null);
					if (m_OnImageFormInvalidate != null)
						m_OnImageFormInvalidate();
				}
			}
		}

		public static bool CustomerStyle
		{

			get
			{
				// Recomputed from StyleType on every read: false only for SystemTheme, and true
				// for any other type, including the default ControlsTheme.
				if (StyleType == StyleTypes.SystemTheme)
					m_CustomStyle = false;
				else
					m_CustomStyle = true;
				return m_CustomStyle;
			}


		}
		public static bool UseCustomFormImage
		{
			get { return m_UseCustomFormImage; }
			set {
				if (m_UseCustomFormImage == value) return;
				// Turning the flag on needs a config with a back image, so turning it
				// on before CustomConfig is assigned is silently ignored.
				if (value && (CustomConfig == null || CustomConfig.BackImage == null)) 
					return;
				m_UseCustomFormImage = value;
				if(m_OnImageFormInvalidate!=null)
					m_OnImageFormInvalidate();
			}
		}
		public static ImageFormConfig CustomConfig
		{
			get { return m_CustomConfig; }
			set {

				// Reference comparison, so assigning the same config again does not attach a
				// second handler.
				if (m_CustomConfig == value) return;
				m_CustomConfig = value;
				// The handler is attached only to a non-null config; the old
				// config's handler is never detached and can still trigger repaints.
				if (m_CustomConfig != null)
					m_CustomConfig.OnImageFormInvalidate += new NullParamVoidDelegate(m_CustomConfig_OnImageFormInvalidate);
				// A repaint is requested only while the custom form image is in use.
				if(UseCustomFormImage&&m_OnImageFormInvalidate!=null)
					m_OnImageFormInvalidate();
			}
		}

		/// <summary>
		/// Forwards a config's own invalidate request to this class's OnImageFormInvalidate
		/// subscribers.
		/// </summary>
		private static void m_CustomConfig_OnImageFormInvalidate()
		{
			if (m_OnImageFormInvalidate != null)
				m_OnImageFormInvalidate();
		}

		public static string CustomStyleDirectory
		{
			get
			{
				if (string.IsNullOrEmpty(m_CustomStyleDirectory))
					throw new UStyleException(BRIRITOR.Common.ExceptionType.INFO, "当前的资源目录为空！");
				return m_CustomStyleDirectory;
			}
			set 
			{
				m_CustomStyleDirectory = value;
			}
		}
		public static string CustomStyleName
		{
			get { return m_CustomStyleName; }
			set 
			{
				// Unlike StyleType, a name change raises only AfterStyleModeChanged, not
				// OnImageFormInvalidate.
				if (m_CustomStyleName == value) return;
				m_CustomStyleName = value;
				m_CurrentSkin = null;
				if(m_AfterStyleModeChanged!=null)
					m_AfterStyleModeChanged(null,null);
			}
		}
		/// <summary>
		/// Static events hold their subscribers until those subscribers are removed explicitly.
		/// </summary>
		public static event EventHandler AfterStyleModeChanged
		{
			add { m_AfterStyleModeChanged += value; }
			remove { m_AfterStyleModeChanged -= value; }
		}
		public static event NullParamVoidDelegate OnImageFormInvalidate
		{
			add { m_OnImageFormInvalidate += value; }
			remove { m_OnImageFormInvalidate -= value; }
		}
		#endregion 

	}
}
