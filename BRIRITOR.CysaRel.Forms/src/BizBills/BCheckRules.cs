/*
 * Runs the enabled rules of the owner's module against a report built from the owner's current
 * bill model, and lists any messages in a tip box at the bottom right of the owner form. Choosing
 * a listed result, or hitting a blocking hint warning, locates the matching bound control through
 * the control manager. Owner must be set before BeginExecuteRule, because both session creation
 * and report building read its config and model. SetBindControls supplies the controls that
 * locating searches.
 */
using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.Common;
using BRIRITOR.Common.RuleEngine;
using BRIRITOR.Common.RuleEngine.Model;
using BRIRITOR.CysaRel.Forms.BizBills.BizRule;
using BRIRITOR.CysaRel.Forms.CheckRule;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
	internal class BCheckRules
	{
		private UecRuleMessage m_RuleTipControl;
		private UCustomBox m_RuleTipBox;
		private BRuleControlManage m_RuleControlManage;
		private Form m_CurrentForm;
		private IBillsForm m_Owner;

		public BCheckRules()
		{
			this.m_RuleControlManage = new BRuleControlManage();
		}

		/// <summary>
		/// Recreated when missing or disposed, and each new instance has its result-change event
		/// wired to LocationRuleControl, so selecting a message jumps to its control.
		/// </summary>
		private UecRuleMessage RuleTipControl
		{
			get
			{
				if (m_RuleTipControl == null || m_RuleTipControl.IsDisposed)
				{
					m_RuleTipControl = new UecRuleMessage();
					m_RuleTipControl.AfterChangedRuleResult += LocationRuleControl;
				}
				return m_RuleTipControl;
			}
		}

		private UCustomBox RuleTipBox
		{
			get
			{
				if (m_RuleTipBox == null)
					m_RuleTipBox = new UCustomBox();
				return m_RuleTipBox;
			}
		}

		public IBillsForm Owner
		{
			get { return m_Owner; }
			set
			{
				m_Owner = value;
				m_CurrentForm = value as Form;
			}
		}

		/// <summary>
		/// Returns null when the module has no cached rules or none is enabled, and
		/// BeginExecuteRule treats that null as a pass; the session's Tag carries the current
		/// model.
		/// </summary>
		private KnowledgeSession CreateRuleSession()
		{
			MRuleCache ruleCache = RuleManage.Instance.GetRuleInfo(Owner.CurrentConfig.ModuleId);
			if (ruleCache == null)
				return null;
			//取出所有可用的规则
			KnowledgeBase rulePackage = new KnowledgeBase();
			foreach (MUserRuleDefine item in ruleCache.Items)
			{
				if (!item.IsEnable)
					continue;
				rulePackage.AddRuleId(item.RuleId);
			}
			KnowledgeSession session = rulePackage.CreateSession();
			//无规则表示不用检查就通过
			if (session.RuleCollection.Count == 0)
				return null;
			session.Tag = Owner.CurrentModel;
			return session;
		}

		/// <summary>
		/// Flattens the results: a result without conclusion items is kept as is, and every
		/// conclusion becomes its own result, so results with 0 and 3 items give 4 rows.
		/// </summary>
		private void ProcessRuleOfMessage(List<MRuleResult> myResult)
		{
			var temp = new List<MRuleResult>();
			foreach (MRuleResult item in myResult)
			{
				if (item.Items == null || item.Items.Count == 0)
				{
					temp.Add(item);
					continue;
				}
				foreach (MConclusionResult unit in item.Items)
				{
					var result = new MRuleResult(false)
					{
						Index = unit.Index,
						KeyWord = unit.KeyWord,
						Message = unit.Message,
						ReturnValue = unit.ReturnValue
					};
					temp.Add(result);
				}
			}
			RuleTipControl.RuleResult = temp;
			// Any earlier box is closed and the form activated before the box is shown again,
			// anchored to that form.
			RuleTipBox.Close();
			m_CurrentForm.Activate();
			RuleTipBox.Show(Resources.H_2050, RuleTipControl, m_CurrentForm, FormLocations.RightBottom, new Size(285, 167));
		}

		private void LocationRuleControl(MRuleResult sender)
		{
			m_RuleControlManage.SearchControlByKeyWord(sender.KeyWord, sender.Index);
		}

		/// <summary>
		/// 设置规则所绑定的控件集合
		/// </summary>
		public void SetBindControls(List<System.Windows.Forms.Control> myCollection)
		{
			if (myCollection == null)
				throw new CysaRelException(ExceptionType.MWrongOfProcess, Resources.W_024);
			m_RuleControlManage.BindControls = myCollection;
		}

		/// <summary>
		/// 执行规则验证
		/// </summary>
		public bool BeginExecuteRule()
		{
			KnowledgeSession session = CreateRuleSession();
			//无规则表示不用检查就通过
			if (session == null)
				return true;
			byte[] RuleXml = FormConfig.CreateBizReport(Owner.CurrentConfig.BillsTemplateName, Owner.CurrentModel);
			try
			{
				List<MRuleResult> result = session.Execute(RuleXml, null, null);
				if (result != null && result.Count > 0)
					ProcessRuleOfMessage(result);
				// Messages are only shown here and don't block, so a run that returns results
				// still passes.
				return true;
			}
			catch (RuleEngineException ex)
			{
				// Only a hint warning that has an owner locates the control, informs the user and
				// fails the check; any other engine exception is rethrown.
				if (ex.ExceptionType == ExceptionType.MHindWarning && ex.Owner != null)
				{
					LocationRuleControl(ex.Result);
					UMessageBox.Enter(ex.Message, DialogSizes.Standard);
					return false;
				}
				throw ex;
			}
		}

		public void CloseHintBox()
		{
			// Nothing to close if the box was never created.
			if (m_RuleTipBox == null)
				return;
			m_RuleTipBox.Close();
		}
	}//end class
}
