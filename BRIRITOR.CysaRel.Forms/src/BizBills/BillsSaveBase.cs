/*
 * Saves, temporarily saves and deletes the bill record held in CurrentModel, with CurrentConfig
 * supplying state values, numbering settings and switches. Save runs the subclass hooks, the
 * required-field check, the state and code update, the SubmitControlData callback, the validation
 * of bound IBizGroup controls and the optional rule check. It then writes through
 * JudgeEnableSaveForPlugin, wrapped in the caller's hooks, and shows a hint dialog. NumberManager
 * and RuleManager are built on first use from CurrentConfig and CurrentForm as they are at that
 * moment, so both must be assigned before BindControls or any save call. Subclasses customise the
 * flow through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Forms.BizBills.SaveHint;
using BRIRITOR.UStyle.Model;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.CysaRel.LocalCode;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.CysaRel.Forms.BizBills.Group;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.Common.RuleEngine;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
    /// <summary>
    /// 单据保存等功能的实现基类
    /// </summary>
    public class BillsSaveBase
    {

        /// <summary>
        /// 初始化保存基类
        /// </summary>
        public BillsSaveBase()
        {

        }

        /// <summary>
        /// Controls scanned by the validation, empty-check and after-save loops, which skip entries
        /// that do not implement the interface they need; those loops use it without a null check,
        /// so it must be assigned first.
        /// </summary>
        private List<Control> m_BindControls;
        private BCheckRules m_RuleManager;
        private BCreateNumber m_NumberManager;
        private IModelOperate m_CurrentModel;
        /// <summary>
        /// 当前操作的数据实体
        /// </summary>
        public IModelOperate CurrentModel
        {
            get { return m_CurrentModel; }
            internal set { m_CurrentModel = value; }
        }

        /// <summary>
        /// 绑定控件并自动绑定规则控件，不可单独绑定规则控件
        /// </summary>
        internal List<Control> BindControls
        {
            get { return m_BindControls; }
            set 
            { 
                m_BindControls = value;
                // Reading RuleManager here creates the rule manager on first use with Owner taken
                // from CurrentForm, so CurrentForm must be set before this list is assigned or the
                // owner is whatever CurrentForm held then.
                this.RuleManager.SetBindControls(value);
            }
        }

        private IBillsForm m_CurrentForm;
        internal IBillsForm CurrentForm
        {
            get { return m_CurrentForm; }
            set { m_CurrentForm = value; }
        }

        private MBillsConfig m_CurrentConfig;
        /// <summary>
        /// 单据保存配置信息
        /// </summary>
        public MBillsConfig CurrentConfig
        {
            get { return m_CurrentConfig; }
            internal set { m_CurrentConfig = value; }
        }

        /// <summary>
        /// Invoked by Save and TempSave with no null check, after the number update and before
        /// validation, so validators see what the controls hold.
        /// </summary>
        private AnonymityEventHandle m_SubmitControlData;
        internal AnonymityEventHandle SubmitControlData
        {
            get { return m_SubmitControlData; }
            set { m_SubmitControlData = value; }
        }

        /// <summary>
        /// Read only by GetSubModules, which returns null when this is unset.
        /// </summary>
        private ReadBillGroupEventHandle m_OnReadGroupConfig;
        /// <summary>
        /// 读取配置的单据组业务模块
        /// </summary>
        internal ReadBillGroupEventHandle OnReadGroupConfig
        {
            get { return m_OnReadGroupConfig; }
            set { m_OnReadGroupConfig = value; }
        }

        /// <summary>
        /// Built once on first access from CurrentConfig, so later changes to the module id or
        /// temp-save settings do not reach it; TempStateId stays empty when temp save is off.
        /// </summary>
        BCreateNumber NumberManager
        {
            get
            {
                if (m_NumberManager == null)
                {
                    m_NumberManager = new BCreateNumber(CurrentConfig.ModuleId);
                    // Evaluated when the number manager asks, so it reflects
                    // CurrentForm.IsTempSave at that time rather than at creation.
                    m_NumberManager.OnValidateTempState = new ValidatedEventHandle(() =>
                    {
                        return CurrentForm.IsTempSave;
                    });
                    // Routes manual-code checks to the virtual JudgeBillsCodeFormat so a subclass
                    // can reject a typed code.
                    m_NumberManager.OnValidateManualNumber = new StringValidateEventHandle(JudgeBillsCodeFormat);
                    m_NumberManager.BizIdTitle = this.CurrentConfig.BizCodeTitle;
                    if (CurrentConfig.SupportTempSave)
                    {
                        m_NumberManager.TempStateId = CurrentConfig.TempSaveStateValue;
                        m_NumberManager.StateFieldName = CurrentConfig.StateFieldName;
                    }
                    else
                        m_NumberManager.TempStateId = string.Empty;
                }
                return m_NumberManager;
            }
        }
        /// <summary>
        /// Created once; first creation also sets RuleConfig.IngoreUserId to true as a side effect.
        /// </summary>
        BCheckRules RuleManager
        {
            get
            {
                if (m_RuleManager == null)
                {
                    m_RuleManager = new BCheckRules();
                    m_RuleManager.Owner = CurrentForm;
                    RuleConfig.IngoreUserId = true;
                }
                return m_RuleManager;
            }
        }
        /// <summary>
        /// Local code handling is on whenever LocalCodeTitle is non-empty; it gates
        /// UpdateLocalCode, the temp code in TempSave, the code shown by ShowSaveHintBox and the
        /// SubmitMaxNo call after a save.
        /// </summary>
        bool SupportLocalCode
        {
            get
            {
                if (string.IsNullOrEmpty(CurrentConfig.LocalCodeTitle))
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Runs first in Save, before any model change; returning false ends Save with Error.
        /// </summary>
        protected virtual bool BeforeBizBillSave()
        { return true; }
        /// <summary>
        /// Runs after control data is submitted and before each IBizGroup BeforeSave; false stops
        /// the save.
        /// </summary>
        protected virtual bool OnBizBillValidate()
        { return true; }
        /// <summary>
        /// Called inside the save action after the model write and before each IBizGroup AfterSave.
        /// </summary>
        protected virtual void AfterSave()
        { }
        /// <summary>
        /// Default accepts every code with an empty message.
        /// </summary>
        protected virtual bool JudgeBillsCodeFormat(string localCode, out string exceInfo)
        {
            exceInfo = string.Empty;
            return true;
        }

        #region Method
        /// <summary>
        /// Returns Error at the first failed step, None when hasDialog is false, otherwise the
        /// operation chosen in the hint dialog. Attributes set before a later failure stay on the
        /// model. Exceptions from the model write are not caught here.
        /// </summary>
        internal BillsOperations Save(bool hasDialog = true, ValidatedEventHandle beforeSave = null, AnonymityEventHandle afterSave = null)
        {
            bool result = BeforeBizBillSave();
            if (!result)
                return BillsOperations.Error;

            //校验必填项控件的是否填写
            bool isNullValue = JudgeControlEmpty();
            if (isNullValue)
                return BillsOperations.Error;

            #region ----更新单据编码
            // New records, or records saved while the form is in temp mode, get NewStateValue as
            // their state; this is skipped when no state attribute is configured.
            if (CurrentModel.ModelInstance.State == RecordStates.Add || CurrentForm.IsTempSave)
            {
                if (!string.IsNullOrEmpty(CurrentConfig.StateAttributeName))
                    CurrentModel.ModelInstance.SetAttributeValue(CurrentConfig.StateAttributeName, CurrentConfig.NewStateValue);
            }
            // Errors are already shown to the user inside UpdateLocalCode, so Save just stops.
            BillsOperations operateCode = UpdateLocalCode();
            if (operateCode == BillsOperations.Error)
                return operateCode;
            #endregion

            SubmitControlData();

            #region ----校验单据是否可以保存
            result = BeforeSaveValidate();
            if (!result)
                return BillsOperations.Error;
            if (CurrentConfig.SupportRuleChecked)
            {
                // Closes any hint box left by an earlier rule run before the rules execute again.
                this.CloseTipBox();
                bool ruleResult = RuleManager.BeginExecuteRule();
                if (!ruleResult)
                    return BillsOperations.Error;
            }
            // SubmitMaxNo comes after UpdateModel and the after-save hooks, so if the write
            // throws, the number is not committed.
            bool dataResult = JudgeEnableSaveForPlugin(() =>
            {
                //保存数据
                DataAccess.BizEntityHelper.UpdateModel(CurrentModel);

                //执行插件AfterSave
                AfterSaveBillsData();
                //提交业务单号
                if (SupportLocalCode)
                    NumberManager.SubmitMaxNo();
            }, beforeSave, afterSave);
            if (!dataResult)
                return BillsOperations.Error;
            #endregion

            if (!hasDialog)
                return BillsOperations.None;

            #region ----弹出后续操作提示框
            // Any follow-up choice closes the rule hint box; None hands focus back to the form.
            BillsOperations followOperation = ShowSaveHintBox();
            if (followOperation != BillsOperations.None)
                this.CloseTipBox();
            else
                CurrentForm.Activate();
            return followOperation;
            #endregion
        }

        /// <summary>
        /// Returns None when local codes are off or generation succeeds. A CysaRelException is
        /// shown as a warning and any other exception as an exception box, and both return Error.
        /// </summary>
        BillsOperations UpdateLocalCode()
        {
            if (!SupportLocalCode)
                return BillsOperations.None;

            try
            {
                NumberManager.AutoUpdateLocalCode(CurrentModel,
                    CurrentConfig.CodeCreateType,
                    CurrentConfig.LocalCodeAttributeName,
                    CurrentConfig.LocalCodeTitle,
                    CurrentConfig.BizCodeAttributeName);
                return BillsOperations.None;
            }
            catch (CysaRelException nEx)
            {
                UMessageBox.Waring(nEx.Message);
                return BillsOperations.Error;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
                return BillsOperations.Error;
            }
        }

        /// <summary>
        /// A lighter path than Save: no BeforeBizBillSave, required-field check, OnBizBillValidate
        /// or rule check, and only each IBizGroup's BeforeTempSave. No SubmitMaxNo is called, and
        /// the hint dialog is always shown.
        /// </summary>
        internal BillsOperations TempSave(ValidatedEventHandle beforeSave = null, AnonymityEventHandle afterSave = null)
        {
            //1、创建临单号
            if (CurrentModel.ModelInstance.State == RecordStates.Add)
            {
                if (SupportLocalCode)
                {
                    string localCode = NumberManager.CreateTempLocalCode();
                    // The code is still generated when the attribute name equals the Undefined
                    // resource, but it is not written to the model.
                    if (CurrentConfig.LocalCodeAttributeName != Resources.Undefined)
                        CurrentModel.ModelInstance.SetAttributeValue(CurrentConfig.LocalCodeAttributeName, localCode);
                }
            }
            SubmitControlData();
            // Unlike Save, the state is written after SubmitControlData.
            if (!string.IsNullOrEmpty(CurrentConfig.StateAttributeName))
                CurrentModel.ModelInstance.SetAttributeValue(CurrentConfig.StateAttributeName, CurrentConfig.TempSaveStateValue);
            
            //校验暂存的临单号是否存在数据是否可以保存
            bool result = this.BeforeTempSaveValidate();
            if (!result)
                return BillsOperations.Error;

            bool dataResult = JudgeEnableSaveForPlugin(() =>
            {
                //保存数据
                DataAccess.BizEntityHelper.UpdateModel(CurrentModel);

                //2、调用插件AfterSave
                AfterSaveBillsData();
            }, beforeSave, afterSave);
            if (!dataResult)
                return BillsOperations.Error;

            //3、弹出后续操作提示框
            BillsOperations operateCode = ShowTempSaveHintBox();
            return operateCode;
        }

        internal void CloseTipBox()
        {
            this.RuleManager.CloseHintBox();
        }

        /// <summary>
        /// New records are left untouched. Others are deleted outright when no delete state or
        /// state attribute is configured; otherwise they are voided by prefixing DeleteStateValue
        /// to the state.
        /// </summary>
        internal void DeleteBills()
        {
            if (CurrentModel.ModelInstance.State == RecordStates.Add)
            {
            }
            else
            {
                if (string.IsNullOrEmpty(CurrentConfig.DeleteStateValue) || string.IsNullOrEmpty(CurrentConfig.StateAttributeName))
                {
                    //不支持作废继续直接删除
                    DataAccess.BizEntityHelper.DeleteModel(CurrentModel);
                }
                else
                {
                    string curStateId = CurrentModel.ModelInstance.GetAttributeValue(CurrentConfig.StateAttributeName) as string;
                    string newState = string.Empty;
                    // With DeleteStateValue "D" and NewStateValue "N", an empty state becomes
                    // "DN"; a one-character state "A" that is not the temp state becomes "DA".
                    if (string.IsNullOrEmpty(curStateId))
                    {
                        newState = CurrentConfig.DeleteStateValue + CurrentConfig.NewStateValue;
                        CurrentModel.ModelInstance.SetAttributeValue(CurrentConfig.StateAttributeName, newState);
                        DataAccess.BizEntityHelper.UpdateModel(CurrentModel);
                    }
                    else if (curStateId.Length == 1 && curStateId!=CurrentConfig.TempSaveStateValue)
                    {
                        newState = CurrentConfig.DeleteStateValue + curStateId;
                        CurrentModel.ModelInstance.SetAttributeValue(CurrentConfig.StateAttributeName, newState);
                        DataAccess.BizEntityHelper.UpdateModel(CurrentModel);
                    }
                    else
                    {
                        DataAccess.BizEntityHelper.DeleteModel(CurrentModel);
                    }
                }
            }
        }

        /// <summary>
        /// The subclass AfterSave runs first, then each bound IBizGroup in list order.
        /// </summary>
        void AfterSaveBillsData()
        {
            this.AfterSave();
            for (int i = 0; i < this.BindControls.Count; i++)
            {
                IBizGroup ibg = BindControls[i] as IBizGroup;
                if (ibg == null)
                    continue;
                ibg.AfterSave();
            }
        }

        /// <summary>
        /// The first false stops the loop, so later groups are not asked.
        /// </summary>
        bool BeforeSaveValidate()
        {
            bool result = OnBizBillValidate();
            if (!result)
                return false;
            for (int i = 0; i < this.BindControls.Count; i++)
            {
                IBizGroup ibg = BindControls[i] as IBizGroup;
                if (ibg == null)
                    continue;
                bool value = ibg.BeforeSave();
                if (!value)
                    return false;
            }
            return true;
        }

        bool BeforeTempSaveValidate()
        {
            for (int i = 0; i < this.BindControls.Count; i++)
            {
                IBizGroup ibg = BindControls[i] as IBizGroup;
                if (ibg == null)
                    continue;
                bool value = ibg.BeforeTempSave();
                if (!value)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the configured dialog, blocking until it closes; the local code is shown only when
        /// local codes are on and the attribute is defined.
        /// </summary>
        BillsOperations ShowSaveHintBox()
        {
            string localCode = string.Empty;
            if (SupportLocalCode && CurrentConfig.LocalCodeAttributeName != Resources.Undefined)
                localCode = CurrentModel.ModelInstance.GetAttributeValue(CurrentConfig.LocalCodeAttributeName) as string;
            FrmBizSaveHint sph = new FrmBizSaveHint();
            sph.SaveHintParam = CurrentConfig.SaveHintParam;
            sph.BindData(localCode);
            sph.ShowDialog();
            return sph.OperationType;
        }

        /// <summary>
        /// Builds its own parameters: sending is always allowed, print settings are copied from
        /// config and the texts come from resources. The code is read whenever the attribute is
        /// defined, without checking SupportLocalCode.
        /// </summary>
        BillsOperations ShowTempSaveHintBox()
        {
            string localCode = string.Empty;
            if (CurrentConfig.LocalCodeAttributeName != Resources.Undefined)
                localCode = CurrentModel.ModelInstance.GetAttributeValue(CurrentConfig.LocalCodeAttributeName) as string;

            MSaveHintParams shp = new MSaveHintParams();
            shp.ForbiddenSend = false;
            shp.ForbiddenPrint = CurrentConfig.SaveHintParam.ForbiddenPrint;
            shp.DisplayPrintButton = CurrentConfig.SaveHintParam.DisplayPrintButton;
            shp.FrontText = Resources.H_2047;
            shp.LocalCodeTitle = Resources.H_2051;

            FrmBizSaveHint sph = new FrmBizSaveHint();
            sph.SaveHintParam = shp;
            sph.BindData(localCode);
            sph.ShowDialog();
            return sph.OperationType;
        }

        /// <summary>
        /// A false beforeSave skips the save and returns false. afterSave runs only when
        /// onSaveMethod returns normally; its exceptions reach the caller.
        /// </summary>
        bool JudgeEnableSaveForPlugin(AnonymityEventHandle onSaveMethod, ValidatedEventHandle beforeSave, AnonymityEventHandle afterSave)
        {
            if (beforeSave != null)
            {
                bool result = beforeSave();
                if (!result)
                    return false;
            }

            onSaveMethod();

            if (afterSave != null)
                afterSave();
            return true;
        }

        /// <summary>
        /// 获取单据组模块IDS
        /// </summary>
        /// <returns></returns>
        protected List<string> GetSubModules()
        {
            // Returns null rather than an empty list when there is no callback or it yields null;
            // otherwise one id per config, in order, with duplicates kept.
            if (OnReadGroupConfig == null)
                return null;
            List<MLoadConfig> configs = OnReadGroupConfig();
            if (configs == null)
                return null;
            List<string> subModuleIds = new List<string>();
            foreach (MLoadConfig node in configs)
            {
                subModuleIds.Add(node.BillModuleId);
            }
            return subModuleIds;
        }

        /// <summary>
        /// 创建业务单号
        /// </summary>
        /// <param name="isTemplateCode">是否模板编码</param>
        /// <param name="bizId">业务单号，如果不为空则使用当前值，反之则生成新值</param>
        /// <returns>新的业务单串</returns>
        public string CreateLocalCode(bool isTemplateCode, string bizId)
        {
            // Only for the WithTypeAndBizNo rule with no bizId given is bizId read from the
            // model's local code attribute; it throws when the attribute name is empty or there is
            // no model. Other rule types pass bizId through unchanged.
            if (NumberManager.CodeRuleConfig.CodeRuleType == CodeRuleTypes.WithTypeAndBizNo && string.IsNullOrEmpty(bizId))
            {
                if (string.IsNullOrEmpty(CurrentConfig.LocalCodeAttributeName))
                    throw new CysaRelException(ExceptionType.BusinessLogicException, Resources.Undefined);

                if (CurrentModel == null)
                    throw new CysaRelException(Resources.H_2161, ExceptionType.BusinessLogicException);
                bizId = CurrentModel.ModelInstance.GetAttributeValue(CurrentConfig.LocalCodeAttributeName) as string;
            }


            string code = NumberManager.CreateLocalCode(isTemplateCode, bizId);
            return code;
        }
        /// <summary>
        /// 判断控件是否存在空值
        /// </summary>
        /// <returns>如果存在空值则返回True</returns>
        public bool JudgeControlEmpty()
        {
            // With style change on, only IBizGroup controls are asked IsEmpty; otherwise only
            // IUStyleContainer controls are asked IsEmptyValue(false). It returns true at the
            // first empty control and false for an empty list.
            if (CurrentConfig.SupportStyleChange)
            {
                for (int i = 0; i < BindControls.Count; i++)
                {
                    IBizGroup bitem = BindControls[i] as IBizGroup;
                    if (bitem == null)
                        continue;
                    bool value = bitem.IsEmpty();
                    if (value)
                        return true;
                }
            }
            else
            {
                for (int i = 0; i < BindControls.Count; i++)
                {
                    IUStyleContainer usc = BindControls[i] as IUStyleContainer;
                    if (usc == null)
                        continue;
                    bool emptyValue = usc.IsEmptyValue(false);
                    if (emptyValue)
                        return true;
                }
            }
            return false;
        }

        #endregion



    }
}
