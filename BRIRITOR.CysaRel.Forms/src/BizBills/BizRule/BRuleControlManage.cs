/*
 * Finds an input control on a form from a comma-separated keyword, brings the tab page that holds
 * it to the front and gives it focus. Depending on the keyword, it can also move a navigator to a
 * record or open a drop-down panel to reach an item inside it. SearchControlByKeyWord picks the
 * mode from the keyword's first part, and every mode searches BindControls through
 * SubSearchControl and calls FocusSelectedTab before focusing. Three dictionaries cache
 * name-to-control, control-to-tab-page and name-to-navigator lookups for the object's lifetime, so
 * repeated searches skip the tree walks. The searches iterate BindControls, so it has to be set
 * first.
 */
namespace BRIRITOR.CysaRel.Forms.BizBills.BizRule
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using BRIRITOR.UStyle;
	using BRIRITOR.UStyle.Model;

	/// <summary>
	/// 控件控制管理类
	/// </summary>
	internal class BRuleControlManage
	{
		/// <summary>
		/// 控件映射容器
		/// </summary>
		private Dictionary<string, MControlMapped> m_ControlMapping;
		/// <summary>
		/// 切换Tabpage容器
		/// </summary>
		private Dictionary<Control, TabPage> m_TabPageMapping;
		/// <summary>
		/// 导航映射容器
		/// </summary>
		private Dictionary<string, UNavigator> m_NavigatorMapping;
		/// <summary>
		/// 绑定的控件集合
		/// </summary>
		private List<Control> m_BindControls;

		/// <summary>
		/// 构造函数
		/// </summary>
		public BRuleControlManage()
		{
			//初始化容器
			m_ControlMapping = new Dictionary<string, MControlMapped>();
			// m_BindControls is not created here; it is filled only through the BindControls
			// setter.
			m_TabPageMapping = new Dictionary<Control, TabPage>();
			m_NavigatorMapping = new Dictionary<string, UNavigator>();
		}

		/// <summary>
		/// 绑定的控件集合
		/// </summary>
		public List<Control> BindControls
		{
			get { return m_BindControls; }
			internal set { m_BindControls = value; }
		}

		/// <summary>
		/// 查找控件
		/// </summary>
		public void SearchControlByKeyWord(string myKeyWord, int myIndex = -1)
		{
			// Keyword form is type,id,name: with myIndex 3, "u,nav1,txtQty" focuses txtQty and
			// calls LocateRecord(3) on navigator nav1, and "b,btnMore,txtNote" opens btnMore's
			// drop menu and focuses item txtNote. Any keyword whose first part is neither "u" nor
			// "b", such as "txtQty", is used whole as the control name.
			var splits = myKeyWord.Split(',');
			var ctype = splits[0];
			switch (ctype)
			{
				case "u":
					this.SearchControlOfNavigator(splits, myIndex);
					break;
				case "b":
					this.SearchControlOfButtonEdit(splits);
					break;
				default:
					this.SearchControlOfStandard(myKeyWord);
					break;
			}
		}

		/// <summary>
		/// 查找控件
		/// </summary>
		private void SearchControlOfStandard(string myControlName)
		{
			Control tControl = null;
			// Containers are tried in list order and the first one that yields the control wins; a
			// cached name is returned on the very first container tried.
			foreach (Control tContainer in BindControls)
			{
				tControl = SubSearchControl(tContainer, myControlName);
				if (tControl != null)
				{
					break;
				}
			}
			if (tControl != null)
			{
				//设置选择的TabPage
				FocusSelectedTab(tControl);
				//设置光标定位
				tControl.Focus();
			}
		}

		/// <summary>
		/// 查找控件-导航管理模式
		/// </summary>
		private void SearchControlOfNavigator(string[] myKeyWords, int myIndex)
		{
			var navigatorId = myKeyWords[1];
			var controlName = myKeyWords[2];
			Control tControl = null;
			foreach (Control tContainer in BindControls)
			{
				tControl = SubSearchControl(tContainer, controlName);
				if (tControl != null)
				{
					break;
				}
			}
			// The tab is selected before the record is located, and LocateNavigatorRecord reads
			// the m_ControlMapping entry that SubSearchControl added for controlName.
			if (tControl != null)
			{
				//设置选择的TabPage
				FocusSelectedTab(tControl);
				//定位导航记录
				LocateNavigatorRecord(tControl, navigatorId, myIndex);
				//设置光标定位
				tControl.Focus();
			}
		}

		/// <summary>
		/// 查找控件-下拉选择菜单
		/// </summary>
		private void SearchControlOfButtonEdit(string[] myKeyWords)
		{
			var parentControlName = myKeyWords[1];
			var controlName = myKeyWords[2];
			Control tControl = null;
			foreach (Control tContainer in BindControls)
			{
				// The bound containers are searched for the parent button edit; the target is then
				// matched by name among its ExtendSource items.
				tControl = SubSearchControl(tContainer, parentControlName);
				if (tControl != null)
				{
					break;
				}
			}
			if (tControl != null)
			{
				//设置选择的TabPage
				FocusSelectedTab(tControl);
				var uButtonEdit = tControl as UButtonEdit;
				// Only a TableLayoutPanel button function whose ExtendSource holds the named item
				// opens the menu; otherwise the tab is selected but focus does not move.
				if (uButtonEdit.ButtonFunction == ButtonFunctions.TableLayoutPanel)
				{
					if (uButtonEdit.ExtendSource != null)
					{
						var item = uButtonEdit.ExtendSource.Items.Find((mySub) =>
						{
							return mySub.ItemControl.Name == controlName;
						});
						if (item != null)
						{
							// The drop menu is shown first so the item control is displayed when
							// it takes focus.
							uButtonEdit.ShowDropMenu();
							item.ItemControl.Focus();
						}
					}
				}
			}
		}

		/// <summary>
		/// 搜索子控件
		/// </summary>
		private Control SubSearchControl(Control myContainer, string myControlName)
		{
			Control result = null;
			//控件映射存在,直接获取
			if (m_ControlMapping.ContainsKey(myControlName))
			{
				result = m_ControlMapping[myControlName].Current;
			}
			else
			{              //控件映射不存在,调用查询函数
				result = SearchControlByName(myContainer, myControlName);
				if (result == null)
				{
					return null;
				}
				//建立控件映射
				MControlMapped tMapped = new MControlMapped();
				tMapped.Current = result;
				// Container records the top-level bound control the name was found under;
				// LocateNavigatorRecord later searches only that container for the navigator.
				tMapped.Container = myContainer;
				m_ControlMapping.Add(myControlName, tMapped);
			}
			return result;
		}

		/// <summary>
		/// 查找指定控件
		/// </summary>
		private Control SearchControlByName(Control myContainer, string myControlName)
		{
			Control mySearch = null;
			// Depth-first: only IUStyleContainer children are descended into and only
			// IUStyleEntering controls can match, so any other control and its children are
			// skipped.
			foreach (Control tCurrent in myContainer.Controls)
			{
				if (tCurrent is IUStyleContainer)
				{
					mySearch = SearchControlByName(tCurrent, myControlName);
					if (mySearch != null)
					{
						break;
					}
				}
				else if (tCurrent is IUStyleEntering)
				{
					if (tCurrent.Name != myControlName)
					{
						continue;
					}
					mySearch = tCurrent;
					break;
				}
			}
			return mySearch;
		}

		/// <summary>
		/// 查找指定导航器
		/// </summary>
		private UNavigator SearchNavigatorByName(Control myContainer, string myControlName)
		{
			UNavigator mySearch = null;
			foreach (Control tCurrent in myContainer.Controls)
			{
				// Same walk as SearchControlByName, but the match is a UNavigator with the given
				// name.
				if (tCurrent is IUStyleContainer)
				{
					mySearch = SearchNavigatorByName(tCurrent, myControlName);
					if (mySearch != null)
					{
						break;
					}
				}
				else if (tCurrent is UNavigator)
				{
					if (tCurrent.Name != myControlName)
					{
						continue;
					}
					mySearch = tCurrent as UNavigator;
					break;
				}
			}
			return mySearch;
		}

		/// <summary>
		/// 聚焦选中的输入框所在的分组
		/// </summary>
		private void FocusSelectedTab(Control myTarget)
		{
			TabPage tTabPage = null;

			// Results are cached per control, including null when no TabPage encloses it, so the
			// parent walk runs once per control.
			if (m_TabPageMapping.ContainsKey(myTarget))
			{//映射容器存在
				tTabPage = m_TabPageMapping[myTarget];
			}
			else
			{      //映射容器不存在，查询父级容器
				// Walks up to the nearest TabPage and stops at the Form; with nested tab controls
				// only the innermost page is selected.
				Control tCont = myTarget.Parent;
				while (true)
				{
					if (tCont is Form)
					{
						break;
					}
					else if (tCont is TabPage)
					{
						tTabPage = tCont as TabPage;
						m_TabPageMapping.Add(myTarget, tTabPage);
						break;
					}
					else
					{
						tCont = tCont.Parent;
					}
				}
				if (tTabPage == null)
				{
					m_TabPageMapping.Add(myTarget, null);
				}
			}

			//设置选择Tabpage
			if (tTabPage != null)
			{
				TabControl tTabControl = tTabPage.Parent as TabControl;
				tTabControl.SelectedTab = tTabPage;
			}
		}

		/// <summary>
		/// 定位导航管理的记录--只处理了聚焦一个的情况
		/// </summary>
		private void LocateNavigatorRecord(Control myTarget, string myNavigate, int myIndex)
		{
			// myIndex -1 is the default from SearchControlByKeyWord and means there is no record
			// to locate.
			if (string.IsNullOrEmpty(myNavigate) || myIndex == -1)
			{
				return;
			}

			UNavigator tNavigator = null;
			if (m_NavigatorMapping.ContainsKey(myNavigate))
			{
				//映射容器存在
				tNavigator = m_NavigatorMapping[myNavigate];
			}
			else
			{
				//映射容器不存在，查询当前容器
				Control tCont = m_ControlMapping[myTarget.Name].Container;
				tNavigator = this.SearchNavigatorByName(tCont, myNavigate);
				// A navigator that is not found is not cached, so the search repeats on the next
				// call.
				if (tNavigator == null)
				{
					return;
				}
				//添加映射信息
				m_NavigatorMapping.Add(myNavigate, tNavigator);
			}

			tNavigator.LocateRecord(myIndex);
		}
	}
}
