/*
 * Routes dynamic form data source requests to callbacks registered per system. Each kind of
 * request has its own dictionary, keyed by system id. Register methods store a callback for a key.
 * Create methods take the system id from the template name, look up the callback and invoke it,
 * passing the template name and source id through. When no callback is found, they return null
 * with empty out values. The dictionaries are created lazily on either path. For a callback to be
 * reached, it must be registered on the same instance, under the two-character system id that
 * GetSystemId derives.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.BizComm.Storage;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.DynamicUI;
using BRIRITOR.DynamicUI.UIModel;

using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.CysaRel.Forms.DynamicForm
{
    /// <summary>
    /// 动态模板的事件处理。
    /// </summary>
    class BSourceManage : BDynamicAbstract
    {
        /// <summary>
        /// 用于存增强型下拉列表数据源的创建事件。
        /// </summary>
        private Dictionary<string, GridStyleEventHandle> m_GridComboBoxMethods;
        /// <summary>
        /// 用于存下拉列表数据源的创建事件。
        /// </summary>
        private Dictionary<string, TableEventHandle> m_ComboBoxMethods;
        /// <summary>
        /// 联动的增强型下拉列表源。
        /// </summary>
        private Dictionary<string, LinkageGridSourceEventHandle> m_LinkageGridComboBoxMethods;
        /// <summary>
        /// 增强型下拉列表源。
        /// </summary>
        private Dictionary<string, LinkageSourceEventHandle> m_LinkageComboBoxMethods;
        /// <summary>
        /// 文本对话框的数据源。
        /// </summary>
        private Dictionary<string, TextDialogSourceEventHandle> m_TextDialogMethods;
        /// <summary>
        /// 用于存状态数据源。
        /// </summary>
        private Dictionary<string, TableEventHandle> m_StateSourceMethods;
        /// <summary>
        /// 用于存绑定数据源的类型创建事件。
        /// </summary>
        private Dictionary<string, SourceEventHandler> m_BindSourceMethods;
        /// <summary>
        /// 用于存自定义的树形下拉列表数据源类型创建事件。
        /// </summary>
        private Dictionary<string, TreeComboBoxSourceEventHandler> m_TreeComboBoxSourceCreators;
        /// <summary>
        /// 从下拉列表中选择的值发生改变后，触发的事件。
        /// </summary>
        private Dictionary<string, ValueChangedEventHandler> m_ValueChangedMethods;

        /// <summary>
        /// 注册增强型下拉列表数据源的创建方法。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterGridComboBoxSource(string systemId, GridStyleEventHandle myMethod)
        {
            // Created on first use, so registering works before any lookup has happened.
            if (m_GridComboBoxMethods == null)
                m_GridComboBoxMethods = new Dictionary<string, GridStyleEventHandle>();
            // The first registration for a system id wins, and later ones for the same key are
            // silently ignored. The key must be the two-character system id, or lookups will never
            // match it.
            if (!m_GridComboBoxMethods.ContainsKey(systemId))
                m_GridComboBoxMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="templateName">动态模板名称。</param>
        /// <param name="soureId">数据源灵活编号。</param>
        /// <param name="valueMember">返回实际的属性Id是什么。</param>
        /// <param name="displayMember">返回界面需要显示的名称属性Id是什么。</param>
        /// <returns>创建好的数据对象列表。</returns>
        public DataGridViewStyleConfig CreateGridComboBoxSource(string templateName, string soureId, out string valueMember, out string displayMember)
        {
            // Created here too, so a lookup before any registration finds nothing instead of
            // failing on a null dictionary.
            if (m_GridComboBoxMethods == null)
                m_GridComboBoxMethods = new Dictionary<string, GridStyleEventHandle>();
            // Template "AB12_Query" resolves to key "AB". A name without an underscore, or with a
            // first segment under two characters, throws before any lookup.
            string systemId = GetSystemId(templateName);
            GridStyleEventHandle handle = null;
            if (m_GridComboBoxMethods.ContainsKey(systemId))
                handle = m_GridComboBoxMethods[systemId];
            DataGridViewStyleConfig outSource = null;
            // A registered null delegate counts the same as no registration.
            if (handle != null)
                outSource = handle(templateName, soureId, out valueMember, out displayMember);
            else
            {
                // Out parameters must be assigned on every path, so empty strings are returned
                // along with a null source.
                valueMember = String.Empty;
                displayMember = String.Empty;
            }
            return outSource;
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterComboBoxSource(string systemId, TableEventHandle myMethod)
        {
            if (m_ComboBoxMethods == null)
                m_ComboBoxMethods = new Dictionary<string, TableEventHandle>();
            // Duplicate keys are ignored. Only the first callback registered for a system id is
            // kept.
            if (!m_ComboBoxMethods.ContainsKey(systemId))
                m_ComboBoxMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="templateName">动态模板名称。</param>
        /// <param name="soureId">数据源灵活编号。</param>
        /// <param name="valueMember">返回实际的属性Id是什么。</param>
        /// <param name="displayMember">返回界面需要显示的名称属性Id是什么。</param>
        /// <returns>创建好的数据对象列表。</returns>
        public DataTable CreateComboBoxSource(string templateName, string soureId, out string valueMember, out string displayMember)
        {
            if (m_ComboBoxMethods == null)
                m_ComboBoxMethods = new Dictionary<string, TableEventHandle>();
            // The lookup key comes from the template name, so every template whose first segment
            // starts with the same two characters shares one callback.
            string systemId = GetSystemId(templateName);
            TableEventHandle handle = null;
            if (m_ComboBoxMethods.ContainsKey(systemId))
                handle = m_ComboBoxMethods[systemId];
            DataTable outSource = null;
            // When no callback is found, the caller gets a null DataTable and empty member names.
            // It should check for null before binding.
            if (handle != null)
                outSource = handle(templateName, soureId, out valueMember, out displayMember);
            else
            {
                valueMember = String.Empty;
                displayMember = String.Empty;
            }
            return outSource;
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterLinkageGridComboBoxSource(string systemId, LinkageGridSourceEventHandle myMethod)
        {
            if (m_LinkageGridComboBoxMethods == null)
                m_LinkageGridComboBoxMethods = new Dictionary<string, LinkageGridSourceEventHandle>();
            // The first registration per system id is kept and later ones are dropped.
            if (!m_LinkageGridComboBoxMethods.ContainsKey(systemId))
                m_LinkageGridComboBoxMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="templateName">动态模板名称。</param>
        /// <param name="soureId">数据源灵活编号。</param>
        /// <param name="valueMember">返回实际的属性Id是什么。</param>
        /// <param name="displayMember">返回界面需要显示的名称属性Id是什么。</param>
        /// <returns>创建好的数据对象列表。</returns>
        public DataGridViewStyleConfig CreateLinkageGridComboBoxSource(string templateName, string soureId, DataRow linkageValue, out string valueMember, out string displayMember)
        {
            if (m_LinkageGridComboBoxMethods == null)
                m_LinkageGridComboBoxMethods = new Dictionary<string, LinkageGridSourceEventHandle>();
            // The key is derived exactly as in the non-linkage methods. Only the delegate type and
            // the extra row argument differ.
            string systemId = GetSystemId(templateName);
            LinkageGridSourceEventHandle handle = null;
            if (m_LinkageGridComboBoxMethods.ContainsKey(systemId))
                handle = m_LinkageGridComboBoxMethods[systemId];
            DataGridViewStyleConfig outSource = null;
            // The linked row is passed to the callback unchanged, so it can filter its results by
            // the value chosen in the related control.
            if (handle != null)
                outSource = handle(templateName, soureId, linkageValue, out valueMember, out displayMember);
            else
            {
                valueMember = String.Empty;
                displayMember = String.Empty;
            }
            return outSource;
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterLinkageComboBoxSource(string systemId, LinkageSourceEventHandle myMethod)
        {
            if (m_LinkageComboBoxMethods == null)
                m_LinkageComboBoxMethods = new Dictionary<string, LinkageSourceEventHandle>();
            // A key that is already present keeps its existing callback.
            if (!m_LinkageComboBoxMethods.ContainsKey(systemId))
                m_LinkageComboBoxMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="templateName">动态模板名称。</param>
        /// <param name="soureId">数据源灵活编号。</param>
        /// <param name="valueMember">返回实际的属性Id是什么。</param>
        /// <param name="displayMember">返回界面需要显示的名称属性Id是什么。</param>
        /// <returns>创建好的数据对象列表。</returns>
        public DataTable CreateLinkageComboBoxSource(string templateName, string soureId, DataRow linkageValue, out string valueMember, out string displayMember)
        {
            if (m_LinkageComboBoxMethods == null)
                m_LinkageComboBoxMethods = new Dictionary<string, LinkageSourceEventHandle>();
            // Throws for a malformed template name even when nothing is registered.
            string systemId = GetSystemId(templateName);
            LinkageSourceEventHandle handle = null;
            if (m_LinkageComboBoxMethods.ContainsKey(systemId))
                handle = m_LinkageComboBoxMethods[systemId];
            DataTable outSource = null;
            // With no callback, linkageValue is never read. The result is null with empty member
            // names.
            if (handle != null)
                outSource = handle(templateName, soureId, linkageValue, out valueMember, out displayMember);
            else
            {
                valueMember = String.Empty;
                displayMember = String.Empty;
            }
            return outSource;
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterTextDialogSource(string systemId, TextDialogSourceEventHandle myMethod)
        {
            if (m_TextDialogMethods == null)
                m_TextDialogMethods = new Dictionary<string, TextDialogSourceEventHandle>();
            // Only the first registration per system id is kept.
            if (!m_TextDialogMethods.ContainsKey(systemId))
                m_TextDialogMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="templateName">动态模板名称。</param>
        /// <param name="soureId">数据源灵活编号。</param>
        /// <param name="valueMember">返回实际的属性Id是什么。</param>
        /// <returns>创建好的数据对象列表。</returns>
        public DataGridViewStyleConfig CreateTextDialogSource(string templateName, string soureId, string searchValue, out string valueMember)
        {
            if (m_TextDialogMethods == null)
                m_TextDialogMethods = new Dictionary<string, TextDialogSourceEventHandle>();
            // Template "AB12_Query" looks up key "AB" here as well.
            string systemId = GetSystemId(templateName);
            TextDialogSourceEventHandle handle = null;
            if (m_TextDialogMethods.ContainsKey(systemId))
                handle = m_TextDialogMethods[systemId];
            DataGridViewStyleConfig outSource = null;
            // The search text is passed through to the callback. Only a value member comes back,
            // and there is no display member.
            if (handle != null)
                outSource = handle(templateName, soureId, searchValue, out valueMember);
            else
            {
                // Only one out parameter exists here, so only valueMember needs a default.
                valueMember = String.Empty;
            }
            return outSource;
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterStateSource(string systemId, TableEventHandle myMethod)
        {
            if (m_StateSourceMethods == null)
                m_StateSourceMethods = new Dictionary<string, TableEventHandle>();
            // Uses its own dictionary, separate from the plain combo box sources, so state sources
            // and combo box sources can have different callbacks under the same system id.
            if (!m_StateSourceMethods.ContainsKey(systemId))
                m_StateSourceMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="templateName">动态模板名称。</param>
        /// <param name="soureId">数据源灵活编号。</param>
        /// <param name="valueMember">返回实际的属性Id是什么。</param>
        /// <param name="displayMember">返回界面需要显示的名称属性Id是什么。</param>
        /// <returns>创建好的数据对象列表。</returns>
        public DataTable CreateStateSource(string templateName, string soureId, out string valueMember, out string displayMember)
        {
            if (m_StateSourceMethods == null)
                m_StateSourceMethods = new Dictionary<string, TableEventHandle>();
            // The key comes from the template name. A malformed name throws before the lookup.
            string systemId = GetSystemId(templateName);
            TableEventHandle handle = null;
            if (m_StateSourceMethods.ContainsKey(systemId))
                handle = m_StateSourceMethods[systemId];
            DataTable outSource = null;
            // With no callback, the caller gets a null table and empty member names.
            if (handle != null)
                outSource = handle(templateName, soureId, out valueMember, out displayMember);
            else
            {
                valueMember = String.Empty;
                displayMember = String.Empty;
            }
            return outSource;
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterSettingSourceForm(string systemId, SourceEventHandler myMethod)
        {
            if (m_BindSourceMethods == null)
                m_BindSourceMethods = new Dictionary<string, SourceEventHandler>();
            // The first callback per system id is kept and later ones are ignored.
            if (!m_BindSourceMethods.ContainsKey(systemId))
                m_BindSourceMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 用于特殊的解析。
        /// </summary>
        /// <param name="templateName">模板名称。</param>
        /// <param name="eventId">事件编号。</param>
        /// <param name="primaryId">指定Id。</param>
        /// <param name="isRefreshSource">是否要刷新缓存数据。</param>
        /// <returns>返回解析的对象，由UI进行绑定。</returns>
        public DataRowView CreateSourceSettingForm(string templateName, string eventId, string primaryId, out bool isRefreshSource)
        {
            // Created lazily, so a request before any registration returns null instead of
            // throwing.
            if (m_BindSourceMethods == null)
                m_BindSourceMethods = new Dictionary<string, SourceEventHandler>();
            SourceEventHandler handle = null;
            string systemId = GetSystemId(templateName);
            if (m_BindSourceMethods.ContainsKey(systemId))
                handle = m_BindSourceMethods[systemId];
            // With no callback, isRefreshSource is false, so the caller sees no reason to reload
            // cached data.
            if (handle == null)
            {
                isRefreshSource = false;
                return null;
            }
            else
            {
                // The callback sets isRefreshSource, and its row view is returned unchanged for
                // the UI to bind.
                DataRowView source = handle.Invoke(templateName, eventId, primaryId, out isRefreshSource);
                return source;
            }
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterTreeComboBoxSource(string systemId, TreeComboBoxSourceEventHandler myMethod)
        {
            if (m_TreeComboBoxSourceCreators == null)
                m_TreeComboBoxSourceCreators = new Dictionary<string, TreeComboBoxSourceEventHandler>();
            // Duplicate registrations for one system id are ignored.
            if (!m_TreeComboBoxSourceCreators.ContainsKey(systemId))
                m_TreeComboBoxSourceCreators.Add(systemId, myMethod);
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="templateName">动态模板名称。</param>
        /// <param name="soureId">数据源灵活编号。</param>
        /// <param name="valueMember">返回实际的属性Id是什么。</param>
        /// <param name="displayMember">返回界面需要显示的名称属性Id是什么。</param>
        /// <param name="codeMember">代码属性Id是什么。</param>
        /// <returns>创建好的数据对象列表。</returns>
        public DataTable CreateTreeComboBoxSource(string templateName, string soureId, out string valueMember, out string displayMember, out string codeMember)
        {
            if (m_TreeComboBoxSourceCreators == null)
                m_TreeComboBoxSourceCreators = new Dictionary<string, TreeComboBoxSourceEventHandler>();
            // The key is the first two characters of the template's first segment.
            string systemId = GetSystemId(templateName);
            TreeComboBoxSourceEventHandler handle = null;
            if (m_TreeComboBoxSourceCreators.ContainsKey(systemId))
                handle = m_TreeComboBoxSourceCreators[systemId];

            DataTable outSource = null;
            // Tree sources also return a code member alongside the value and display members.
            if (handle != null)
                outSource = handle(templateName, soureId, out valueMember, out displayMember, out codeMember);
            else
            {
                // All three out parameters get empty strings, as C# requires them to be assigned.
                valueMember = String.Empty;
                displayMember = String.Empty;
                codeMember = String.Empty;
            }
            return outSource;
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="systemId">模块编号。</param>
        /// <param name="myMethod">重新加载数据方法。</param>
        public void RegisterSelectComboBoxGridValue(string systemId, ValueChangedEventHandler myMethod)
        {
            if (m_ValueChangedMethods == null)
                m_ValueChangedMethods = new Dictionary<string, ValueChangedEventHandler>();
            // Keeps only the first handler for each system id.
            if (!m_ValueChangedMethods.ContainsKey(systemId))
                m_ValueChangedMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 事件处理方式。
        /// </summary>
        /// <param name="templateName">动态模板名称。</param>
        /// <param name="soureId">数据源灵活编号。</param>
        /// <param name="selectedRow">当前选中的行数据。</param>
        public void SelectComboBoxGridValue(string templateName, string soureId, DataRowView selectedRow)
        {
            if (m_ValueChangedMethods == null)
                m_ValueChangedMethods = new Dictionary<string, ValueChangedEventHandler>();
            // A malformed template name throws here, even though this method returns nothing.
            string systemId = GetSystemId(templateName);
            ValueChangedEventHandler handle = null;
            if (m_ValueChangedMethods.ContainsKey(systemId))
                handle = m_ValueChangedMethods[systemId];
            // With no handler registered, a selection change does nothing. Nothing is returned, so
            // the caller cannot tell whether a handler ran.
            if (handle != null)
                handle(templateName, soureId, selectedRow);
        }
    }
}
