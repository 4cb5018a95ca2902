/*
 * Holds the settings for one bill group, such as module id, menu name, state field and value
 * names, print support flags, delete prompts and sub-module ids. Two members fail on read instead
 * of falling back to a default. StateAttributeName and OnCreateEnteringPanel throw
 * CysaRelException until they are assigned. NewStateValue accepts only a single-character value.
 * The temporary-save state value cannot be set here and is always read from FormConfig.
 */
using System.Collections.Generic;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Forms.BizBills.SaveHint;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.Common.RuleEngine;

namespace BRIRITOR.CysaRel.Forms.BizBills.Group
{
    public sealed class MBillGroupConfig
    {
        private string m_BillStatusAttributeName;
        private string m_NewStateValue;
        private CreateEnteringPanelEventHandle m_OnCreateEnteringPanel;

        public string ModuleId { get; set; }
        public string MenuName { get; set; }
        public string CreatorFieldName { get; set; }
        public MSaveHintParams SaveHintParam { get; set; }
        public bool SupportTempSave { get; set; }
        public string StateFieldName { get; set; }

        /// <summary>
        /// 表头对单据状态 的属性名称
        /// </summary>
        public string StateAttributeName
        {
            get
            {
                // Both null and the empty string count as unset, so reading this property before
                // assigning a non-empty name throws.
                if (string.IsNullOrEmpty(this.m_BillStatusAttributeName))
                    throw new CysaRelException("该组件未设定 管理单据状态（单据BillStatus保存值 和界面状态栏）", "请确认 StateAttributeName值 ");
                return this.m_BillStatusAttributeName;
            }
            set
            {
                this.m_BillStatusAttributeName = value;
            }
        }

        /// <summary>
        /// 新增状态的控制值
        /// </summary>
        public string NewStateValue
        {
            get
            {
                return this.m_NewStateValue;
            }
            set
            {
                // For example, "A" is accepted, while "", null and "AB" each throw. Until this
                // setter runs, the getter returns null.
                if (string.IsNullOrEmpty(value) || value.Length != 1)
                    throw new CysaRelException( ExceptionType.DevelopException, "状态控制值的长度必须是1");

                this.m_NewStateValue = value;
            }
        }

        /// <summary>
        /// 临时保存状态的控制值
        /// </summary>
        public string TempSaveStateValue {
            get {
                // Has no setter; every bill group shares the value from
                // FormConfig.TempSaveStateId.
                return FormConfig.TempSaveStateId ;
            }
        }

        /// <summary>
        /// 删除单据的提示信息
        /// </summary>
        public string DeleteStateHint { get; set; }

        /// <summary>
        /// 询问是否删除的提示信息
        /// </summary>
        public string DeleteAskHint { get; set; }

        /// <summary>
        /// 子模块的代号集合
        /// </summary>
        public List<string> SubModuleIds { get; set; }

        /// <summary>
        /// 构建单据编辑区域
        /// </summary>
        public CreateEnteringPanelEventHandle OnCreateEnteringPanel {
            get
            {
                // Failing here reports a missing binding when the panel is first requested,
                // instead of a null delegate being invoked later.
                if (this.m_OnCreateEnteringPanel == null)
                    throw new CysaRelException("该组件缺乏 创建单据编辑区 事件（OnCreateEnteringPanel）", "请确认 OnCreateEnteringPanel事件方法已经正确绑定");
                return this.m_OnCreateEnteringPanel;
            }
            set
            {
                this.m_OnCreateEnteringPanel = value;
            }
        }

        /// <summary>
        /// 是否支持打印 默认是支持打印
        /// </summary>
        public bool SupportPrint { get; set; }

        /// <summary>
        /// 是否支持打印设计
        /// </summary>
        public bool SupportPrintDesign { get; set; }

        public MBillGroupConfig()
        {
            // The class is sealed, so GetType() is always MBillGroupConfig and the default
            // ModuleId is "BRIRITOR.CysaRel.Forms.BizBills.Group" until it is overwritten.
            ModuleId = this.GetType().Namespace ;
            MenuName = "演示单据";
            CreatorFieldName = "CreatorId";         
            SaveHintParam = new MSaveHintParams();
            // Printing defaults to on, while SupportPrintDesign and SupportTempSave keep their
            // bool default of false.
            SupportPrint = true;
            DeleteStateHint = "单据已作废!";
            // DeleteAskHint starts as null, unlike DeleteStateHint, which has a default text.
            DeleteAskHint = null;
            SubModuleIds = new List<string>();
        }
    }
}
