/*
 * Lets the user edit code-numbering rules. Rules are loaded through BLocalCodeDeal, filtered by
 * visibility and by the first two characters of their module id, and bound to the grid through a
 * CurrencyManager. Each time the grid position moves, the edit fields are first written back into
 * the rule they were loaded from (SaveData), and then the newly current rule is shown (LoadData).
 * Save flushes the fields, validates the whole list and passes it to UpdateCodeRule. Cancel
 * rebinds from the store and drops unsaved edits. Add only changes the bound list, while Delete
 * also removes the rule from the store at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Windows.Forms;
using System.ComponentModel;

using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;

using BRIRITOR.Common;

using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.LocalCode;
using BRIRITOR.CysaRel.Manage.Properties;


namespace BRIRITOR.CysaRel.Manage.SystemSetting.LocalCode
{
    /// <summary>
    /// 编码规则管理
    /// </summary>
    internal partial class UecCodeManage : UUserControl
    {
        #region Variable

        /// <summary>
        /// 排序列表样式
        /// </summary>
        private DataGridViewStyleConfig m_RoleGridStyle = null;

        /// <summary>
        /// 列表数据视图
        /// </summary>
        private CurrencyManager m_BindingManager = null;
        /// <summary>
        /// 当前规则
        /// </summary>
        private MUserCodeRule m_CurrentRule = null;

        private BLocalCodeDeal m_CodeManager = null;
        /// <summary>
        /// Two-character module id prefixes that limit which rules and modules are shown; null
        /// turns the filtering off.
        /// </summary>
        private string[] m_QualifiedIds = null;
        #endregion



        #region Constructor

        /// <summary>
        /// 编码规则管理
        /// </summary>
        public UecCodeManage(object systemIds)
        {
            InitializeComponent();
            m_CodeManager = new BLocalCodeDeal();
            // The as cast yields null for any argument that is not a string array, which also
            // turns the filtering off.
            m_QualifiedIds = systemIds as string[];

            // Redraws the whole control whenever the module tree's drop-down is shown or hidden.
            t_cmt_RuleModule.OnDropMenuVisibleChanged = this.RuleModule_DropMenuVisibleChanged;
        }
        #endregion

        #region GridStyle

        /// <summary>
        /// 标准排序样式
        /// </summary>
        private DataGridViewStyleConfig RuleGridStyle
        {
            get
            {
                // Built once on first use; the column keys are MUserCodeRule property names, each
                // with its header resource and pixel width.
                if (m_RoleGridStyle == null)
                {
                    m_RoleGridStyle = new DataGridViewStyleConfig();
                    m_RoleGridStyle.EndColumnAutoSize = true;

                    m_RoleGridStyle.Add("ModuleName", Resources.H_271, 200);
                    m_RoleGridStyle.Add("CodeRuleTypeName", Resources.H_272, 130);
                    m_RoleGridStyle.Add("CodePrefix", Resources.H_273, 80);
                    m_RoleGridStyle.Add("NumberLength", Resources.H_274, 80);
                    m_RoleGridStyle.Add("StartNumber", Resources.H_275, 100);
                }

                return m_RoleGridStyle;
            }
        }

        #endregion


        #region Event

        /// <summary>
        /// 事件
        /// </summary>
        private void UecCodeManage_Load(object sender, EventArgs e)
        {
            // Skips data access when the control is hosted in the designer.
            if (DesignMode) return;

            try
            {
                // The type combo and the module tree must be bound before the list, because
                // BindRuleList immediately calls LoadData, which sets SelectedValue on both.
                BindCodeRuleType();
                BindCustomRuleTree();
                this.BindRuleList();
            }
            catch (Exception x)
            {
                UMessageBox.Exception(x);
            }
        }

        #endregion

        #region Event - t_cmt_RuleType

        private void t_cmb_RuleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For the first entry returned by GetCodeRuleType the prefix is read-only and the
            // length is fixed; every other entry makes both editable.
            if (t_cmb_RuleType.SelectedIndex == 0)
            {
                t_txt_CodePrefix.ReadOnly = true;
                t_num_NumberLength.Enabled = false;
            }
            else
            {
                t_txt_CodePrefix.ReadOnly = false;
                t_num_NumberLength.Enabled = true;
            }
        }

        #endregion

        #region Event - t_dge_RuleList

        private void BindingManager_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // Position is -1 when the bound list is empty.
                if (m_BindingManager == null || m_BindingManager.Position < 0)
                    return;

                MUserCodeRule model = m_BindingManager.Current as MUserCodeRule;

                if (model == null) return;

                // The order matters: SaveData writes the fields into the rule that was shown
                // before, then LoadData switches m_CurrentRule. Reversing the two calls would copy
                // the old rule's fields onto the new one.
                this.SaveData();
                this.LoadData(model);
            }
            catch (Exception x)
            {
                UMessageBox.Exception(x);
            }
        }

        #endregion

        #region Event - t_num_NumberLength

        private void t_num_NumberLength_ValueChanged(object sender, EventArgs e)
        {
            string number = string.Empty;
            // Builds a string of nines as long as the digit count, for example 4 gives "9999", so
            // the start number cannot need more digits than allowed. The designer limits the
            // length to 3..6, so the largest value, 999999, fits in an int.
            number = number.PadRight(Convert.ToInt32(t_num_NumberLength.Value), '9');
            t_num_StartNumber.Maximum = Convert.ToInt32(number);
        }

        #endregion

        #region Event - t_btn_Add

        private void t_btn_Add_Click(object sender, EventArgs e)
        {
            try
            {
                t_gb_Rule.Enabled = true;

                // A new rule defaults to the Standard type, 3 digits, starting at 1. No module id
                // is set here, so validation rejects the rule until a module is chosen.
                MUserCodeRule model = new MUserCodeRule(true);
                model.RecordId = LocalCodeManage.CreateUUID();
                model.RuleId = LocalCodeManage.CreateUUID();
                model.UserId = UserLocalConfig.GetCurrentLocalCodeUserId();
                model.IsSystem = false;
                model.CodeRuleType = CodeRuleTypes.Standard;
                model.NumberLength = 3;
                model.StartNumber = 1;
                model.IsVisible = true;

                m_BindingManager.List.Add(model);
                // Moving to the new last row raises PositionChanged, which saves the previous
                // rule's fields and loads this rule.
                m_BindingManager.Position = m_BindingManager.Count - 1;
            }
            catch (Exception x)
            {
                UMessageBox.Exception(x);
            }
        }

        #endregion

        #region Event - t_btn_Delete

        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // With no row selected, the edit group is disabled and the user is prompted
                // instead.
                if (m_BindingManager.Position < 0)
                {
                    t_gb_Rule.Enabled = false;

                    UMessageBox.Enter(Resources.H_237, DialogSizes.Standard);
                    return;
                }

                MUserCodeRule model = m_BindingManager.Current as MUserCodeRule;

                // System rules cannot be deleted.
                if (model.IsSystem)
                {
                    UMessageBox.Enter(Resources.H_276, DialogSizes.Standard);
                    return;
                }

                DialogResult result = UMessageBox.Ask(Resources.H_236, DialogSizes.Standard);
                if (result != DialogResult.Yes) return;


                // The deletion reaches the store immediately rather than waiting for Save.
                m_CodeManager.DeleteCodeRule(model);

                m_BindingManager.RemoveAt(m_BindingManager.Position);
                // Called directly so the fields show whichever row is current after the removal,
                // whether or not RemoveAt raised the event.
                this.BindingManager_PositionChanged(null, null);

                if (t_dge_RuleList.CurrentRow != null) t_dge_RuleList.CurrentRow.Selected = true;
            }
            catch (Exception x)
            {
                UMessageBox.Exception(x);
            }
        }

        #endregion

        #region Event - t_btn_Save t_btn_Cancel

        private void t_btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Flushes the fields into the current rule first; otherwise validation and saving
                // would miss the latest edits.
                this.SaveData();

                bool pass = this.ValidateUserData();
                if (pass)
                {
                    m_CodeManager.UpdateCodeRule(m_BindingManager.List as BindingList<MUserCodeRule>);

                    m_BindingManager.Refresh();
                    // After saving, the selection returns to the first row.
                    m_BindingManager.Position = 0;

                    UMessageBox.Enter(Resources.H_277, DialogSizes.Standard);
                }
            }
            catch (Exception x)
            {
                UMessageBox.Exception(x);
            }
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = UMessageBox.Ask(Resources.H_278, DialogSizes.Standard);

                if (result != DialogResult.Yes) return;

                // Rebinding replaces the list and its CurrencyManager, so every unsaved change is
                // discarded.
                this.BindRuleList();
            }
            catch (Exception x)
            {
                UMessageBox.Exception(x);
            }
        }

        #endregion

        #region Method DataBind

        public void BindRuleList()
        {
            var sourece = this.CreatBindingSource();

            // With no rules at all, the edit group is disabled until Add re-enables it.
            if (sourece.Count == 0)
            {
                t_gb_Rule.Enabled = false;
            }

            BindingList<MUserCodeRule> RuleList = new BindingList<MUserCodeRule>();

            foreach (MUserCodeRule rule in sourece)
            {
                // Hidden rules are dropped here as well, because CreatBindingSource returns the
                // unfiltered list when no filter is set.
                if (!rule.IsVisible) continue;

                if (m_QualifiedIds != null)
                {
                    // Substring(0, 2) requires every ModuleId to have at least two characters.
                    if (!m_QualifiedIds.Contains(rule.ModuleId.Substring(0, 2)))
                    {
                        continue;
                    }
                }

                RuleList.Add(rule);
            }

            RuleGridStyle.BindSource = RuleList;
            t_dge_RuleList.BindGridStyle = RuleGridStyle;

            // BindingContext returns the manager for this particular list instance, so each rebind
            // gets a new manager and needs its own handler.
            m_BindingManager = (CurrencyManager)this.BindingContext[RuleList];
            m_BindingManager.PositionChanged += this.BindingManager_PositionChanged;
            // Binding does not raise PositionChanged, so the first row is loaded by calling the
            // handler directly.
            this.BindingManager_PositionChanged(null, null);
        }

        private BindingList<MUserCodeRule> CreatBindingSource()
        {
            BindingList<MUserCodeRule> myData = m_CodeManager.GetCodeRuleList();

            // A null result from the store is treated as an empty list.
            if (myData == null) myData = new BindingList<MUserCodeRule>();

            // A null or empty filter returns every rule, hidden ones included.
            if (m_QualifiedIds == null || m_QualifiedIds.Length == 0) return myData;

            BindingList<MUserCodeRule> myData2 = new BindingList<MUserCodeRule>();

            foreach (MUserCodeRule role in myData)
            {
                if (!role.IsVisible) continue;

                if (!m_QualifiedIds.Contains(role.ModuleId.Substring(0, 2)))
                {
                    continue;
                }

                myData2.Add(role);
            }

            return myData2;
        }

        /// <summary>
        /// 绑定编码类型
        /// </summary>
        private void BindCodeRuleType()
        {
            t_cmb_RuleType.DisplayMember = "Value";
            t_cmb_RuleType.ValueMember = "Key";
            // Values are the CodeRuleTypes members (the entries' keys): LoadData selects by the
            // member, and SaveData parses SelectedValue's name back case-insensitively.
            t_cmb_RuleType.DataSource = m_CodeManager.GetCodeRuleType();
            // Selecting index 0 raises SelectedIndexChanged, which sets the starting read-only
            // state of the prefix and length fields.
            t_cmb_RuleType.SelectedIndex = 0;
        }

        private void BindCustomRuleTree()
        {
            List<MModuleDefine> myModules = new List<MModuleDefine>();

            foreach (MModuleDefine myModule in UserPersonalize.ModuleCollection)
            {
                // Only enabled modules of the LocalBusiness or WsBusinessPage sort, within the
                // qualified prefixes, are offered.
                if (myModule.ModuleState != ModuleStates.Enable) continue;

                if (myModule.ModuleSort != ModuleSorts.LocalBusiness && myModule.ModuleSort != ModuleSorts.WsBusinessPage)
                {
                    continue;
                }

                if (m_QualifiedIds != null)
                {
                    if (!m_QualifiedIds.Contains(myModule.ModuleId.Substring(0, 2)))
                    {
                        continue;
                    }
                }

                myModules.Add(myModule);
            }

            UTreeViewSource result = new UTreeViewSource();
            result.BindSource = myModules;
            result.ValueMember = "ModuleId";
            result.DisplayMember = "ModuleName";
            result.AutoMatchingCode = true;
            result.AutoSort = true;

            t_cmt_RuleModule.ValueMember = "ModuleId";
            t_cmt_RuleModule.DisplayMember = "ModuleName";
            t_cmt_RuleModule.BindDropTreeStyle<MModuleDefine>(result);
        }

        #endregion

        #region Method - Other

        /// <summary>
        /// 保存组规则控件数据到视图数据源
        /// </summary>
        private void SaveData()
        {
            if (m_CurrentRule == null) return;

            // A cleared selection sets ModuleId to null, which ValidateUserData later rejects.
            if (t_cmt_RuleModule.SelectedValue == null)
                m_CurrentRule.ModuleId = null;
            else
                m_CurrentRule.ModuleId = t_cmt_RuleModule.SelectedValue.ToString();

            // SelectedValue holds a CodeRuleTypes member, which is parsed back from its name,
            // ignoring case.
            m_CurrentRule.CodeRuleType = (CodeRuleTypes)Enum.Parse(typeof(CodeRuleTypes), t_cmb_RuleType.SelectedValue.ToString(), true);
            m_CurrentRule.CodePrefix = t_txt_CodePrefix.Text;
            m_CurrentRule.NumberLength = Convert.ToInt32(t_num_NumberLength.Value);
            m_CurrentRule.StartNumber = Convert.ToInt32(t_num_StartNumber.Value);
        }

        /// <summary>
        /// 加载视图中数据到控件中
        /// </summary>
        private void LoadData(MUserCodeRule myModel)
        {
            m_CurrentRule = myModel;

            // A system rule keeps its module fixed, although its other fields stay editable.
            t_cmt_RuleModule.Enabled = !myModel.IsSystem;
            if (myModel.ModuleId == null)
                t_cmt_RuleModule.SelectedValue = null;
            else
                t_cmt_RuleModule.SelectedValue = myModel.ModuleId;

            // Changing the selection raises SelectedIndexChanged, which updates the enabled state
            // of the prefix and length fields.
            t_cmb_RuleType.SelectedValue = myModel.CodeRuleType;
            t_txt_CodePrefix.Text = myModel.CodePrefix;
            // The length must be set before the start number: its ValueChanged handler raises
            // StartNumber's Maximum, and assigning a start number above the old Maximum would
            // throw ArgumentOutOfRangeException.
            t_num_NumberLength.Value = myModel.NumberLength;
            t_num_StartNumber.Value = myModel.StartNumber;
        }

        /// <summary>
        /// 验证组规则界面
        /// </summary>
        private bool ValidateUserData()
        {
            // Stops at the first bad rule. A rule fails if its module id is empty, if it is not a
            // system rule and its module id has only two characters, or if its module id repeats
            // an earlier one. For example, with ids "0101" and "0101", row 1 fails as a duplicate.
            bool result = true;
            int earlyIndex = 0;
            string message = string.Empty;

            List<string> moduleIds = new List<string>();

            for (int i = 0; i < m_BindingManager.Count; i++)
            {
                earlyIndex = i;
                MUserCodeRule rule = m_BindingManager.List[i] as MUserCodeRule;

                if (string.IsNullOrEmpty(rule.ModuleId))
                {
                    message = Resources.H_279;
                    result = false;
                    break;
                }

                if (!rule.IsSystem && rule.ModuleId.Length == 2)
                {
                    message = Resources.H_280;
                    result = false;
                    break;
                }


                if (moduleIds.Contains(rule.ModuleId))
                {
                    message = string.Format(Resources.H_281, rule.ModuleName);
                    result = false;
                    break;
                }

                moduleIds.Add(rule.ModuleId);
            }

            if (!result)
            {
                // Moves the grid to the failing row; earlyIndex is read only on failure, so it
                // points at that row.
                m_BindingManager.Position = earlyIndex;
                UMessageBox.Enter(message, DialogSizes.Standard);
            }

            return result;
        }

        private void RuleModule_DropMenuVisibleChanged(object owner, EventArgs e) => this.Refresh();

        #endregion
    }
}
