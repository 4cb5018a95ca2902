/*
 * Holds the configuration of one bill form: feature switches, database field and attribute names,
 * single-character state codes and the hint texts shown to users. The constructor fills defaults.
 * Some properties check their value when it is set, such as the one-character state codes. Others
 * throw CysaRelException when read while still unset, such as the state-name map and the local
 * code names. A missing setting therefore surfaces at the first read, not when the object is
 * built.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.CysaRel.Forms.BizBills.SaveHint;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills
{
    /// <summary>
    /// 统一单据配置类。
    /// </summary>
	public sealed class MBillsConfig
	{
		/// <summary>
		/// Features not named here keep the bool default false, and name properties not set here
		/// start as null.
		/// </summary>
		public MBillsConfig()
		{
			SupportBillsTemlate = false;
			SaveHintParam = new MSaveHintParams();
			CodeCreateType = CodeCreateTypes.Auto;
			SupportStyleChange = false;
			// Goes through the NewStateValue setter, so construction throws if
			// FormConfig.NewStateId is empty or longer than one character.
			NewStateValue = FormConfig.NewStateId;
			// Written straight to the field because TempSaveStateValue has no setter; this
			// constructor is the only place the value is assigned.
			m_TempSaveStatus = FormConfig.TempSaveStateId;
            // Written to the field, not through DeleteStateValue, because that setter rejects an
            // empty string. The property therefore reads as empty until a caller assigns a
            // one-character code.
            m_DeleteStateValue = string.Empty;
            DeleteAskHint = Resources.H_2065;
            DeleteStateHint = Resources.H_2085;
            // Default user column name; callers may overwrite it.
            UserFieldName = "USER_CODE";
		}

		/// <summary>
		/// 是否支持模块模板功能
		/// </summary>
		public bool SupportBillsTemlate { get; set; }
		/// <summary>
		/// 是否支持暂存功能
		/// </summary>
		public bool SupportTempSave { get; set; }
		/// <summary>
		/// 是否支持打印功能
		/// </summary>
		public bool SupportPrint { get; set; }
		/// <summary>
		/// 是否支持打印设计功能
		/// </summary>
		public bool SupportPrintDesign { get; set; }
		/// <summary>
		/// 是否支持规则测试功能
		/// </summary>
		public bool SupportRuleChecked { get; set; }
		/// <summary>
		/// 是否支持业务类型样式切换
		/// </summary>
		public bool SupportStyleChange { get; set; }
		/// <summary>
		/// 模块Id
		/// </summary>
		public string ModuleId { get; set; }
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string MenuName { get; set; }
        /// <summary>
        /// 模块模板名称
        /// </summary>
        public string BillsTemplateName { get; set; }
		/// <summary>
		/// 创建人属性名称
		/// </summary>
		public string CreatorAttributeName { get; set; }
		/// <summary>
		/// 保存复核设置参数
		/// </summary>
		public MSaveHintParams SaveHintParam { get; set; }
		/// <summary>
		/// 主键字段名称
		/// </summary>
		public string PrimaryFieldName { get; set; }
		/// <summary>
		/// 主键属性名称
		/// </summary>
		public string PrimaryAttributeName { get; set; }
        /// <summary>
        /// 单据打开模板名
        /// </summary>
		public string OpenTemplateName { get; set; }

		/// <summary>
		/// 用户字段名称
		/// </summary>
		public string UserFieldName { get; set; }
		/// <summary>
		/// 状态字段名称
		/// </summary>
		public string StateFieldName { get; set; }
        /// <summary>
        /// 状态属性名称
        /// </summary>
		public String StateAttributeName
		{ 
			get { return m_BillStatusAttributeName; }
			set { m_BillStatusAttributeName = value; }
		}
		/// <summary>
		/// 新状态值
		/// </summary>
		public String NewStateValue
		{
			get { return m_NewStateValue; }
			set
			{
				// A state code must be exactly one character. For example, "1" is accepted, while
				// "" or "10" throws. The map in StateNames is also keyed by a single char.
				if (string.IsNullOrEmpty(value) || value.Length > 1)
					throw new CysaRelException(BRIRITOR.Common.ExceptionType.InvalidInput, "新建状态值参数无效!");
				m_NewStateValue = value;
			}
		}
		/// <summary>
		/// 暂存状态值
		/// </summary>
		public String TempSaveStateValue
		{ 
			get
			{
				// Read-time check: the getter throws if the stored code is null or empty.
				if (string.IsNullOrEmpty(m_TempSaveStatus))
					throw new CysaRelException("配置信息错误", "暂存状态值配置无效!");

				return m_TempSaveStatus;
			}
		}
		/// <summary>
		/// 已删除状态值
		/// </summary>
		public String DeleteStateValue
		{ 
			get { return m_DeleteStateValue; }
			set
			{
				// Same one-character rule as NewStateValue. Once set, the property can never go
				// back to empty through this setter.
				if (string.IsNullOrEmpty(value) || value.Length > 1)
					throw new CysaRelException(BRIRITOR.Common.ExceptionType.InvalidInput, "新建状态值参数无效!");
				m_DeleteStateValue = value;
			}
		}
		/// <summary>
		/// 禁止编辑状态值，以分号（;）分隔多个状态值
		/// </summary>
		public String ForbiddenStateValues { get; set; }
        /// <summary>
        /// 状态名称字典。Key-状态值，Value-对应名称
        /// </summary>
		public Dictionary<char, string> StateNames
		{
			get
			{
				// No default map is built, so a caller must assign StateNames before any read, or
				// every read throws. Assigning null is allowed and only fails at the next read.
				if (m_StateNames == null)
					throw new CysaRelException("配置信息错误", "单据状态值和状态名称对应规则未定义!");

				return m_StateNames;
			}
			set { m_StateNames = value; }
		}

        /// <summary>
        /// 已删除状态操作提示
        /// </summary>
		public String DeleteStateHint { get; set; }
        /// <summary>
        /// 禁止编辑状态值对应的操作提示。键-状态值，值-对应提示
        /// </summary>
		public Dictionary<string, string> ForbiddenStateHints { get; set; }
        /// <summary>
        /// 单据编号生成方式
        /// </summary>
        public CodeCreateTypes CodeCreateType { get; set; }
        /// <summary>
        /// 本地单号字段名称
        /// </summary>
		public string LocalCodeFieldName
		{
			get
			{
				// The setter accepts anything, and the getter rejects null or empty. The failure
				// appears where the name is first used, not where it was configured.
				if (string.IsNullOrEmpty(m_LocalCodeFieldName))
					throw new CysaRelException("配置信息错误", "本地单号唯一性字段未指定!");

				return m_LocalCodeFieldName;
			}
			set { m_LocalCodeFieldName = value; }
		}
		/// <summary>
		/// 本地单号属性名
		/// </summary>
		public string LocalCodeAttributeName
		{
			get
			{
				// Same read-time rule as LocalCodeFieldName, and it throws the same message.
				if (string.IsNullOrEmpty(m_LocalCodeAttributeName))
					throw new CysaRelException("配置信息错误", "本地单号唯一性字段未指定!");

				return m_LocalCodeAttributeName;
			}
			set { m_LocalCodeAttributeName = value; }
		}

        /// <summary>
        /// 业务单号属性名
        /// </summary>
        public String BizCodeAttributeName { get; set; }
        /// <summary>
        /// 业务单号标题名
        /// </summary>
        public String BizCodeTitle
        {
            get
            {
                return this.m_BizCodeTitle;
            }
            set
            {
                this.m_BizCodeTitle = value;
            }
        }
        /// <summary>
        /// 本地单号标题名
        /// </summary>
        public String LocalCodeTitle
        {
            get
            {
                return this.m_LocalCodeTitle;
            }
            set
            {
                this.m_LocalCodeTitle = value;
            }
        }

        private string m_LocalCodeFieldName;
		private string m_LocalCodeAttributeName;
        private string m_BillStatusAttributeName;
		private string m_TempSaveStatus;
		private string m_NewStateValue;
		private string m_DeleteStateValue;
		private Dictionary<char, string> m_StateNames;
		private string m_BizCodeTitle;
		private string m_LocalCodeTitle;
		private string m_DeleteAskHint;

        /// <summary>
        /// Defaults to the resource text set in the constructor. Any value, null included, can
        /// replace it.
        /// </summary>
        public string DeleteAskHint
        {
            get
            {
                return this.m_DeleteAskHint;
            }
            set
            {
                this.m_DeleteAskHint = value;
            }
        }
    }
}
