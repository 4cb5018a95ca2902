/*
 * Turns a template name into per-control settings and sends validation, config-reset, attribute
 * and query-form requests to handlers registered under a key taken from that name. Both config
 * readers split the name on underscores, use its first part to fetch the module's control list
 * from BControlManage, and copy each entry into a new MControlConfig. The four handler tables are
 * created lazily on first registration and keep only the first handler added for a key. Until a
 * table holds a matching key, its caller gets true, null or no change.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.CysaRel.Forms.EnterControl;
using BRIRITOR.DynamicUI.BizModel;
using BRIRITOR.DynamicUI;
using BRIRITOR.Common;
using System.Data;
using BRIRITOR.DynamicUI.Template.Model;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.DynamicForm
{
    /// <summary>
    /// 录入控件业务组件
    /// </summary>
    class BBizControlManage:BDynamicAbstract
    {
        //数据验证事件方法信息
        private Dictionary<string, DataCheckEventHandle> m_ValidateMethods;
        /// <summary>
        /// 返回模板所有控件的预设定信息
        /// </summary>
        /// <param name="templateName"></param>
        /// <returns></returns>
        public List<MControlConfig> GetControlConfigList(string templateName)
        {
            // A null or empty name means the template has no preset settings, so null is returned
            // rather than an empty list.
            if (string.IsNullOrEmpty(templateName)) return null;
            string[] names = templateName.Split('_');
            // At least two underscore-separated parts are required; a name with none, such as
            // "ABC", is reported as a data error instead of being read.
            if (names.Length < 2)
                throw new CysaRelException(Resources.H_2081, ExceptionType.DataError);
            // A second part of "0" turns preset settings off: "ABC_0" returns null, while "ABC_1"
            // goes on to the lookup.
            if (names[1] == "0") return null;
            // With exactly three parts, the third must be "1": "ABC_1_2" returns null and
            // "ABC_1_1" continues.
            if (names.Length == 3 && names[2] != "1")
                return null;
            MControlModule myModule = BControlManage.Instance.GetModuleControlInfo(names[0]);
            if (myModule == null || myModule.Items == null) return null;
            List<MControlConfig> config = new List<MControlConfig>();
            foreach (MUserControlInfo i in myModule.Items)
            {
                MControlConfig myModel = new MControlConfig();
                myModel.ControlName = i.ControlName;
                myModel.Hint = i.Hint;
                myModel.MaxLength = i.MaxLength;
                myModel.MustInput = i.IsMustInput;
                // A control that is not enabled is passed on as read-only.
                myModel.ReadOnly = !i.IsEnable;
                myModel.BindTableName = i.TableName;

                config.Add(myModel);
            }
            return config;
        }

        /// <summary>
        /// 返回模板所有控件的预设定信息
        /// </summary>
        /// <param name="templateName"></param>
        /// <returns></returns>
        public List<MControlConfig> ReadControlConfigByState(string templateName, string stateValue)
        {
            if (string.IsNullOrEmpty(templateName)) return null;
            string[] names = templateName.Split('_');
            if (names.Length < 2)
                throw new CysaRelException(Resources.H_2081, ExceptionType.DataError);
            // Same name rules as GetControlConfigList, except that no third part is checked.
            if (names[1] == "0") return null;
            // The "State_" argument makes this a separate lookup from the one in
            // GetControlConfigList, keyed by the same first part of the name.
            MControlModule myModule = BControlManage.Instance.GetModuleControlInfo(names[0], "State_");
            if (myModule == null || myModule.Items == null) return null;
            List<MControlConfig> config = new List<MControlConfig>();
            // Only the name, must-input and read-only flags are copied here; hint, length and
            // table binding stay at their defaults.
            foreach (MUserControlInfo i in myModule.Items)
            {
                MControlConfig myModel = new MControlConfig();
                myModel.ControlName = i.ControlName;
                myModel.MustInput = i.IsMustInput;
                myModel.ReadOnly = !i.IsEnable;
                config.Add(myModel);
            }
            return config;
        }

        #region 数据验证
        /// <summary>
        /// 注册一个控件数据验证方法
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="myMethod"></param>
        public void RegisterValidate(string systemId, DataCheckEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ParamError, "模块标识为空无法注册验证方法。");
            if (m_ValidateMethods == null)
                m_ValidateMethods = new Dictionary<string, DataCheckEventHandle>();
            // The first handler registered for a system id is kept; a later one for the same id is
            // ignored without error.
            if (!m_ValidateMethods.ContainsKey(systemId))
                m_ValidateMethods.Add(systemId, myMethod);
        }
        /// <summary>
        /// 校验控件值
        /// </summary>
        /// <param name="templateName">模板名称</param>
        /// <param name="sourceId">控件标识</param>
        /// <param name="msg">错误信息</param>
        /// <param name="myRow">行数据</param>
        /// <returns>返回校验状态</returns>
        public bool ValidateControlValue(string templateName, string sourceId, string msg, DataRow myRow)
        {
            // With no handlers, or with no name or control id, the value counts as valid, so
            // validation only fails when a handler says so.
            if (m_ValidateMethods == null) return true;
            if (string.IsNullOrEmpty(templateName) || string.IsNullOrEmpty(sourceId)) return true;
            // Handlers are looked up by the system id GetSystemId derives from the template name,
            // not by the full name.
            string systemType = this.GetSystemId(templateName); 
            if(!m_ValidateMethods.ContainsKey(systemType)) return true;
            DataCheckEventHandle myChecker = m_ValidateMethods[systemType];
            // The handler's bool result is returned unchanged.
            bool result = myChecker(templateName, sourceId, msg, myRow);
            return result;
        }
        #endregion

        //重置每次打开单据模板时的控件初始化信息索引名称
        private Dictionary<string, ControlConfigEventHandle> m_ControlConfigMethods;
        #region 重置控件预设定信息
        /// <summary>
        /// 注册一个重置控件预设定信息方法
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="myMethod"></param>
        public void RegisterResetControlConfig(string systemId, ControlConfigEventHandle myMethod)
        {
            if (string.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ParamError, "模块标识为空无法注册验证方法。");
            if (m_ControlConfigMethods == null)
                m_ControlConfigMethods = new Dictionary<string, ControlConfigEventHandle>();
            if (!m_ControlConfigMethods.ContainsKey(systemId))
                m_ControlConfigMethods.Add(systemId, myMethod);
        }
        /// <summary>
        /// 重置控件预设定信息
        /// </summary>
        public void ResetControlConfig(string templateName, string tableName,
            string fieldName, object myTag, ref MControlInfo myConfig)
        {
            // If no handler is found, myConfig is left exactly as the caller passed it.
            if (m_ControlConfigMethods == null) return;
            string systemType = this.GetSystemId(templateName);
            if (!m_ControlConfigMethods.ContainsKey(systemType)) return;
            ControlConfigEventHandle myChecker = m_ControlConfigMethods[systemType];
            // Passed by ref, so the handler may edit the config or put a different object in its
            // place.
            myChecker(templateName, tableName, fieldName, myTag,ref myConfig);
        }
        #endregion

        #region 重置控件附加属性
        //重置控件附加属性索引
        private Dictionary<string, ReadAttributeEventHandle> m_AttributeMethods;
        /// <summary>
        /// 注册一个读取控件附加属性方法
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="myMethod"></param>
        public void RegisterAttribute(string systemId, ReadAttributeEventHandle myMethod)
        {
            
            // Unlike the validation and reset registrations, this one does not reject an empty id
            // before adding it.
            if (m_AttributeMethods == null)
                m_AttributeMethods = new Dictionary<string, ReadAttributeEventHandle>();
            // As in the other register methods, the first handler for an id wins.
            if (!m_AttributeMethods.ContainsKey(systemId))
                m_AttributeMethods.Add(systemId, myMethod);
        }
        /// <summary>
        /// 读取控件附加属性
        /// </summary>
        public List<MAttributeInfo> GetControlAttributes(string templateName,string tableName, string fieldName)
        {
            // Null, not an empty list, tells the caller no attribute handler applies to this
            // template.
            if (m_AttributeMethods == null || string.IsNullOrEmpty(templateName)) return null;
            string systemType = this.GetSystemId(templateName) ;
            if (!m_AttributeMethods.ContainsKey(systemType)) return null;
            ReadAttributeEventHandle myChecker = m_AttributeMethods[systemType];
            List<MAttributeInfo> result = myChecker(templateName, tableName, fieldName);
            return result;
        }
        #endregion

        #region 设置动态查询条件
        /// <summary>
        /// 查询条件索引名称
        /// </summary>
        private Dictionary<string, ReadQueryFormConfig> m_QueryConfigMethods;
        /// <summary>
        /// 注册查询条件控件信息
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="myMethod"></param>
        public void RegisterQueryFormConfig(string systemId, ReadQueryFormConfig myMethod)
        {

            if (m_QueryConfigMethods == null)
                m_QueryConfigMethods = new Dictionary<string, ReadQueryFormConfig>();
            // First registration for an id is kept; repeats are ignored.
            if (!m_QueryConfigMethods.ContainsKey(systemId))
                m_QueryConfigMethods.Add(systemId, myMethod);
        }
        /// <summary>
        /// 读取所有查询条件的多语言信息
        /// </summary>
        /// <param name="templateName"></param>
        /// <returns></returns>
        public MQueryFormConfig GetQueryFormConfig(string templateName)
        {
            if (m_QueryConfigMethods == null || string.IsNullOrEmpty(templateName)) return null;
            ReadQueryFormConfig myReader = null;
            //优先按照模块标识查询
            string moduleId = this.GetModuleId(templateName);
            // A handler registered under the module id wins; the system-id handler is used only
            // when none is found for the module.
            if (m_QueryConfigMethods.ContainsKey(moduleId))
                myReader = m_QueryConfigMethods[moduleId];
            //按照系统标识查询
            else
            {
                string systemId = this.GetSystemId(templateName);
                if (m_QueryConfigMethods.ContainsKey(systemId))
                    myReader = m_QueryConfigMethods[systemId];
            }
            // With neither key registered the result is null.
            if (myReader == null) return null;
            // The module id is passed even when the handler was found under the system id, so the
            // handler can still tell modules apart.
            MQueryFormConfig result = myReader(templateName, moduleId);
            return result;

        }
        #endregion
    }
}
