/*
 * Manages the data-entry controls of a form: it keeps a per-control configuration list, collects
 * the controls handed to it, and passes each newly added one to a BControlStatus instance, first
 * to wire events and then to apply its configuration. InitControlInfo has to run before
 * AddBindControl, which throws while no configuration is loaded. The same configuration list feeds
 * control setup, the hint bar text and the required-field names used when checking grid rows. The
 * lock flag and DataState are shared state: while the manager is locked, value changes do not mark
 * the data as modified, and newly added controls are made read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Forms.BizBills;
using System.ComponentModel;
using BRIRITOR.CysaRel.Forms.EnterControl;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms
{
    /// <summary>
    /// 进入管理
    /// </summary>
    public class BEnterManage
    {
        #region 缓存、构造

        private BControlStatus m_ControlManage; //控件管理
        /// <summary>
        /// 控件配置集合
        /// </summary>
        BindingList<MUserControlInfo> m_ControlConfigCollection;
        /// <summary>
        /// 必填字段集合
        /// </summary>
        List<string> m_NotNullFieldNames;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BEnterManage()
        {
            // Created here so SearchBindControls and the public AutoRemoveTextEmpty can rely on a
            // non-null list from the start.
            this.BindControls = new List<Control>();

            this.m_ControlManage = new BControlStatus();
            // The status helper calls back into this class, so hint text lookups and value-change
            // handling use this manager's configuration and state.
            this.m_ControlManage.SetHintBarInfo = this.SetHintBarValue;
            this.m_ControlManage.OnValueChanged = this.OnControlValueChanged;
        }

        #endregion

        #region 属性
        /// <summary>
        /// 是否已锁定
        /// </summary>
        public bool IsLock { get; private set; }

        /// <summary>
        /// 数据状态
        /// </summary>
        public DataStates DataState { get; set; }

        /// <summary>
        /// 绑定的控件
        /// </summary>
        public List<Control> BindControls { get; private set; }

        /// <summary>
        /// 提示栏
        /// </summary>
        public UNotePanel HintBar { get; set; }

        /// <summary>
        /// 必填项
        /// </summary>
        public List<string> NotNullFieldNames
        {
            get
            {
                // The list is built on first read and then reused, so it reflects the
                // configuration loaded at that moment; a later InitControlInfo call does not
                // rebuild it.
                if (m_NotNullFieldNames == null)
                {
                    m_NotNullFieldNames = this.GetNotNullFieldNames();
                }
                return m_NotNullFieldNames;
            }
        }
        /// <summary>
        /// 获取模块控件
        /// </summary>
        public MControlModule ControlInfo { get; private set; }
        #endregion
        #region 获取属性
        /// <summary>
        /// 获取必填的字段名
        /// </summary>
        /// <returns>必填的字段名</returns>
        private List<string> GetNotNullFieldNames()
        {
            // With no configuration loaded there are no required fields, and callers such as
            // JudgeGridEmptyRow get an empty list instead of null.
            if (this.m_ControlConfigCollection == null) return new List<string>();

            var tList = this.m_ControlConfigCollection.Where(myConfig => myConfig.IsMustInput);
            if (tList == null) { return new List<string>(); }

            List<string> tFieldNames = new List<string>();
            foreach (MUserControlInfo tItem in tList)
            {
                string tControlName = tItem.ControlName;
                // The field name is taken from the last underscore-separated part of the control
                // name: "txt_Name" gives "Name" and "a_b_Code" gives "Code". A name with no
                // underscore yields one part and is skipped.
                string[] tConl = tControlName.Split('_');
                if (tConl.Length > 1)
                {
                    string tName = tConl[tConl.Length - 1];
                    tFieldNames.Add(tName);
                }
            }
            return tFieldNames;
        }

        /// <summary>
        /// 获取所有的控件
        /// 解决普通Panel的嵌套问题
        /// </summary>
        /// <param name="mySourceList">原控件集合</param>
        /// <returns>获取之后的集合</returns>
        private List<Control> GetControlCollection(IList<Control> mySourceList)
        {
            if (mySourceList == null) { return new List<Control>(); }

            List<Control> tResult = new List<Control>();
            foreach (Control tItem in mySourceList)
            {
                // Only one level is flattened: the direct children of each tab page are taken, not
                // controls nested deeper inside them.
                if (tItem is TabControl)
                {
                    TabControl tTabControl = tItem as TabControl;
                    foreach (TabPage tTabPage in tTabControl.TabPages)
                    {
                        // Each page's children are appended in reverse of their collection order.
                        for (int i = tTabPage.Controls.Count - 1; i >= 0; i --)
                        {
                            tResult.Add(tTabPage.Controls[i]);
                        }
                    }
                }
                else if (tItem is UPanel)
                {
                    // A UPanel is expected to hold a SplitContainer as its first child; the
                    // children of Panel1 and then Panel2 are appended, each in reverse order.
                    SplitContainer tSplit = tItem.Controls[0] as SplitContainer;
                    for (int i = tSplit.Panel1.Controls.Count - 1; i >= 0; i --)
                    {
                        tResult.Add(tSplit.Panel1.Controls[i]);
                    }

                    for (int i = tSplit.Panel2.Controls.Count - 1; i >= 0; i --)
                    {
                        tResult.Add(tSplit.Panel2.Controls[i]);
                    }
                }
                else
                {
                    // Other controls are inserted at the front, so they end up in reverse input
                    // order ahead of the expanded ones. For input [A, Tab(x, y), B] the result is
                    // [B, A, y, x].
                    tResult.Insert(0, tItem);
                }
            }
            return tResult;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 为控件设置事件
        /// </summary>
        /// <param name="myCollection">控件集合</param>
        private void SetControlEvent(List<Control> myCollection)
        {
            for (int i = 0; i < myCollection.Count; i++)
            {
                Control tCurrControl = myCollection[i];
                if (tCurrControl == null) { continue; }
                // Runs only for controls that SearchBindControls reported as new, so a control
                // gets its events once even if it is passed in again.
                this.m_ControlManage.InitControlEvent(tCurrControl);
            }
        }

        /// <summary>
        /// 设置控件状态
        /// </summary>
        /// <param name="myCollection">控件集合</param>
        internal void SetControlStatus(List<Control> myCollection)
        {
            // Without a configuration there is nothing to apply, and the lock handling below is
            // skipped as well.
            if (this.m_ControlConfigCollection == null) return;
            for (int i = 0; i < myCollection.Count; i++)
            {
                Control tCurrControl = myCollection[i];
                if (tCurrControl == null) { continue; }
                this.m_ControlManage.SetControlInfo(tCurrControl, this.m_ControlConfigCollection);

            }
            // While the manager is locked, the new controls are made read-only as well.
            if (this.IsLock)
            {
                foreach (Control tItem in myCollection) this.m_ControlManage.SetControlReadOnly(tItem, true);
            }
        }

        /// <summary>
        /// 设置提示栏的值
        /// </summary>
        /// <param name="myControlName">控件名称</param>
        private void SetHintBarValue(string myControlName)
        {
            if (this.m_ControlConfigCollection == null || this.HintBar == null) return;
            // The lookup compares the control name exactly; when no entry matches, the hint bar is
            // cleared instead of keeping the previous control's hint.
            MUserControlInfo tModel = this.m_ControlConfigCollection.FirstOrDefault(myItem => myItem.ControlName == myControlName);
            if (tModel == null)
                HintBar.Text = string.Empty;
            else
                this.HintBar.Text = tModel.Hint;
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 如果数据状态是初始状态则更改为修改数据状态
        /// </summary>
        private void OnControlValueChanged()
        {
            // Edits made while locked leave DataState alone; when unlocked, only Normal turns into
            // Modify, and any other state is kept as it is.
            if (this.IsLock) return;
            if (this.DataState == DataStates.Normal) DataState = DataStates.Modify;
        }

        /// <summary>
        /// 自动为空白的文本框去除前后的空格
        /// </summary>
        /// <param name="myCollection">集合</param>
        private void AutoRemoveTextEmpty(Control.ControlCollection myCollection)
        {
            foreach (Control tControl in myCollection)
            {
                // Containers are only searched, not trimmed, so a control that is both a container
                // and an IUStyleText keeps its text unchanged.
                if (tControl is IUStyleContainer || tControl is TabPage || tControl is UserControl)
                {
                    AutoRemoveTextEmpty(tControl.Controls);
                    continue;
                }

                var tTextSource = tControl as IUStyleText;
                // Controls that are neither containers nor text sources are skipped without
                // looking at their children.
                if (tTextSource == null) continue;
                tTextSource.Text = tTextSource.Text.Trim();
            }
        }

        /// <summary>
        /// 查找绑定的控件
        /// </summary>
        /// <param name="myCollection">集合</param>
        /// <returns>返回查找到的新的集合</returns>
        private List<Control> SearchBindControls(IList<Control> myCollection)
        {
            var tParamCollection = GetControlCollection(myCollection);
            List<Control> tNewCollection = new List<Control>();
            // The check runs only against controls bound by earlier calls, so a control repeated
            // within one batch is not filtered out here.
            if (BindControls.Count == 0)
            {
                tNewCollection = tParamCollection;
            }
            else
            {
                foreach (Control tItem in tParamCollection)
                {
                    if (!BindControls.Contains(tItem))
                        tNewCollection.Add(tItem);
                }
            }

            // Only the new controls are added to BindControls and returned, so callers set up
            // events and status for them alone.
            BindControls.AddRange(tNewCollection);
            return tNewCollection;
        }

        /// <summary>
        /// 初始化控件信息
        /// </summary>
        /// <param name="myCollection">控件信息集合</param>
        public void InitControlInfo(IList<MUserControlInfo> myCollection)
        {
            if (myCollection == null) throw new CysaRelException(ExceptionType.ParamNullOrEmpty, "myCollection");
            // A BindingList is kept as the same instance; any other list is copied into a new
            // BindingList.
            m_ControlConfigCollection = myCollection as BindingList<MUserControlInfo>;
            if (m_ControlConfigCollection == null)
            {
                m_ControlConfigCollection = new BindingList<MUserControlInfo>();
                foreach (MUserControlInfo tItem in myCollection)
                    m_ControlConfigCollection.Add(tItem);
            }
        }


        /// <summary>
        /// 初始化模块控件信息
        /// </summary>
        /// <param name="moduleId">模块代码</param>
        /// <param name="groupId">分组代码</param>
        public void InitControlInfo(string moduleId, string groupId = null)
        {
            ControlInfo = BControlManage.Instance.GetModuleControlInfo(moduleId);
            if (ControlInfo == null || ControlInfo.Items == null)
            {
                // An unknown module leaves an empty configuration instead of null, so
                // AddBindControl can still be called without throwing.
                m_ControlConfigCollection = new BindingList<MUserControlInfo>();
                return;
            }

            m_ControlConfigCollection = ControlInfo.Items;
            // A group ID replaces the whole module list with only that group's entries.
            if (!string.IsNullOrEmpty(groupId))
                m_ControlConfigCollection = ControlInfo.GetControlByGroup(groupId);
        }

        /// <summary>
        /// 添加绑定控件
        /// </summary>
        /// <param name="myControls">要绑定的控件</param>
        public void AddBindControl(params Control[] myControls)
        {
            if (m_ControlConfigCollection == null) throw new CysaRelException(Resources.H_2159, ExceptionType.Business);
            if (myControls == null) throw new CysaRelException(ExceptionType.ParamNullOrEmpty, "myControls");

            var tNewCollection = this.SearchBindControls(myControls);

            // Events are wired before the configuration is applied, and both steps use only the
            // controls not bound before.
            this.SetControlEvent(tNewCollection);
            this.SetControlStatus(tNewCollection);
        }

        /// <summary>
        /// 添加绑定控件
        /// </summary>
        /// <param name="myControls">要绑定的控件</param>
        public void AddBindControl(Control.ControlCollection myControls)
        {
            if (m_ControlConfigCollection == null) throw new CysaRelException(Resources.H_2159, ExceptionType.Business);

            // If the collection cannot be used as IList<Control>, its controls are copied into a
            // new list, which SearchBindControls then flattens.
            IList<Control> tColl = myControls as IList<Control>;
            if (tColl == null) tColl = myControls.OfType<Control>().ToList();

            List<Control> tNewCollection = this.SearchBindControls(tColl);

            this.SetControlEvent(tNewCollection);
            this.SetControlStatus(tNewCollection);
        }
        /// <summary>
        /// 设置控制只读属性
        /// </summary>
        public void SetReadOnlyState(bool isReadOnly)
        {
            // Asking for the state already in effect does nothing, so repeated calls do not redo
            // the per-control work.
            if (this.IsLock == isReadOnly) return;
            foreach (var tItem in this.BindControls) m_ControlManage.SetControlReadOnly(tItem, isReadOnly);
            if (!isReadOnly)
            {
                // Unlocking applies each control's configuration again, so controls return to
                // their configured state instead of all becoming editable.
                foreach (Control tItem in this.BindControls) this.m_ControlManage.SetControlInfo(tItem, this.m_ControlConfigCollection);
            }
            // The flag changes only after the controls are updated; OnControlValueChanged and
            // SetControlStatus read it.
            this.IsLock = isReadOnly;
        }

        /// <summary>
        /// 判断Grid中是否含有空白的行
        /// </summary>
        /// <param name="myGrid">表格</param>
        /// <returns>是否为空</returns>
        public bool JudgeGridEmptyRow(UDataGridView myGrid)
        {
            foreach (DataGridViewRow tRow in myGrid.Rows)
            {
                // The empty placeholder row used for adding entries is skipped, so an untouched
                // grid is not reported as having a blank row.
                if (tRow.IsNewRow) { continue; }
                bool tFind = false;
                foreach (string tFieldName in this.NotNullFieldNames)
                {
                    // Required fields that have no matching column in this grid are ignored.
                    if (!myGrid.Columns.Contains(tFieldName)) { continue; }
                    if (tRow.Cells[tFieldName].Value == null || string.IsNullOrWhiteSpace(tRow.Cells[tFieldName].Value.ToString()))
                    {
                        tFind = true;
                        break;
                    }
                }

                if (tFind)
                {
                    myGrid.ClearSelection();
                    // The first offending row is focused on its first column and the search stops
                    // there. For required field "Code" with row 2 holding "  ", the current cell
                    // becomes column 0 of row 2 and the method returns true.
                    myGrid.CurrentCell = myGrid[0, tRow.Index];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 自动移除空白
        /// </summary>
        public void AutoRemoveTextEmpty()
        {
            // The list is created in the constructor, so this check only matters if it is later
            // replaced.
            if (this.BindControls == null) return;
            foreach (var tItem in this.BindControls)
            {
                // Each bound text control is trimmed, and then its children are searched.
                var tTextSource = tItem as IUStyleText;
                if (tTextSource != null) tTextSource.Text = tTextSource.Text.Trim();
                AutoRemoveTextEmpty(tItem.Controls);
            }
        }

        #endregion
    }
}
