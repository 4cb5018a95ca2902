/*
 * Implements a record-navigation bar that connects a DataTable or a BindingList<T> to a set of
 * form controls through a CurrencyManager, and keeps those controls, the record counter and the
 * button states in step with the current position. BindNavigator stores the source and hooks the
 * host form's KeyDown for shortcut keys. It also wires per-control events (Validated, Leave,
 * CheckedChanged, date and grid selection) that write edited values back to the current record.
 * Every position change goes through m_BindManager_PositionChanged, which raises the before and
 * after events, recounts CurrRecord and TotalRecord, and repaints each mapped control through
 * RefreshBindInfo. Add, insert and copy set m_IsNoScroll while they reshape the list, so the
 * position changes in between are ignored; each then runs the position handler once by hand.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.Common.Text;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.NavigatorEx;
using BRIRITOR.UStyle.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
	/// <summary>
	/// Shows the BindingNavigator icon for this control in the designer toolbox.
	/// </summary>
	[ToolboxBitmap(typeof(BindingNavigator))]
	public class UNavigator : UUserControl, IUStyleList, IUStyle
	{
		/// <summary>
		/// When true, the add, insert, copy and delete buttons are disabled, form shortcut keys are
		/// ignored, and ReSetProcessButton leaves the buttons untouched.
		/// </summary>
		private bool m_ReadOnly;

		/// <summary>
		/// Read only inside InitControlMapped, so a change takes effect at the next BindNavigator
		/// call.
		/// </summary>
		private bool m_AllowKeyScroll;

		/// <summary>
		/// Like AllowKeyScroll, read only inside InitControlMapped, so it must be set before
		/// binding.
		/// </summary>
		private bool m_AutoRecordScroll;

		/// <summary>
		/// While true, m_BindManager_PositionChanged does nothing; add, insert and copy raise it
		/// around their list changes and call the handler themselves once it is cleared.
		/// </summary>
		private bool m_IsNoScroll;

		/// <summary>
		/// Set only by BindNavigator; every read and write path uses it to choose between DataTable
		/// row access through DefaultView and reflection on list items.
		/// </summary>
		private BindDataTypes m_DataType;

		/// <summary>
		/// In Simplify style both numbers appear as "current/total" in t_lb_TotalRecord; in any
		/// other style the current number goes in t_txt_CurRecord and the label shows "/total".
		/// </summary>
		private UNavigatorStyles m_Style;

		private bool m_DisplayRecordNum;

		private bool m_DisplayFirstButton;

		private bool m_DisplayPreviousButton;

		private bool m_DisplayNextButton;

		private bool m_DisplayLastButton;

		private bool m_DisplayAddButton;

		private bool m_DisplayInsertButton;

		private bool m_DisplayCopyButton;

		private bool m_DisplayDeleteButton;

		/// <summary>
		/// The source given to BindNavigator: BindSource is the DataTable or BindingList&lt;T&gt;,
		/// and MappingCollection lists the field-to-control items.
		/// </summary>
		private UNavigatorSource m_NavigatorSource;

		/// <summary>
		/// Taken from this control's BindingContext for the bound source and null until
		/// BindNavigator runs. The four navigation handlers and the delete handler use it directly,
		/// so they require a prior bind.
		/// </summary>
		private CurrencyManager m_BindManager;

		/// <summary>
		/// The four shortcut fields are compared with KeyEventArgs.KeyData in myForm_KeyDown, so a
		/// value must include its modifier flags, e.g. Keys.Control | Keys.N.
		/// </summary>
		private Keys m_AddShortcutKey;

		private Keys m_InsertShortcutKey;

		private Keys m_CopyShortcutKey;

		private Keys m_DeleteShortcutKey;

		/// <summary>
		/// One-based number of the current record; it is 0 when the manager has no current row
		/// (Position -1).
		/// </summary>
		private int m_CurrRecord;

		/// <summary>
		/// Count of records as last set by RefreshRecordNum or by the add, insert, copy and delete
		/// paths.
		/// </summary>
		private int m_TotalRecord;

		/// <summary>
		/// Maps each bound control's Name to its item, so handlers can find the field from the
		/// sender; two mapped controls with the same Name would make Dictionary.Add throw in
		/// InitControlMapped.
		/// </summary>
		private Dictionary<string, UNavigatorItem> m_MappingCollection;

		/// <summary>
		/// Receives the CurrencyManager and the registered controls when AutoRecordScroll is on.
		/// </summary>
		private AutoScrollManage m_AutoScrollManage;

		/// <summary>
		/// Does the layout work for style changes, button visibility, custom buttons and the
		/// shortcut key text.
		/// </summary>
		private NavigatorUIManage m_UIManage;

		/// <summary>
		/// This field and m_BeforePosition hold the record and position captured by
		/// BeforeMoveRecordEvent before a move, passed as the "before" pair to
		/// BeforeRefreshBindInfo; the position is -1 until the first capture.
		/// </summary>
		private object m_BeforeCurrent;

		private int m_BeforePosition;

		/// <summary>
		/// Guards InitCustomButton so custom buttons are built once, however often it is called.
		/// </summary>
		private bool m_IsInitCustomButton;

		/// <summary>
		/// Callback that takes a row index and returns the controls whose required-field check is
		/// skipped for that row only.
		/// </summary>
		private NavigatorIgnoreValidateHandler m_IgnoreValidate;

		/// <summary>
		/// Fallback form for shortcut keys when FindForm returns null at bind time.
		/// </summary>
		private Form m_OwnerForm;

		private IContainer components;

		internal ToolTip t_toolTip;

		internal ULabel t_lb_RecordText;

		internal UTextBox t_txt_CurRecord;

		internal ULabel t_lb_TotalRecord;

		internal UButton t_btn_Delete;

		internal UButton t_btn_First;

		internal UButton t_btn_Previous;

		internal UButton t_btn_Next;

		internal UButton t_btn_Last;

		internal UButton t_btn_Add;

		internal UButton t_btn_Insert;

		internal UButton t_btn_Copy;

		/// <summary>
		/// Fixed type tag that the UStyle framework reads for this control.
		/// </summary>
		[Description("定义当前组件的类型")]
		[Browsable(false)]
		[Category("UStyle控件集")]
		public ControlTypes ControlType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ControlTypes.UNavigator;
			}
		}

		[Localizable(true)]
		[Description("定义数据源的当前记录数")]
		[Category("UStyle控件集")]
		public int CurrRecord
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_CurrRecord;
			}
			// Updates the counter display: in Simplify style the label shows e.g. "3/10" using the
			// stored total, otherwise only the text box gets the number. ReSetRecordButton then
			// recomputes the navigation buttons from the new value.
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				m_CurrRecord = value;
				if (DisplayStyle == UNavigatorStyles.Simplify)
				{
					t_lb_TotalRecord.Text = m_CurrRecord.ToString() + "/" + m_TotalRecord.ToString();
				}
				else
				{
					t_txt_CurRecord.Text = m_CurrRecord.ToString();
				}
				ReSetRecordButton();
			}
		}

		[Description("定义数据源的总记录数")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public int TotalRecord
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_TotalRecord;
			}
			// Besides the label, this recomputes the action buttons, because copy and delete
			// depend on whether the total is zero.
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				m_TotalRecord = value;
				if (DisplayStyle == UNavigatorStyles.Simplify)
				{
					t_lb_TotalRecord.Text = m_CurrRecord.ToString() + "/" + m_TotalRecord.ToString();
				}
				else
				{
					t_lb_TotalRecord.Text = "/" + m_TotalRecord.ToString();
				}
				ReSetRecordButton();
				ReSetProcessButton();
			}
		}

		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("定义数据操作功能是否可用")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_ReadOnly;
			}
			// Acts only on a real change. Turning ReadOnly off goes through ReSetProcessButton, so
			// copy and delete come back disabled when TotalRecord is 0.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_ReadOnly != value)
				{
					m_ReadOnly = value;
					if (m_ReadOnly)
					{
						t_btn_Add.Enabled = false;
						t_btn_Insert.Enabled = false;
						t_btn_Copy.Enabled = false;
						t_btn_Delete.Enabled = false;
					}
					else
					{
						ReSetProcessButton();
					}
				}
			}
		}

		[DefaultValue(true)]
		[Category("UStyle控件集")]
		[Localizable(true)]
		[Description("定义是否支持上下键滚动记录")]
		public bool AllowKeyScroll
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_AllowKeyScroll;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_AllowKeyScroll = value;
			}
		}

		[Description("定义是否支持在最后一个控件按回车后记录自动滚动")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		[DefaultValue(false)]
		public bool AutoRecordScroll
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_AutoRecordScroll;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_AutoRecordScroll = value;
			}
		}

		[Localizable(true)]
		[Description("定义当前绑定的数据源类型")]
		[Browsable(false)]
		[Category("UStyle控件集")]
		public BindDataTypes DataType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DataType;
			}
		}

		[Description("定义导航条的显示风格")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		[DefaultValue(UNavigatorStyles.Standard)]
		public UNavigatorStyles DisplayStyle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Style;
			}
			// Relayout is delegated to m_UIManage and runs only when the style actually changes.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_Style != value)
				{
					m_Style = value;
					m_UIManage.ReSetNavigatorStyle();
				}
			}
		}

		[Description("定义是否显示记录数区域")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		[DefaultValue(true)]
		public bool DisplayRecordNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayRecordNum;
			}
			// In Simplify style the caption and text box stay hidden whatever the value, because
			// the total label carries both numbers; only t_lb_TotalRecord follows the value in
			// both styles.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_DisplayRecordNum = value;
				if (DisplayStyle == UNavigatorStyles.Simplify)
				{
					t_lb_RecordText.Visible = false;
					t_txt_CurRecord.Visible = false;
				}
				else
				{
					t_lb_RecordText.Visible = value;
					t_txt_CurRecord.Visible = value;
				}
				t_lb_TotalRecord.Visible = value;
			}
		}

		[Description("定义是否显示第一条功能按钮")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		[DefaultValue(true)]
		public bool DisplayFirstButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayFirstButton;
			}
			// Each Display*Button setter follows this pattern: store the flag, and pass the button
			// to m_UIManage only when the value changes.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DisplayFirstButton != value)
				{
					m_DisplayFirstButton = value;
					m_UIManage.ReSetButtonVisible(t_btn_First, value);
				}
			}
		}

		[Localizable(true)]
		[DefaultValue(true)]
		[Category("UStyle控件集")]
		[Description("定义是否显示上一条功能按钮")]
		public bool DisplayPreviousButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayPreviousButton;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DisplayPreviousButton != value)
				{
					m_DisplayPreviousButton = value;
					m_UIManage.ReSetButtonVisible(t_btn_Previous, value);
				}
			}
		}

		[DefaultValue(true)]
		[Description("定义是否显示下一条功能按钮")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public bool DisplayNextButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayNextButton;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DisplayNextButton != value)
				{
					m_DisplayNextButton = value;
					m_UIManage.ReSetButtonVisible(t_btn_Next, value);
				}
			}
		}

		[DefaultValue(true)]
		[Description("定义是否显示最后一条功能按钮")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public bool DisplayLastButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayLastButton;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DisplayLastButton != value)
				{
					m_DisplayLastButton = value;
					m_UIManage.ReSetButtonVisible(t_btn_Last, value);
				}
			}
		}

		[Localizable(true)]
		[DefaultValue(true)]
		[Category("UStyle控件集")]
		[Description("定义是否显示添加功能按钮")]
		public bool DisplayAddButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayAddButton;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DisplayAddButton != value)
				{
					m_DisplayAddButton = value;
					m_UIManage.ReSetButtonVisible(t_btn_Add, value);
				}
			}
		}

		[DefaultValue(true)]
		[Category("UStyle控件集")]
		[Localizable(true)]
		[Description("定义是否显示插入功能按钮")]
		public bool DisplayInsertButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayInsertButton;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DisplayInsertButton != value)
				{
					m_DisplayInsertButton = value;
					m_UIManage.ReSetButtonVisible(t_btn_Insert, value);
				}
			}
		}

		[DefaultValue(true)]
		[Category("UStyle控件集")]
		[Localizable(true)]
		[Description("定义是否显示复制功能按钮")]
		public bool DisplayCopyButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayCopyButton;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DisplayCopyButton != value)
				{
					m_DisplayCopyButton = value;
					m_UIManage.ReSetButtonVisible(t_btn_Copy, value);
				}
			}
		}

		[Description("定义是否显示删除功能按钮")]
		[Localizable(true)]
		[DefaultValue(true)]
		[Category("UStyle控件集")]
		public bool DisplayDeleteButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DisplayDeleteButton;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DisplayDeleteButton != value)
				{
					m_DisplayDeleteButton = value;
					m_UIManage.ReSetButtonVisible(t_btn_Delete, value);
				}
			}
		}

		[Browsable(false)]
		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("定义导航条绑定源对象")]
		public UNavigatorSource DataSource
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_NavigatorSource;
			}
		}

		[Browsable(false)]
		[Category("UStyle控件集")]
		[Description("定义导航条绑定管理器")]
		[Localizable(true)]
		public CurrencyManager BindManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_BindManager;
			}
		}

		[Browsable(false)]
		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("定义导航条指定行必输项校验的忽略回调方法")]
		public NavigatorIgnoreValidateHandler IgnoreValidate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_IgnoreValidate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_IgnoreValidate = value;
			}
		}

		[DefaultValue(Keys.None)]
		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("定义添加功能按钮的快捷键")]
		public Keys AddShortcutKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_AddShortcutKey;
			}
			// Each shortcut setter also rewrites its button's tooltip through SetKeyCodeToToolTip,
			// which combines the button's Tag with the key text.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_AddShortcutKey != value)
				{
					m_AddShortcutKey = value;
					SetKeyCodeToToolTip(t_btn_Add, value);
				}
			}
		}

		[Localizable(true)]
		[DefaultValue(Keys.None)]
		[Description("定义插入功能按钮的快捷键")]
		[Category("UStyle控件集")]
		public Keys InsertShortcutKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_InsertShortcutKey;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_InsertShortcutKey != value)
				{
					m_InsertShortcutKey = value;
					SetKeyCodeToToolTip(t_btn_Insert, value);
				}
			}
		}

		[DefaultValue(Keys.None)]
		[Description("定义复制功能按钮的快捷键")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public Keys CopyShortcutKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_CopyShortcutKey;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_CopyShortcutKey != value)
				{
					m_CopyShortcutKey = value;
					SetKeyCodeToToolTip(t_btn_Copy, value);
				}
			}
		}

		[Description("定义删除功能按钮的快捷键")]
		[Category("UStyle控件集")]
		[Localizable(true)]
		[DefaultValue(Keys.None)]
		public Keys DeleteShortcutKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_DeleteShortcutKey;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_DeleteShortcutKey != value)
				{
					m_DeleteShortcutKey = value;
					SetKeyCodeToToolTip(t_btn_Delete, value);
				}
			}
		}

		[Description("定义导航条绑定的窗口")]
		[Browsable(false)]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public Form OwnerForm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_OwnerForm;
			}
			// Read only by InitShortcutKeyMapped, so it must be set before BindNavigator when the
			// navigator is not yet placed on a form.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_OwnerForm = value;
			}
		}

		/// <summary>
		/// Handlers return a bool; returning false cancels the add before anything is changed.
		/// BeforeInsertRecord uses the same handler type.
		/// </summary>
		[Category("UStyle控件集")]
		[Description("在添加一条新记录前发生")]
		[Localizable(true)]
		public event BeforeAddRecordEventHandler BeforeAddRecord;

		[Category("UStyle控件集")]
		[Localizable(true)]
		[Description("在添加一条新记录后发生")]
		public event PositionChangedEventHandler AfterAddRecord;

		[Description("在插入一条新记录前发生")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public event BeforeAddRecordEventHandler BeforeInsertRecord;

		[Category("UStyle控件集")]
		[Localizable(true)]
		[Description("在插入一条新记录后发生")]
		public event PositionChangedEventHandler AfterInsertRecord;

		/// <summary>
		/// Receives the source and the new record: a DataRow pair for a table, an item pair for a
		/// list.
		/// </summary>
		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("在复制一条新记录后发生")]
		public event AfterCopyRecordEventHandler AfterCopyRecord;

		/// <summary>
		/// Raised through BeforeMoveRecordEvent before navigation, add, insert and copy, and only
		/// when there is a current row.
		/// </summary>
		[Description("在滚动一条记录前发生")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public event PositionChangedEventHandler BeforeMoveRecord;

		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("在滚动一条记录后发生")]
		public event PositionChangedEventHandler AfterMoveRecord;

		/// <summary>
		/// Receives the current record; returning false cancels the delete after the user has
		/// confirmed it.
		/// </summary>
		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("在删除一条记录前发生")]
		public event BeforeDeleteRecordEventHandler BeforeDeleteRecord;

		/// <summary>
		/// Receives a detached copy of the deleted DataRow, or the removed list item, together with
		/// the position after removal.
		/// </summary>
		[Description("在删除一条记录后发生")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public event PositionChangedEventHandler AfterDeleteRecord;

		/// <summary>
		/// Raised from the position handler with the captured previous record and position plus the
		/// new ones, before the controls are repainted.
		/// </summary>
		[Description("在刷新导航条数据源前发生")]
		[Localizable(true)]
		[Category("UStyle控件集")]
		public event BeforeRefreshBindInfoEventHandler BeforeRefreshBindInfo;

		/// <summary>
		/// Field defaults match the DefaultValue attributes on the properties; the name map and
		/// helpers are created after InitializeComponent has built the child controls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UNavigator()
		{
			m_ReadOnly = false;
			m_AllowKeyScroll = true;
			m_AutoRecordScroll = false;
			m_IsNoScroll = false;
			m_DataType = default(BindDataTypes);
			m_Style = UNavigatorStyles.Standard;
			m_DisplayRecordNum = true;
			m_DisplayFirstButton = true;
			m_DisplayPreviousButton = true;
			m_DisplayNextButton = true;
			m_DisplayLastButton = true;
			m_DisplayAddButton = true;
			m_DisplayInsertButton = true;
			m_DisplayCopyButton = true;
			m_DisplayDeleteButton = true;
			m_BindManager = null;
			m_AddShortcutKey = Keys.None;
			m_InsertShortcutKey = Keys.None;
			m_CopyShortcutKey = Keys.None;
			m_DeleteShortcutKey = Keys.None;
			m_CurrRecord = 0;
			m_TotalRecord = 0;
			m_BeforeCurrent = null;
			m_BeforePosition = -1;
			components = null;
			InitializeComponent();
			m_MappingCollection = new Dictionary<string, UNavigatorItem>();
			m_UIManage = new NavigatorUIManage(this);
			m_AutoScrollManage = new AutoScrollManage();
			BControlSecurity.ValidateLicense();
		}

		/// <summary>
		/// Custom buttons are built on Load, so AddCustomButton calls made during form setup are
		/// included; errors are shown in a message box and not rethrown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UNavigator_Load(object sender, EventArgs e)
		{
			try
			{
				InitCustomButton();
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Centres the caption, text box and total label vertically, with the labels 2 pixels
		/// higher. At the fixed height of 22, a 20-pixel label gets Top = (22 - 20) / 2 - 2 = -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UNavigator_SizeChanged(object sender, EventArgs e)
		{
			t_lb_RecordText.Top = (base.Height - t_lb_RecordText.Height) / 2 - 2;
			t_lb_TotalRecord.Top = (base.Height - t_lb_TotalRecord.Height) / 2 - 2;
			t_txt_CurRecord.Top = (base.Height - t_txt_CurRecord.Height) / 2;
		}

		/// <summary>
		/// Central refresh path, raised by the CurrencyManager on moves and called by hand after
		/// add, insert, copy, delete and binding. Events fire only when Position &gt;= 0, so an
		/// empty source recounts and clears the controls without notifying listeners.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_BindManager_PositionChanged(object sender, EventArgs e)
		{
			try
			{
				if (!m_IsNoScroll)
				{
					if (BeforeRefreshBindInfo != null && m_BindManager.Position >= 0)
					{
						// The "before" pair is whatever BeforeMoveRecordEvent last captured; moves
						// made from the counter text box or LocateRecord do not capture, so the
						// pair may come from an earlier move.
						BeforeRefreshBindInfo(m_BeforeCurrent, m_BeforePosition, m_BindManager.Current, m_BindManager.Position);
					}
					RefreshRecordNum();
					RefreshBindInfo();
					if (AfterMoveRecord != null && m_BindManager.Position >= 0)
					{
						AfterMoveRecord(m_BindManager.Current, m_BindManager.Position);
					}
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// On Enter, parses the typed number and jumps to it, keeping it within 1..Count. With
		/// Count 8, typing 0 goes to record 1 and typing 12 goes to record 8 (Position 7). When the
		/// target is already current, no PositionChanged would fire, so the box is just reset to
		/// CurrRecord.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_txt_CurRecord_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (m_BindManager != null && e.KeyCode == Keys.Return)
				{
					int recordNumber;
					// Cuts a "current/total" text such as "3/10" down to "3" before parsing.
					if (t_txt_CurRecord.Text.Contains("/"))
					{
						int slashIndex = t_txt_CurRecord.Text.IndexOf("/");
						t_txt_CurRecord.Text = t_txt_CurRecord.Text.Remove(slashIndex);
					}
					// Convert.ToInt32 throws on empty or non-numeric text; the catch below reports
					// it.
					recordNumber = Convert.ToInt32(t_txt_CurRecord.Text);
					recordNumber = ((recordNumber == 0) ? 1 : ((recordNumber <= m_BindManager.Count) ? recordNumber : m_BindManager.Count));
					if (m_BindManager.Position == recordNumber - 1)
					{
						t_txt_CurRecord.Text = CurrRecord.ToString();
					}
					else
					{
						m_BindManager.Position = recordNumber - 1;
					}
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Each navigation button captures the before state, then sets Position; the
		/// CurrencyManager raises PositionChanged, and that event does the refresh.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_First_Click(object sender, EventArgs e)
		{
			try
			{
				BeforeMoveRecordEvent();
				m_BindManager.Position = 0;
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Previous_Click(object sender, EventArgs e)
		{
			try
			{
				BeforeMoveRecordEvent();
				// On the first record nothing moves, although BeforeMoveRecord has already been
				// raised.
				if (m_BindManager.Position - 1 >= 0)
				{
					m_BindManager.Position--;
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Next_Click(object sender, EventArgs e)
		{
			try
			{
				BeforeMoveRecordEvent();
				if (m_BindManager.Position + 1 < m_BindManager.Count)
				{
					m_BindManager.Position++;
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Last_Click(object sender, EventArgs e)
		{
			try
			{
				BeforeMoveRecordEvent();
				m_BindManager.Position = m_BindManager.Count - 1;
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// The button and its shortcut key both go through AddNewRecord.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Add_Click(object sender, EventArgs e)
		{
			try
			{
				AddNewRecord();
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Inserts a blank record before the current one and leaves it current. With no current row
		/// it falls back to AddNewRecord, so BeforeAddRecord runs instead of BeforeInsertRecord.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Insert_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_BindManager != null)
				{
					if (m_BindManager.Position < 0)
					{
						AddNewRecord();
						return;
					}
					BeforeMoveRecordEvent();
					if (BeforeInsertRecord != null)
					{
						if (!BeforeInsertRecord())
						{
							return;
						}
					}
					// Moving focus to the navigator lets the edited bound control validate and
					// write its value to the current row before the list changes.
					base.Focus();
					int position = m_BindManager.Position;
					// The counter is raised ahead of the list change, because m_IsNoScroll keeps
					// the position handler from recounting until the end.
					TotalRecord++;
					m_IsNoScroll = true;
					// The new row goes into DataTable.Rows at the table index of the row shown at
					// Position in DefaultView, so it lands before that row in table order. In a
					// sorted view the row appears where the sort places it. Position is then
					// restored to the saved value.
					if (m_DataType == BindDataTypes.DataTable)
					{
						DataTable dataTable = m_NavigatorSource.BindSource as DataTable;
						DataRow dataRow = dataTable.NewRow();
						DataRow row = dataTable.DefaultView[m_BindManager.Position].Row;
						int index = dataTable.Rows.IndexOf(row);
						dataTable.Rows.InsertAt(dataRow, index);
						m_BindManager.Position = position;
					}
					else
					{
						// AddNew appends a new item and makes it current. That item is inserted at
						// the saved index, the entry at the manager's Position is removed, and
						// Position is set back to the saved index.
						m_BindManager.AddNew();
						m_BindManager.List.Insert(position, m_BindManager.Current);
						m_BindManager.List.RemoveAt(m_BindManager.Position);
						m_BindManager.Position = position;
					}
					m_IsNoScroll = false;
					if (AfterInsertRecord != null)
					{
						AfterInsertRecord(m_BindManager.Current, m_BindManager.Position);
					}
					m_BindManager_PositionChanged(null, null);
				}
			}
			catch (Exception ex)
			{
				// Cleared on failure as well; if it stayed true, every later position change would
				// be ignored.
				m_IsNoScroll = false;
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Appends a copy of the current record at the end and moves to it. With no current row it
		/// falls back to AddNewRecord; apart from BeforeMoveRecord, copy raises no before-event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Copy_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_BindManager == null)
				{
					return;
				}
				if (m_BindManager.Position < 0)
				{
					AddNewRecord();
					return;
				}
				BeforeMoveRecordEvent();
				base.Focus();
				TotalRecord++;
				m_IsNoScroll = true;
				if (m_DataType == BindDataTypes.DataTable)
				{
					DataTable dataTable = m_NavigatorSource.BindSource as DataTable;
					// The source row is taken through DefaultView, so Position follows the view's
					// order, which is the order the CurrencyManager uses.
					DataRow sourceRow = dataTable.DefaultView[m_BindManager.Position].Row;
					DataRow newRow = dataTable.NewRow();
					// Values are copied column by column into a fresh row; NewRow alone would
					// carry only column defaults.
					for (int i = 0; i < dataTable.Columns.Count; i++)
					{
						string columnName = dataTable.Columns[i].ColumnName;
						newRow[columnName] = sourceRow[columnName];
					}
					dataTable.Rows.Add(newRow);
					m_BindManager.Position = m_BindManager.Count - 1;
					if (AfterCopyRecord != null)
					{
						AfterCopyRecord(sourceRow, newRow);
					}
				}
				else
				{
					// For lists the source item is read by its saved index after AddNew. Each
					// public property except one named "Key" is copied by reflection with type
					// conversion, so the new item keeps the Key it got from AddNew.
					int position = m_BindManager.Position;
					m_BindManager.AddNew();
					object sourceItem = m_BindManager.List[position];
					object current = m_BindManager.Current;
					Type type = sourceItem.GetType();
					PropertyInfo[] properties = type.GetProperties();
					foreach (PropertyInfo propertyInfo in properties)
					{
						if (!(propertyInfo.Name == "Key"))
						{
							object value = propertyInfo.GetValue(sourceItem, null);
							FormatText.Instance.SetAttributeValueWithConvert<object>(current, propertyInfo.Name, value);
						}
					}
					m_BindManager.Position = m_BindManager.Count - 1;
					if (AfterCopyRecord != null)
					{
						AfterCopyRecord(sourceItem, current);
					}
				}
				m_IsNoScroll = false;
				m_BindManager_PositionChanged(null, null);
			}
			catch (Exception ex)
			{
				m_IsNoScroll = false;
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Asks for confirmation with resource H_021, lets BeforeDeleteRecord veto, takes a
		/// snapshot of the record for AfterDeleteRecord, then removes it. Returns at once when
		/// there is no current row.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Delete_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_BindManager.Position < 0)
				{
					return;
				}
				if (UMessageBox.Ask(ResourcesEx.H_021, DialogSizes.Standard) == DialogResult.No)
				{
					return;
				}
				if (BeforeDeleteRecord != null)
				{
					if (!BeforeDeleteRecord(m_BindManager.Current))
					{
						return;
					}
				}
				object deletedRecord;
				if (m_DataType == BindDataTypes.DataTable)
				{
					DataTable dataTable = m_NavigatorSource.BindSource as DataTable;
					// A deleted DataRow's current values can no longer be read, so the snapshot is
					// a new detached row filled column by column from the view.
					DataRow dataRow = dataTable.NewRow();
					for (int i = 0; i < dataTable.Columns.Count; i++)
					{
						string columnName = dataTable.Columns[i].ColumnName;
						dataRow[columnName] = dataTable.DefaultView[m_BindManager.Position][columnName];
					}
					deletedRecord = dataRow;
				}
				else
				{
					deletedRecord = m_BindManager.List[m_BindManager.Position];
				}
				// Lowered before removal; the position handler at the end recounts from Count
				// anyway.
				TotalRecord--;
				m_BindManager.RemoveAt(m_BindManager.Position);
				if (AfterDeleteRecord != null)
				{
					AfterDeleteRecord(deletedRecord, m_BindManager.Position);
				}
				m_BindManager_PositionChanged(null, null);
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Subscribed on the host form by InitShortcutKeyMapped; the form sees keys typed in child
		/// controls only when its KeyPreview is true. A shortcut fires only if its button is
		/// enabled and visible. The keys are tested in the order add, insert, copy, delete, so if
		/// two actions share a key only the first runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void myForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (!ReadOnly)
			{
				if (e.KeyData == AddShortcutKey)
				{
					if (t_btn_Add.Enabled && t_btn_Add.Visible)
					{
						t_btn_Add_Click(null, null);
					}
				}
				else if (e.KeyData == InsertShortcutKey)
				{
					if (t_btn_Insert.Enabled && t_btn_Insert.Visible)
					{
						t_btn_Insert_Click(null, null);
					}
				}
				else if (e.KeyData == CopyShortcutKey)
				{
					if (t_btn_Copy.Enabled && t_btn_Copy.Visible)
					{
						t_btn_Copy_Click(null, null);
					}
				}
				else if (e.KeyData == DeleteShortcutKey && t_btn_Delete.Enabled && t_btn_Delete.Visible)
				{
					t_btn_Delete_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Writes a text-like control's trimmed text to the current record after validation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindTextBox_Validated(object sender, EventArgs e)
		{
			try
			{
				if (m_BindManager.Position >= 0)
				{
					Control control = sender as Control;
					string fieldName = m_MappingCollection[control.Name].FieldName;
					string value = control.Text.Trim();
					// For a table, a string column receives the text even when it is empty; any
					// other column receives DBNull for empty text, and otherwise the string, which
					// the column converts. For a list, empty text sets the property to null and
					// other text is converted to the property's type.
					if (m_DataType == BindDataTypes.DataTable)
					{
						DataTable dataTable = m_NavigatorSource.BindSource as DataTable;
						if (dataTable.Columns[fieldName].DataType == typeof(string))
						{
							dataTable.DefaultView[m_BindManager.Position][fieldName] = value;
						}
						else if (string.IsNullOrEmpty(value))
						{
							dataTable.DefaultView[m_BindManager.Position][fieldName] = DBNull.Value;
						}
						else
						{
							dataTable.DefaultView[m_BindManager.Position][fieldName] = value;
						}
						// Commits the pending edit on the current row so the DataTable holds the
						// new value.
						m_BindManager.EndCurrentEdit();
					}
					else
					{
						if (string.IsNullOrEmpty(value))
						{
							FormatText.Instance.SetAttributeValue<object>(m_BindManager.Current, fieldName, null);
						}
						else
						{
							FormatText.Instance.SetAttributeValueWithConvert<object>(m_BindManager.Current, fieldName, value);
						}
						// Refresh makes the manager re-read the list, so bindings such as ULabel
						// text show the changed property.
						m_BindManager.Refresh();
					}
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Writes only while the checkbox has focus, so Checked changes made by BindControlValue
		/// and CleanBindControl during a refresh are not written back. Checked stores the item's
		/// TrueValue and unchecked its FalseValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (m_BindManager.Position >= 0)
				{
					CheckBox checkBox = sender as CheckBox;
					if (checkBox.Focused)
					{
						UNavigatorItem uNavigatorItem = m_MappingCollection[checkBox.Name];
						object value = (checkBox.Checked ? uNavigatorItem.TrueValue : uNavigatorItem.FalseValue);
						ManualSetValue(uNavigatorItem.FieldName, value);
					}
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Handles both Validated and AfterSelectedRecord. The trimmed SelectedText (or an empty
		/// string) is stored when the grid does not validate records or the item is mapped to
		/// SelectedText; otherwise SelectedValue is stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindGrid_Validated(object sender, EventArgs e)
		{
			try
			{
				if (m_BindManager.Position >= 0)
				{
					UComboBoxGrid uComboBoxGrid = sender as UComboBoxGrid;
					UNavigatorItem uNavigatorItem = m_MappingCollection[uComboBoxGrid.Name];
					object value = string.Empty;
					value = ((!uComboBoxGrid.ValidateRecord || uNavigatorItem.DataMember == DataMembers.SelectedText) ? (string.IsNullOrEmpty(uComboBoxGrid.SelectedText) ? string.Empty : uComboBoxGrid.SelectedText.Trim()) : uComboBoxGrid.SelectedValue);
					ManualSetValue(uNavigatorItem.FieldName, value);
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Validated has the standard event signature, so it forwards to the one-argument
		/// AfterDateTimeSelect handler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindDateTime_Validated(object sender, EventArgs e)
		{
			BindDateTime_AfterDateTimeSelect(sender);
		}

		/// <summary>
		/// Stores the picker's Value as it is; ManualSetValue converts it for list items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindDateTime_AfterDateTimeSelect(object sender)
		{
			try
			{
				if (m_BindManager.Position >= 0)
				{
					UDateTimePicker uDateTimePicker = sender as UDateTimePicker;
					string fieldName = m_MappingCollection[uDateTimePicker.Name].FieldName;
					ManualSetValue(fieldName, uDateTimePicker.Value);
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Plain Up/Down moves between records from ordinary inputs. Popup, grid combo and numeric
		/// controls need Alt held as well, because they use those keys themselves. Focus moves to
		/// the navigator first so the edit is saved, then returns to the same control.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (!(sender is UTextBoxPopup) && !(sender is UComboBoxGrid) && !(sender is NumericUpDown))
			{
				if (e.KeyCode == Keys.Up)
				{
					base.Focus();
					t_btn_Previous_Click(null, null);
					(sender as Control).Focus();
				}
				else if (e.KeyCode == Keys.Down)
				{
					base.Focus();
					t_btn_Next_Click(null, null);
					(sender as Control).Focus();
				}
			}
			else if (e.Alt && e.KeyCode == Keys.Up)
			{
				base.Focus();
				t_btn_Previous_Click(null, null);
				(sender as Control).Focus();
			}
			else if (e.Alt && e.KeyCode == Keys.Down)
			{
				base.Focus();
				t_btn_Next_Click(null, null);
				(sender as Control).Focus();
			}
		}

		/// <summary>
		/// Recounts after the bound table is cleared, so the counter and buttons match the emptied
		/// table.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindTable_TableCleared(object sender, DataTableClearEventArgs e)
		{
			try
			{
				RefreshRecordNum();
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Writes on Leave rather than Validated, and saves the current Value even when it has not
		/// changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindNumeric_Leave(object sender, EventArgs e)
		{
			try
			{
				if (m_BindManager.Position >= 0)
				{
					UNumericUpDown uNumericUpDown = sender as UNumericUpDown;
					UNavigatorItem uNavigatorItem = m_MappingCollection[uNumericUpDown.Name];
					string fieldName = uNavigatorItem.FieldName;
					ManualSetValue(fieldName, uNumericUpDown.Value);
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		/// <summary>
		/// Returns false when no field is required. Otherwise it scans every record from the first
		/// and returns true at the first record with an empty required field, after moving to that
		/// record and asking the control to show its own empty state. includeHide also counts
		/// required controls that are hidden.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsEmptyValue(bool includeHide = false)
		{
			bool result = false;
			List<UNavigatorItem> mustInputItem = GetMustInputItem(includeHide);
			if (mustInputItem.Count == 0)
			{
				return false;
			}
			if (DataType == BindDataTypes.DataTable)
			{
				result = IsEmptyOfDataTable(mustInputItem, includeHide);
			}
			else
			{
				result = IsEmptyOfBindingListT(mustInputItem, includeHide);
			}
			return result;
		}

		/// <summary>
		/// Checks rows in DefaultView order. A value counts as empty when it is null or blank after
		/// ToString; DBNull.Value turns into an empty string, so it counts too. An ignored empty
		/// item does not end the row, so a later item in the same row can still match.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsEmptyOfDataTable(List<UNavigatorItem> myCollection, bool includeHide = false)
		{
			DataTable dataTable = m_NavigatorSource.BindSource as DataTable;
			bool hasEmpty = false;
			UNavigatorItem emptyItem = null;
			List<Control> ignoredControls = new List<Control>();
			for (int i = 0; i < dataTable.DefaultView.Count; i++)
			{
				// The ignore list is replaced for each row; without a callback it stays empty.
				if (IgnoreValidate != null)
				{
					ignoredControls = IgnoreValidate(i);
				}
				foreach (UNavigatorItem item in myCollection)
				{
					object fieldValue = dataTable.DefaultView[i][item.FieldName];
					if (fieldValue == null || string.IsNullOrEmpty(fieldValue.ToString().Trim()))
					{
						if (ignoredControls.Count != 0 && ignoredControls.Contains(item.BindControl))
						{
							continue;
						}
						hasEmpty = true;
						emptyItem = item;
						break;
					}
				}
				if (hasEmpty)
				{
					// Moving Position runs the normal refresh, so the controls show this row
					// before the control flags itself. The cast yields a value, because
					// GetMustInputItem keeps only controls that implement IUStyleEntering.
					m_BindManager.Position = i;
					(emptyItem.BindControl as IUStyleEntering).IsEmptyValue(includeHide);
					break;
				}
			}
			return hasEmpty;
		}

		/// <summary>
		/// Same scan as the table version, run over the list items and using IsControlEmptyValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsEmptyOfBindingListT(List<UNavigatorItem> myCollection, bool includeHide = false)
		{
			bool result = false;
			UNavigatorItem emptyItem = null;
			List<Control> ignoredControls = new List<Control>();
			for (int i = 0; i < m_BindManager.List.Count; i++)
			{
				if (IgnoreValidate != null)
				{
					ignoredControls = IgnoreValidate(i);
				}
				foreach (UNavigatorItem item in myCollection)
				{
					if (IsControlEmptyValue(item, i))
					{
						if (ignoredControls.Count != 0 && ignoredControls.Contains(item.BindControl))
						{
							continue;
						}
						result = true;
						emptyItem = item;
						break;
					}
				}
				if (result)
				{
					m_BindManager.Position = i;
					(emptyItem.BindControl as IUStyleEntering).IsEmptyValue(includeHide);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the property by name through FormatText. For date controls, a value also counts as
		/// empty when it does not parse, equals DateTime.MinValue, or falls on the fixed day
		/// checked below, so an unset DateTime property is reported as missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsControlEmptyValue(UNavigatorItem myItem, int myIndex)
		{
			object attributeValue = FormatText.Instance.GetAttributeValue<object>(m_BindManager.List[myIndex], myItem.FieldName);
			if (attributeValue == null || string.IsNullOrEmpty(attributeValue.ToString().Trim()))
			{
				return true;
			}
			bool result = false;
			ControlTypes bindControlType = myItem.BindControlType;
			if (bindControlType == ControlTypes.UDateTimePicker || bindControlType == ControlTypes.UDateTimeText)
			{
				bool parsed = DateTime.TryParse(attributeValue.ToString(), out DateTime date);
				result = ((!parsed || !(date != DateTime.MinValue) || (date.Year == 1900 && date.Month == 1 && date.Day == 1)) ? true : false);
			}
			return result;
		}

		/// <summary>
		/// Skips items whose control is not IUStyleEntering. A ManualValidate item is always kept;
		/// any other item needs an enabled, editable control marked MustInput that is visible,
		/// unless includeHide is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<UNavigatorItem> GetMustInputItem(bool includeHide = false)
		{
			List<UNavigatorItem> list = new List<UNavigatorItem>();
			foreach (UNavigatorItem item in m_NavigatorSource.MappingCollection)
			{
				IUStyleEntering uStyleEntering = item.BindControl as IUStyleEntering;
				if (uStyleEntering == null)
				{
					continue;
				}
				if (!item.ManualValidate)
				{
					if (uStyleEntering.Enabled && !uStyleEntering.ReadOnly && uStyleEntering.MustInput && (uStyleEntering.Visible || includeHide))
					{
						list.Add(item);
					}
				}
				else
				{
					list.Add(item);
				}
			}
			return list;
		}

		/// <summary>
		/// Forces a height of 22 on every resize, from the designer or from code, to match the
		/// 22-pixel buttons and the layout in SizeChanged; the width and location pass through.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			height = 22;
			base.SetBoundsCore(x, y, width, height, specified);
		}

		/// <summary>
		/// Accepts only a DataTable source and throws UStyleException otherwise. The shortcut hook
		/// needs FindForm or OwnerForm to return a form at this moment, so call it after the
		/// navigator is placed, or set OwnerForm first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BindNavigator(UNavigatorSource mySource)
		{
			if (mySource.BindSource is DataTable)
			{
				m_NavigatorSource = mySource;
				m_DataType = BindDataTypes.DataTable;
				InitShortcutKeyMapped();
				InitNavigatorByDataTable(mySource);
				return;
			}
			throw new UStyleException(ExceptionType.ParamException, "参数类型无效！");
		}

		/// <summary>
		/// Generic overload for BindingList&lt;T&gt;; T must match the list's element type exactly,
		/// or the type test fails and it throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BindNavigator<T>(UNavigatorSource mySource) where T : class
		{
			if (mySource.BindSource is BindingList<T>)
			{
				m_NavigatorSource = mySource;
				m_DataType = BindDataTypes.BindingListT;
				InitShortcutKeyMapped();
				InitNavigatorByList<T>(mySource);
				return;
			}
			throw new UStyleException(ExceptionType.ParamException, "参数类型无效！");
		}

		/// <summary>
		/// Appends a new record and makes it current. The counter is raised first, and the final
		/// position handler call recounts from Count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddNewRecord()
		{
			if (m_BindManager != null)
			{
				BeforeMoveRecordEvent();
				if (BeforeAddRecord != null)
				{
					if (!BeforeAddRecord())
					{
						return;
					}
				}
				// AddNew followed by EndCurrentEdit commits the new row at once. The flag hides
				// the position changes these calls raise, and the finally clears it even if AddNew
				// throws.
				m_IsNoScroll = true;
				try
				{
					TotalRecord++;
					m_BindManager.AddNew();
					m_BindManager.EndCurrentEdit();
				}
				finally
				{
					m_IsNoScroll = false;
				}
				if (AfterAddRecord != null)
				{
					AfterAddRecord(m_BindManager.Current, m_BindManager.Position);
				}
				m_BindManager_PositionChanged(null, null);
			}
		}

		/// <summary>
		/// An empty source has Position -1, giving CurrRecord 0. The total is written second, so in
		/// Simplify style the label ends with both new numbers: Position 4 of 10 shows "5/10".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshRecordNum()
		{
			if (m_BindManager != null)
			{
				CurrRecord = m_BindManager.Position + 1;
				TotalRecord = m_BindManager.Count;
			}
		}

		/// <summary>
		/// Registration is delegated to m_UIManage; InitCustomButton builds the buttons once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddCustomButton(UCustomButton myButton)
		{
			m_UIManage.AddCustomButton(myButton);
		}

		/// <summary>
		/// Common write path for the control handlers and for callers; does nothing without a
		/// current row. A table value is written through DefaultView at Position and committed; a
		/// list value is converted to the property type and the manager is refreshed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ManualSetValue(string fieldName, object myValue)
		{
			if (m_BindManager != null && m_BindManager.Position >= 0)
			{
				if (m_DataType == BindDataTypes.DataTable)
				{
					DataTable dataTable = m_NavigatorSource.BindSource as DataTable;
					dataTable.DefaultView[m_BindManager.Position][fieldName] = myValue;
					m_BindManager.EndCurrentEdit();
				}
				else
				{
					FormatText.Instance.SetAttributeValueWithConvert<object>(m_BindManager.Current, fieldName, myValue);
					m_BindManager.Refresh();
				}
			}
		}

		/// <summary>
		/// Keeps the index within 0..Count-1: with 4 records, -3 becomes 0 and 9 becomes 3.
		/// CurrRecord is also set here, so the counter updates even when the position does not
		/// change and no PositionChanged is raised.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LocateRecord(int myIndex)
		{
			if (m_BindManager != null)
			{
				if (myIndex < 0)
				{
					myIndex = 0;
				}
				else if (myIndex > m_BindManager.Count - 1)
				{
					myIndex = m_BindManager.Count - 1;
				}
				m_BindManager.Position = myIndex;
				CurrRecord = m_BindManager.Position + 1;
			}
		}

		/// <summary>
		/// Idempotent: m_UIManage builds the custom buttons only on the first call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitCustomButton()
		{
			if (!m_IsInitCustomButton)
			{
				m_UIManage.InitCustomButtons();
				m_IsInitCustomButton = true;
			}
		}

		/// <summary>
		/// Column defaults are applied before the manager is taken, so rows added later receive
		/// them. Controls are mapped before the manual handler call, which then fills them from the
		/// current row.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitNavigatorByDataTable(UNavigatorSource mySource)
		{
			DataTable dataTable = mySource.BindSource as DataTable;
			// Each -= before its += keeps a repeated bind from subscribing the same handler twice.
			dataTable.TableCleared -= BindTable_TableCleared;
			dataTable.TableCleared += BindTable_TableCleared;
			InitBindSourceDefault(mySource, dataTable);
			m_BindManager = (CurrencyManager)base.BindingContext[dataTable];
			m_BindManager.PositionChanged -= m_BindManager_PositionChanged;
			m_BindManager.PositionChanged += m_BindManager_PositionChanged;
			InitControlMapped(mySource);
			if (m_BindManager.List != null)
			{
				m_BindManager_PositionChanged(null, null);
			}
		}

		/// <summary>
		/// List version of the table setup, without column defaults or the TableCleared hook.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitNavigatorByList<T>(UNavigatorSource mySource) where T : class
		{
			BindingList<T> bindingList = mySource.BindSource as BindingList<T>;
			m_BindManager = (CurrencyManager)base.BindingContext[bindingList];
			m_BindManager.PositionChanged -= m_BindManager_PositionChanged;
			m_BindManager.PositionChanged += m_BindManager_PositionChanged;
			InitControlMapped(mySource);
			if (m_BindManager.List != null)
			{
				m_BindManager_PositionChanged(null, null);
			}
		}

		/// <summary>
		/// Rebuilds the name map and event wiring for every mapped item, in ascending TabIndex
		/// order, so auto-scroll registration follows tab order. Existing DataBindings are cleared;
		/// editable controls are kept in step by hand through the handlers above and
		/// BindControlValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitControlMapped(UNavigatorSource mySource)
		{
			m_MappingCollection.Clear();
			m_AutoScrollManage.InitCurrencyManager(m_BindManager);
			ObjectComparer<UNavigatorItem> objectComparer = new ObjectComparer<UNavigatorItem>(typeof(UNavigatorItem), "TabIndex", Direction.ASC);
			mySource.MappingCollection.Sort(objectComparer);
			foreach (UNavigatorItem item in mySource.MappingCollection)
			{
				m_MappingCollection.Add(item.BindControl.Name, item);
				item.BindControl.DataBindings.Clear();
				switch (item.BindControlType)
				{
				case ControlTypes.UTextBox:
				case ControlTypes.UMultiEditorBox:
				case ControlTypes.UTextBoxPopup:
					item.BindControl.Validated -= BindTextBox_Validated;
					item.BindControl.Validated += BindTextBox_Validated;
					break;
				case ControlTypes.UCheckBox:
				{
					CheckBox checkBox = item.BindControl as CheckBox;
					checkBox.CheckedChanged -= BindCheckBox_CheckedChanged;
					checkBox.CheckedChanged += BindCheckBox_CheckedChanged;
					break;
				}
				case ControlTypes.UNumericUpDown:
					item.BindControl.Leave -= BindNumeric_Leave;
					item.BindControl.Leave += BindNumeric_Leave;
					break;
				case ControlTypes.UDateTimePicker:
				{
					UDateTimePicker uDateTimePicker = item.BindControl as UDateTimePicker;
					uDateTimePicker.AfterDateTimeSelect -= BindDateTime_AfterDateTimeSelect;
					uDateTimePicker.AfterDateTimeSelect += BindDateTime_AfterDateTimeSelect;
					uDateTimePicker.Validated -= BindDateTime_Validated;
					uDateTimePicker.Validated += BindDateTime_Validated;
					break;
				}
				case ControlTypes.UComboBoxGrid:
				{
					UComboBoxGrid uComboBoxGrid = item.BindControl as UComboBoxGrid;
					uComboBoxGrid.Validated -= BindGrid_Validated;
					uComboBoxGrid.Validated += BindGrid_Validated;
					uComboBoxGrid.AfterSelectedRecord -= BindGrid_Validated;
					uComboBoxGrid.AfterSelectedRecord += BindGrid_Validated;
					break;
				}
				case ControlTypes.ULabel:
					// ULabel is the only control given a real data binding; formattingEnabled lets
					// non-string values be formatted for display.
					item.BindControl.DataBindings.Add("Text", mySource.BindSource, item.FieldName, true);
					break;
				}
				// Each control also gets the Up/Down record-scroll handler when key scrolling is
				// on.
				if (AllowKeyScroll)
				{
					item.BindControl.KeyDown -= BindControl_KeyDown;
					item.BindControl.KeyDown += BindControl_KeyDown;
				}
				if (AutoRecordScroll)
				{
					m_AutoScrollManage.RegisterControl(item);
				}
			}
			// InitLastControl runs only after every control has been registered.
			if (AutoRecordScroll)
			{
				m_AutoScrollManage.InitLastControl();
			}
		}

		/// <summary>
		/// Copies each non-null item default onto its DataTable column, so NewRow and AddNew fill
		/// it in. A FieldName with no matching column makes the column lookup return null and the
		/// assignment throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitBindSourceDefault(UNavigatorSource mySource, DataTable bindTable)
		{
			foreach (UNavigatorItem item in mySource.MappingCollection)
			{
				if (item.DefaultValue == null)
				{
					continue;
				}
				bindTable.Columns[item.FieldName].DefaultValue = item.DefaultValue;
			}
		}

		/// <summary>
		/// Prefers the form that contains the navigator and falls back to OwnerForm; with neither,
		/// shortcut keys stay unhooked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitShortcutKeyMapped()
		{
			Form form = base.FindForm();
			if (form == null)
			{
				form = OwnerForm;
			}
			if (form != null)
			{
				form.KeyDown -= myForm_KeyDown;
				form.KeyDown += myForm_KeyDown;
			}
		}

		/// <summary>
		/// With no current row, every mapped control is cleared. Otherwise each field is read, from
		/// the table through DefaultView at Position or from Current by reflection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshBindInfo()
		{
			if (m_BindManager.Position < 0)
			{
				CleanBindControl();
				return;
			}
			DataTable dataTable = null;
			if (DataType == BindDataTypes.DataTable)
			{
				dataTable = (m_NavigatorSource.BindSource as DataTable);
			}
			foreach (UNavigatorItem item in m_NavigatorSource.MappingCollection)
			{
				object fieldValue = (DataType != BindDataTypes.DataTable) ? FormatText.Instance.GetAttributeValue<object>(m_BindManager.Current, item.FieldName) : dataTable.DefaultView[m_BindManager.Position][item.FieldName];
				// A null or DBNull field shows the item's DefaultValue when one is set; the
				// default is only displayed and never written back to the record.
				if (fieldValue == null || fieldValue == DBNull.Value)
				{
					if (item.DefaultValue != null)
					{
						fieldValue = item.DefaultValue;
					}
				}
				BindControlValue(item, fieldValue);
			}
		}

		/// <summary>
		/// Pushes one value into its control according to the control type. Text-like controls show
		/// empty text for null or DBNull; numeric controls show 0 for DBNull; a null or unparseable
		/// date empties the picker. ULabel is skipped because its data binding updates it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindControlValue(UNavigatorItem myModel, object myValue)
		{
			ControlTypes bindControlType = myModel.BindControlType;
			if (bindControlType != ControlTypes.UTextBox && bindControlType != ControlTypes.UMultiEditorBox && bindControlType != ControlTypes.UTextBoxPopup)
			{
				switch (bindControlType)
				{
				case ControlTypes.UCheckBox:
				{
					CheckBox checkBox = myModel.BindControl as CheckBox;
					// Object.Equals checks the type as well, so the stored value must have
					// TrueValue's type: a boxed int 1 does not equal a boxed long 1, and the box
					// stays unchecked.
					checkBox.Checked = ((myModel.TrueValue.Equals(myValue)) ? true : false);
					break;
				}
				case ControlTypes.UNumericUpDown:
				{
					NumericUpDown numericUpDown = myModel.BindControl as NumericUpDown;
					if (myValue == DBNull.Value)
					{
						numericUpDown.Value = decimal.Zero;
					}
					else
					{
						numericUpDown.Value = Convert.ToDecimal(myValue);
					}
					break;
				}
				case ControlTypes.UDateTimePicker:
				{
					UDateTimePicker uDateTimePicker = myModel.BindControl as UDateTimePicker;
					if (myValue != null)
					{
						if (DateTime.TryParse(myValue.ToString(), out DateTime result))
						{
							uDateTimePicker.Value = result;
							break;
						}
					}
					uDateTimePicker.SetEmptyValue();
					break;
				}
				case ControlTypes.UComboBoxGrid:
				{
					UComboBoxGrid uComboBoxGrid = myModel.BindControl as UComboBoxGrid;
					// The grid's IgnoreSelectChange flag is held true only while the selection is
					// set from the record. An empty value clears the selection; otherwise the
					// value goes to SelectedText or SelectedValue, depending on DataMember.
					uComboBoxGrid.IgnoreSelectChange = true;
					if (myValue == DBNull.Value || myValue == null || string.IsNullOrEmpty(myValue.ToString()))
					{
						uComboBoxGrid.SelectedIndex = -1;
					}
					else if (myModel.DataMember == DataMembers.SelectedText)
					{
						uComboBoxGrid.SelectedText = myValue.ToString();
					}
					else
					{
						uComboBoxGrid.SelectedValue = myValue;
					}
					uComboBoxGrid.IgnoreSelectChange = false;
					break;
				}
				}
			}
			else if (myValue == null || myValue == DBNull.Value)
			{
				myModel.BindControl.Text = string.Empty;
			}
			else
			{
				myModel.BindControl.Text = myValue.ToString();
			}
		}

		/// <summary>
		/// Resets each mapped control to an empty state when there is no current row; the records
		/// themselves are not touched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CleanBindControl()
		{
			foreach (UNavigatorItem item in m_NavigatorSource.MappingCollection)
			{
				switch (item.BindControlType)
				{
				case ControlTypes.UTextBox:
				case ControlTypes.UMultiEditorBox:
					item.BindControl.Text = string.Empty;
					break;
				case ControlTypes.UCheckBox:
					(item.BindControl as CheckBox).Checked = false;
					break;
				case ControlTypes.UNumericUpDown:
					(item.BindControl as NumericUpDown).Value = decimal.Zero;
					break;
				case ControlTypes.UDateTimePicker:
					(item.BindControl as UDateTimePicker).SetEmptyValue();
					break;
				case ControlTypes.UComboBoxGrid:
					(item.BindControl as UComboBoxGrid).SelectedIndex = -1;
					break;
				case ControlTypes.ULabel:
					item.BindControl.Text = string.Empty;
					break;
				}
			}
		}

		/// <summary>
		/// Formats resource H_020 with the button's Tag and the key text from m_UIManage. The Tag
		/// must be set, as it is for the four action buttons in InitializeComponent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetKeyCodeToToolTip(Control control, Keys myKey)
		{
			string text = m_UIManage.CalculateKeyCode(myKey);
			text = string.Format(ResourcesEx.H_020, control.Tag.ToString(), text);
			t_toolTip.SetToolTip(control, text);
		}

		/// <summary>
		/// Enables all four buttons, then disables by position: CurrRecord &lt;= 1 disables first
		/// and previous, CurrRecord == TotalRecord disables next and last. 1 of 1 and 0 of 0
		/// disable all four; 3 of 7 leaves all four enabled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReSetRecordButton()
		{
			t_btn_First.Enabled = true;
			t_btn_Previous.Enabled = true;
			t_btn_Next.Enabled = true;
			t_btn_Last.Enabled = true;
			if (CurrRecord <= 1)
			{
				t_btn_First.Enabled = false;
				t_btn_Previous.Enabled = false;
			}
			if (CurrRecord == TotalRecord)
			{
				t_btn_Next.Enabled = false;
				t_btn_Last.Enabled = false;
			}
		}

		/// <summary>
		/// Skipped while ReadOnly, so the disabled state holds. Add and insert stay usable on an
		/// empty source; copy and delete need at least one record.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReSetProcessButton()
		{
			if (!ReadOnly)
			{
				t_btn_Add.Enabled = true;
				t_btn_Insert.Enabled = true;
				if (TotalRecord == 0)
				{
					t_btn_Copy.Enabled = false;
					t_btn_Delete.Enabled = false;
				}
				else
				{
					t_btn_Copy.Enabled = true;
					t_btn_Delete.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Captures the "before" pair for BeforeRefreshBindInfo and raises BeforeMoveRecord; with
		/// no current row it does nothing, and the previous capture is kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BeforeMoveRecordEvent()
		{
			if (m_BindManager.Position >= 0)
			{
				m_BeforeCurrent = m_BindManager.Current;
				m_BeforePosition = m_BindManager.Position;
				if (BeforeMoveRecord != null)
				{
					BeforeMoveRecord(m_BindManager.Current, m_BindManager.Position);
				}
			}
		}

		/// <summary>
		/// Disposes the component container that every child control was created with in
		/// InitializeComponent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout in a 401x22 control: counter caption, text box and total label on the
		/// left; four 21-pixel navigation buttons and four 38-pixel action buttons anchored right.
		/// Navigation, copy and delete start disabled until the first refresh, no button takes a
		/// tab stop, and the counter box accepts at most 5 characters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new Container();
			t_btn_Delete = new UButton(components);
			t_btn_Copy = new UButton(components);
			t_btn_Insert = new UButton(components);
			t_btn_Add = new UButton(components);
			t_btn_Last = new UButton(components);
			t_btn_Next = new UButton(components);
			t_btn_Previous = new UButton(components);
			t_btn_First = new UButton(components);
			t_lb_RecordText = new ULabel(components);
			t_txt_CurRecord = new UTextBox(components);
			t_lb_TotalRecord = new ULabel(components);
			t_toolTip = new ToolTip(components);
			base.SuspendLayout();
			t_btn_Delete.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			t_btn_Delete.BackColor = Color.Transparent;
			t_btn_Delete.Enabled = false;
			t_btn_Delete.Location = new Point(358, 0);
			t_btn_Delete.Name = "t_btn_Delete";
			t_btn_Delete.Size = new Size(38, 22);
			t_btn_Delete.TabIndex = 8;
			t_btn_Delete.TabStop = false;
			t_btn_Delete.Tag = "删除";
			t_btn_Delete.Text = "删除";
			t_toolTip.SetToolTip(t_btn_Delete, "删除");
			t_btn_Delete.UseVisualStyleBackColor = false;
			t_btn_Delete.Click += t_btn_Delete_Click;
			t_btn_Copy.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			t_btn_Copy.BackColor = Color.Transparent;
			t_btn_Copy.Enabled = false;
			t_btn_Copy.Location = new Point(318, 0);
			t_btn_Copy.Name = "t_btn_Copy";
			t_btn_Copy.Size = new Size(38, 22);
			t_btn_Copy.TabIndex = 7;
			t_btn_Copy.TabStop = false;
			t_btn_Copy.Tag = "复制";
			t_btn_Copy.Text = "复制";
			t_toolTip.SetToolTip(t_btn_Copy, "复制");
			t_btn_Copy.UseVisualStyleBackColor = false;
			t_btn_Copy.Click += t_btn_Copy_Click;
			t_btn_Insert.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			t_btn_Insert.BackColor = Color.Transparent;
			t_btn_Insert.Location = new Point(278, 0);
			t_btn_Insert.Name = "t_btn_Insert";
			t_btn_Insert.Size = new Size(38, 22);
			t_btn_Insert.TabIndex = 6;
			t_btn_Insert.TabStop = false;
			t_btn_Insert.Tag = "插入";
			t_btn_Insert.Text = "插入";
			t_toolTip.SetToolTip(t_btn_Insert, "插入");
			t_btn_Insert.UseVisualStyleBackColor = false;
			t_btn_Insert.Click += t_btn_Insert_Click;
			t_btn_Add.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			t_btn_Add.BackColor = Color.Transparent;
			t_btn_Add.Location = new Point(238, 0);
			t_btn_Add.Name = "t_btn_Add";
			t_btn_Add.Size = new Size(38, 22);
			t_btn_Add.TabIndex = 5;
			t_btn_Add.TabStop = false;
			t_btn_Add.Tag = "添加";
			t_btn_Add.Text = "添加";
			t_toolTip.SetToolTip(t_btn_Add, "添加");
			t_btn_Add.UseVisualStyleBackColor = false;
			t_btn_Add.Click += t_btn_Add_Click;
			t_btn_Last.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			t_btn_Last.BackColor = Color.Transparent;
			t_btn_Last.Enabled = false;
			t_btn_Last.Location = new Point(215, 0);
			t_btn_Last.Name = "t_btn_Last";
			t_btn_Last.Size = new Size(21, 22);
			t_btn_Last.TabIndex = 4;
			t_btn_Last.TabStop = false;
			t_toolTip.SetToolTip(t_btn_Last, "末条");
			t_btn_Last.UseVisualStyleBackColor = false;
			t_btn_Last.Click += t_btn_Last_Click;
			t_btn_Next.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			t_btn_Next.BackColor = Color.Transparent;
			t_btn_Next.Enabled = false;
			t_btn_Next.Location = new Point(192, 0);
			t_btn_Next.Name = "t_btn_Next";
			t_btn_Next.Size = new Size(21, 22);
			t_btn_Next.TabIndex = 3;
			t_btn_Next.TabStop = false;
			t_toolTip.SetToolTip(t_btn_Next, "下条");
			t_btn_Next.UseVisualStyleBackColor = false;
			t_btn_Next.Click += t_btn_Next_Click;
			t_btn_Previous.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			t_btn_Previous.BackColor = Color.Transparent;
			t_btn_Previous.Enabled = false;
			t_btn_Previous.Location = new Point(169, 0);
			t_btn_Previous.Name = "t_btn_Previous";
			t_btn_Previous.Size = new Size(21, 22);
			t_btn_Previous.TabIndex = 2;
			t_btn_Previous.TabStop = false;
			t_toolTip.SetToolTip(t_btn_Previous, "上条");
			t_btn_Previous.UseVisualStyleBackColor = false;
			t_btn_Previous.Click += t_btn_Previous_Click;
			t_btn_First.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			t_btn_First.BackColor = Color.Transparent;
			t_btn_First.Enabled = false;
			t_btn_First.Location = new Point(146, 0);
			t_btn_First.Name = "t_btn_First";
			t_btn_First.Size = new Size(21, 22);
			t_btn_First.TabIndex = 1;
			t_btn_First.TabStop = false;
			t_toolTip.SetToolTip(t_btn_First, "首条");
			t_btn_First.UseVisualStyleBackColor = false;
			t_btn_First.Click += t_btn_First_Click;
			t_lb_RecordText.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			t_lb_RecordText.AutoSize = true;
			t_lb_RecordText.BackColor = Color.Transparent;
			t_lb_RecordText.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			t_lb_RecordText.Location = new Point(1, -1);
			t_lb_RecordText.Name = "t_lb_RecordText";
			t_lb_RecordText.Padding = new Padding(4, 3, 0, 0);
			t_lb_RecordText.Size = new Size(51, 20);
			t_lb_RecordText.TabIndex = 0;
			t_lb_RecordText.Text = "记录数：";
			t_txt_CurRecord.BackColor = Color.White;
			t_txt_CurRecord.BorderStyle = BorderStyle.FixedSingle;
			t_txt_CurRecord.DoubleByteControlMode = DoubleByteControlModes.None;
			t_txt_CurRecord.InputValueType = InputValueTypes.Int;
			t_txt_CurRecord.Location = new Point(53, 2);
			t_txt_CurRecord.MaxLength = 5;
			t_txt_CurRecord.Multiline = true;
			t_txt_CurRecord.Name = "t_txt_CurRecord";
			t_txt_CurRecord.RightToLeft = RightToLeft.No;
			t_txt_CurRecord.Size = new Size(45, 18);
			t_txt_CurRecord.TabIndex = 9;
			t_txt_CurRecord.TabStop = false;
			t_txt_CurRecord.Text = "0";
			t_txt_CurRecord.TextAlign = HorizontalAlignment.Center;
			t_txt_CurRecord.KeyDown += t_txt_CurRecord_KeyDown;
			t_lb_TotalRecord.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			t_lb_TotalRecord.AutoSize = true;
			t_lb_TotalRecord.BackColor = Color.Transparent;
			t_lb_TotalRecord.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			t_lb_TotalRecord.Location = new Point(98, -1);
			t_lb_TotalRecord.Name = "t_lb_TotalRecord";
			t_lb_TotalRecord.Padding = new Padding(0, 3, 0, 0);
			t_lb_TotalRecord.Size = new Size(20, 20);
			t_lb_TotalRecord.TabIndex = 10;
			t_lb_TotalRecord.Text = "/0";
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(t_lb_TotalRecord);
			base.Controls.Add(t_txt_CurRecord);
			base.Controls.Add(t_lb_RecordText);
			base.Controls.Add(t_btn_First);
			base.Controls.Add(t_btn_Previous);
			base.Controls.Add(t_btn_Next);
			base.Controls.Add(t_btn_Last);
			base.Controls.Add(t_btn_Add);
			base.Controls.Add(t_btn_Insert);
			base.Controls.Add(t_btn_Copy);
			base.Controls.Add(t_btn_Delete);
			base.Name = "UNavigator";
			base.Size = new Size(401, 22);
			base.Load += UNavigator_Load;
			base.SizeChanged += UNavigator_SizeChanged;
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Explicit IUStyle member that returns the result of Control.Focus for this navigator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		bool IUStyle.Focus()
		{
			return base.Focus();
		}
	}
}
