/*
 * Manages the edit-state business plugins of one bill form. LoadBizEnterPlugin stores the owner
 * form. For each loaded object that is a BizEnterAbstrace, it wires the plugin to the form's
 * controls, tool strip, change check and a callback, and registers it only when EnableUsing
 * agrees. The public Before/After methods pass each bill lifecycle event to the registered plugins
 * through BeginExecutePlugin. The veto methods return false if any plugin invoked returns false.
 * Plugins call back into the form through InitiativeExecuteFunction, which dereferences
 * m_CurrentForm, so LoadBizEnterPlugin must run before any callback or event.
 */
using System;
using System.Windows.Forms;

using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.CysaRel.Forms.BizBills;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    /// <summary>
    /// 编辑状态业务插件管理器
    /// </summary>
    class BBizEnterPlugin : BManageAbstract
    {
        #region 声明

        /// <summary>
        /// 当前业务单据
        /// </summary>
        private BizCertBase m_CurrentForm;

        /// <summary>
        /// 插件类型
        /// </summary>
        protected override SubPluginTypes PluginType
        {
            get { return SubPluginTypes.EnterPlugin; }
        }

        #endregion

        #region 初始化

        /// <summary>
        /// 初始化插件
        /// </summary>
        /// <param name="model">插件实例</param>
        /// <param name="moduleId">业务模块Id</param>
        /// <param name="owner">插件所属窗体</param>
        private void InitPlugin(string moduleId, IBillsForm owner, BizEnterAbstrace model)
        {
            // Hands the plugin the owner form's members, so the plugin works on the form's live
            // controls, tool strip and change check rather than copies of its own.
            model.BindControls = owner.BindControls;
            model.BindToolStrip = owner.BindToolStrip;
            model.IsBizDataChanged = owner.JudgeIsChanged;
            // Owner is null when the IBillsForm implementation is not a Form.
            model.Owner = owner as Form;
            model.UserPlugin = CreatUserPlugin(moduleId);
            // Lets the plugin raise CallTypes requests back into this manager; those requests act
            // on m_CurrentForm.
            model.OnFunctionCalling = this.InitiativeExecuteFunction;
            model.InitPlugin();
        }

        /// <summary>
        /// 主动函数调用
        /// </summary>
        /// <param name="callType">调用类型</param>
        /// <param name="bizDatas">业务单据数据</param>
        /// <returns>执行结果</returns>
        private bool InitiativeExecuteFunction(CallTypes callType, params object[] bizDatas)
        {
            bool returnResult = false;
            switch (callType)
            {
                // A callType not listed here does nothing. The switch does not change
                // returnResult, so the value returned here is not the result of ImportOuterData.
                case CallTypes.ImportSheppedData:
                    this.ImportOuterData(bizDatas);
                    break;
                case CallTypes.BindDataState:
                    this.m_CurrentForm.RefreshBindBizData();
                    break;
                case CallTypes.SaveBizData:
                    this.m_CurrentForm.SubmitCurrentBillsData();
                    break;
            }
            return returnResult;
        }

        /// <summary>
        /// 导入外部参数
        /// </summary>
        /// <param name="bizDatas">业务数据</param>
        /// <returns>操作结果</returns>
        private bool ImportOuterData(params object[] bizDatas)
        {
            // Without data there is nothing to load, so the user is warned and the import stops.
            if (bizDatas == null || bizDatas.Length == 0)
            {
                UMessageBox.Waring(Properties.Resources.HP_013);
                return false;
            }
            // Importing while the bill is being modified would replace the edits, so the user must
            // answer Yes to go on; any other answer cancels the import.
            if (this.m_CurrentForm.DataState == Forms.BizBills.DataStates.Modify)
            {
                DialogResult crtDialogRslt = UMessageBox.Ask(Properties.Resources.H_2063);
                if (crtDialogRslt != DialogResult.Yes) return false;
            }
            // bizDatas is already an object[], so it reaches this method as the same array rather
            // than being wrapped again. Only its first element is loaded, and any further elements
            // are ignored.
            var model = bizDatas[0];
            this.m_CurrentForm.LoadOuterData(model);
            return true;
        }

        /// <summary>
        /// 加载业务数据之前
        /// </summary>
        /// <param name="model">单据数据</param>
        public void BeforeLoadBizData(MEnterData model)
        {
            this.BeginExecutePlugin<BizEnterAbstrace>((myPlugin) =>
            {
                // CurrentData is set before the hook runs, so the plugin already sees the incoming
                // bill inside BeforeLoadBizData and in later events.
                myPlugin.CurrentData = model;
                myPlugin.BeforeLoadBizData(model);
                return true;
            });
        }

        /// <summary>
        /// 加载业务数据之后
        /// </summary>
        /// <param name="model">单据数据</param>
        public void AfterLoadBizData(MEnterData model)
        {
            this.BeginExecutePlugin<BizEnterAbstrace>((myPlugin) =>
            {
                myPlugin.AfterLoadBizData(model);
                return true;
            });
        }

        /// <summary>
        /// 保存业务单据之前
        /// </summary>
        /// <param name="isTempSave">是否暂存</param>
        /// <returns>执行结果</returns>
        public bool BeforeSaveBizData(Boolean isTempSave)
        {
            Boolean returnResult = true;
            // The lambda captures returnResult. For example, if plugins return true, false and
            // true, the save result is false. Whether plugins after a false still run depends on
            // BeginExecutePlugin.
            this.BeginExecutePlugin<BizEnterAbstrace>((myPlugin) =>
            {
                Boolean saveResult = myPlugin.BeforeSaveBizData(isTempSave);
                if (!saveResult)
                    returnResult = false;
                return saveResult;
            });
            return returnResult;
        }

        /// <summary>
        /// 保存业务单据之后
        /// </summary>
        /// <param name="isTempSave">是否暂存</param>
        /// <returns>执行结果</returns>
        public bool AfterSaveBizData(Boolean isTempSave)
        {
            // Plugin results are not collected here, so this method reports true whatever the
            // plugins do.
            Boolean returnResult = true;
            this.BeginExecutePlugin<BizEnterAbstrace>((myPlugin) =>
            {
                myPlugin.AfterSaveBizData(isTempSave);
                return true;
            });
            return returnResult;
        }

        /// <summary>
        /// 初始化要加载的业务模块
        /// </summary>
        /// <param name="moduleId">业务模块Id</param>
        /// <param name="owner">业务模块所有的窗体</param>
        public void LoadBizEnterPlugin(String moduleId, BizCertBase owner)
        {
            if (String.IsNullOrEmpty(moduleId))
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.Was, "moduleId不能为空！");
            if (owner == null)
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.Was, "业务模块所有者窗体不能为空！");
            // The form is stored before plugins load because plugin callbacks dereference it.
            this.m_CurrentForm = owner;
            this.LoadPlugins(moduleId, owner, SubPluginTypes.EnterPlugin, (pluginConfig, pluginObject) =>
            {
                BizEnterAbstrace model = pluginObject as BizEnterAbstrace;
                if (model == null) return;
                // Initialization runs before EnableUsing, so the plugin can decide with its owner,
                // controls and user plugin already set. A plugin that declines is still
                // initialized but is never added, so it receives no later events.
                this.InitPlugin(moduleId, owner, model);
                Boolean isEnableUsing = model.EnableUsing();
                if (!isEnableUsing) return;
                pluginConfig.AddSubPlugin(model);
            });
        }

        /// <summary>
        /// 执行调用模块功能之前
        /// </summary>
        /// <param name="myType">操作类型</param>
        /// <returns>执行结果</returns>
        public Boolean BeforeGroovyFunction(BizOperateType myType)
        {
            Boolean myResult = true;
            // Same aggregation as BeforeSaveBizData: one false from a plugin makes the whole
            // operation report false.
            this.BeginExecutePlugin<BizEnterAbstrace>((myPlugin) =>
            {
                Boolean runResult = myPlugin.BeforeGroovyFunction(myType);
                if (!runResult)
                    myResult = false;
                return runResult;
            });
            return myResult;
        }

        /// <summary>
        /// 是否允许窗体关闭
        /// </summary>
        /// <returns>允许关闭返回真，不允许关闭返回假</returns>
        public Boolean IsEnableCloseForm()
        {
            Boolean myResult = true;
            // A single plugin returning false from BeforeCloseForm makes this method report that
            // the form may not close.
            this.BeginExecutePlugin<BizEnterAbstrace>((myPlugin) =>
            {
                Boolean runResult = myPlugin.BeforeCloseForm();
                if (!runResult)
                    myResult = false;
                return runResult;
            });
            return myResult;
        }
        #endregion
    }
}
