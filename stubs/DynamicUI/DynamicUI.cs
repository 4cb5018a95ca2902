// Stand-in for the dynamic-form UI engine BRIRITOR.DynamicUI (an outside assembly that is not here):
// only the members that BRIRITOR.CysaRel.Forms calls. The engine's hooks are held so the forms can register
// them; it lays out no form from a template (a template form opened through it has no fields).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.DynamicUI.BizModel;
using BRIRITOR.DynamicUI.Template.Model;
using BRIRITOR.DynamicUI.UIModel;
using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.DynamicUI
{
    public delegate string VersionEventHandle();
    public delegate void FunctionClickEventHandle(MBizFunction sender);
    public delegate List<MFunctionDefine> CreateMenuEventHandle(string templateName, string functionId);
    public delegate Image ReadImageEventHandle(string templateName, string imageName);
    public delegate bool CheckedEventHandle(string templateName, string functionName, string functionId);
    public delegate void SaveCheckedEventHandle(string templateName, string functionName, string functionId, bool isChecked);
    public delegate void ButtonStateEventHandler(string templateName, MFunctionDefine myDefine, object sender);
    public delegate string SelecteFunTemplateEventHandler(string templateName, string funTemplateName);
    public delegate DataGridViewStyleConfig GridStyleEventHandle(string templateName, string soureId, out string valueMember, out string displayMember);
    public delegate DataTable TableEventHandle(string templateName, string soureId, out string valueMember, out string displayMember);
    public delegate DataGridViewStyleConfig LinkageGridSourceEventHandle(string templateName, string soureId, DataRow linkageValue, out string valueMember, out string displayMember);
    public delegate DataTable LinkageSourceEventHandle(string templateName, string soureId, DataRow linkageValue, out string valueMember, out string displayMember);
    public delegate DataGridViewStyleConfig TextDialogSourceEventHandle(string templateName, string soureId, string searchValue, out string valueMember);
    public delegate DataRowView SourceEventHandler(string templateName, string eventId, string primaryId, out bool isRefreshSource);
    public delegate DataTable TreeComboBoxSourceEventHandler(string templateName, string soureId, out string valueMember, out string displayMember, out string codeMember);
    public delegate void ValueChangedEventHandler(string templateName, string soureId, DataRowView selectedRow);
    public delegate MDefaultDate ReadDateDefaultEventHandle(string templateName);
    public delegate void UpdateDateDefaultEventHandle(MDefaultDate model);
    public delegate List<MControlConfig> ReadControlConfigEventHandle(string templateName);
    public delegate List<MControlConfig> ReadStateControlConfigEventHandle(string templateName, string stateValue);
    public delegate bool DataCheckEventHandle(string templateName, string sourceId, string msg, DataRow myRow);
    public delegate List<MAttributeInfo> ReadAttributeEventHandle(string templateName, string tableName, string fieldName);
    public delegate void ControlConfigEventHandle(string templateName, string tableName, string fieldName, object myTag, ref MControlInfo myConfig);
    public delegate MQueryFormConfig ReadQueryConfigrEventHandler(string templateName);
    public delegate MValidateResult BizValidateEventHandle(MDataEventArgs e);
    public delegate void DataSavingEventHandler(MSavingEventArgs e);
    public delegate string SaveComplateEventHandle(MDataEventArgs e);
    public delegate void DataEventHandler(MDataEventArgs e);
    public delegate void DataSubmitEventHandler(MDataSubmitArgs e);
    public delegate string ReadAttachementEventHandle(MAttachment sender);
    public delegate string UpdateAttachementEventHandle(MAttachment sender);
    public delegate void DeleteAttachmentEventHandle(string templateName, string pickupCode);

    /// <summary>The engine's settings and hooks.</summary>
    public static class UIEngineConfig
    {
        public static IDataHelper DbHelper { get; set; }
        public static VersionEventHandle OnReadAssemblyVersion { get; set; }
        public static FunctionClickEventHandle OnClickCustomFunction { get; set; }
        public static CreateMenuEventHandle CreateSubMenu { get; set; }
        public static ReadImageEventHandle ReadFunctionImage { get; set; }
        public static CheckedEventHandle ReadCheckedState { get; set; }
        public static SaveCheckedEventHandle SetCheckedState { get; set; }
        public static ButtonStateEventHandler OnResetButtonState { get; set; }
        public static SelecteFunTemplateEventHandler ReadFunTemplateName { get; set; }
        public static GridStyleEventHandle OnReadComboboxGridSource { get; set; }
        public static TableEventHandle OnReadComboboxSource { get; set; }
        public static LinkageGridSourceEventHandle OnReadLinkageGridSource { get; set; }
        public static LinkageSourceEventHandle OnReadLinkageSource { get; set; }
        public static TextDialogSourceEventHandle OnReadDialogSource { get; set; }
        public static SourceEventHandler OnShowSourceDialogForm { get; set; }
        public static TreeComboBoxSourceEventHandler OnReadTreeComboBoxSource { get; set; }
        public static ValueChangedEventHandler OnComboBoxGridValueChanged { get; set; }
        public static ReadDateDefaultEventHandle OnReadDateDefault { get; set; }
        public static UpdateDateDefaultEventHandle UpdateDateDefault { get; set; }
        public static TableEventHandle OnReadStateSource { get; set; }
        public static ReadControlConfigEventHandle OnReadControlConfig { get; set; }
        public static DataCheckEventHandle OnBizDataCheck { get; set; }
        public static ReadAttributeEventHandle ReadControlAttributes { get; set; }
        public static BizValidateEventHandle BeforeLoadDataValidate { get; set; }
        public static ReadStateControlConfigEventHandle OnChangeControlStateValue { get; set; }
        public static ControlConfigEventHandle ResetControlConfig { get; set; }
        public static ReadQueryConfigrEventHandler ReadQueryFormConfig { get; set; }
        public static DataSavingEventHandler BeforeSaveData { get; set; }
        public static SaveComplateEventHandle AfterSaveData { get; set; }
        public static DataEventHandler BeforeAddData { get; set; }
        public static DataSavingEventHandler BeforeDeleteData { get; set; }
        public static DataEventHandler BeforeLoadCopyData { get; set; }
        public static DataEventHandler AfterDeleteData { get; set; }
        public static DataSubmitEventHandler AfterSubmitUpdated { get; set; }
        public static ReadAttachementEventHandle OnReadAttachment { get; set; }
        public static UpdateAttachementEventHandle OnUpdateAttachment { get; set; }
        public static DeleteAttachmentEventHandle OnDeleteAttachment { get; set; }

        /// <summary>Drops the templates the engine has read.</summary>
        public static void ClearCache()
        {
        }
    }

    /// <summary>A form the engine builds from a template.</summary>
    public interface IDynamicForm
    {
        DialogResult DialogResult { get; }
        object SelectedValue { get; }
        DialogResult ShowDialog();
    }

    /// <summary>The engine over one template file.</summary>
    public class InterfaceEngine
    {
        /// <summary>
        /// In this stub the constructor keeps neither argument, so no template file is opened or
        /// read, and every later call works the same whatever path or name was given.
        /// </summary>
        public InterfaceEngine(string templatePath, string templateName)
        {
        }

        /// <summary>
        /// Each call returns a new, empty TemplateForm whatever templateName, primaryId and
        /// myParams hold. ShowDialog and DialogResult come from the WinForms Form base class, so
        /// the dialog opens with no fields. Closing it with the window's close box gives
        /// DialogResult.Cancel.
        /// </summary>
        public IDynamicForm CreatedByRJTemplate(string templateName, string primaryId, object myParams)
        {
            return new TemplateForm();
        }

        private class TemplateForm : Form, IDynamicForm
        {
            /// <summary>
            /// Fixed at null in this stub, so a caller that reads the picked value after ShowDialog
            /// gets null even when the dialog ends with OK.
            /// </summary>
            public object SelectedValue { get { return null; } }
        }
    }
}

namespace BRIRITOR.DynamicUI.UIModel
{
    /// <summary>The default dates of a query form.</summary>
    public class MDefaultDate
    {
        public string TemplateName { get; set; }
        /// <summary>The date range, in the caller's own enum.</summary>
        public dynamic DataRange { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsAutoMemory { get; set; }
    }
}

namespace BRIRITOR.DynamicUI.Template.Model
{
    public class MControlConfig
    {
        public string ControlName { get; set; }
        public string Hint { get; set; }
        public int MaxLength { get; set; }
        public bool MustInput { get; set; }
        public bool ReadOnly { get; set; }
        public string BindTableName { get; set; }
    }

    public class MControlInfo
    {
    }

    public class MAttributeInfo
    {
    }

    public class MFunctionDefine
    {
        /// <summary>
        /// Only templateName is kept here. functionType is dropped, and functionId is not copied to
        /// FunctionId, which stays null until a caller sets it.
        /// </summary>
        public MFunctionDefine(string templateName, string functionType, string functionId)
        {
            TemplateName = templateName;
        }

        public string TemplateName { get; private set; }
        public string FunctionId { get; set; }
        public string FunctionName { get; set; }
        public string Title { get; set; }
    }
}

namespace BRIRITOR.DynamicUI.BizModel
{
    public enum FollowOperates
    {
        None,
        Refresh
    }

    public enum ValidateTypes
    {
        Send,
        Receive
    }

    public class MQueryFormConfig
    {
    }

    public class MBizFunction
    {
        public string TemplateName { get; set; }
        public string FunctionId { get; set; }
        public string FunctionName { get; set; }
        public FollowOperates FollowOperate { get; set; }
        public Form Owner { get; set; }
        public object BindControl { get; set; }
        public bool IsSaved { get; set; }
        public Dictionary<string, DataTable> Source { get; set; }

        /// <summary>
        /// Ignores the bytes it is given, so nothing is loaded into this object.
        /// </summary>
        public void LoadData(byte[] templateBody)
        {
        }

        /// <summary>
        /// Always an empty array. A function serialized here and passed back to LoadData therefore
        /// carries none of its settings.
        /// </summary>
        public byte[] ToSerializable()
        {
            return new byte[0];
        }

        public void AppendSubMenu(ToolStripMenuItem myMenu, MFunctionDefine myFunction)
        {
        }
    }

    /// <summary>The bill data a dynamic form holds.</summary>
    public interface IBizDataSource
    {
        string GetBizPrimaryId(out string localCode);
    }

    public class MDataEventArgs : EventArgs
    {
        public string TemplateName { get; set; }
        public IBizDataSource Source { get; set; }
    }

    public class MSavingEventArgs : MDataEventArgs
    {
    }

    public class MDataSubmitArgs : EventArgs
    {
        public string TableName { get; set; }
        public bool IsSaveToXml { get; set; }
        public bool AutoModifyTime { get; set; }
        public List<MUpdateScript> ChangedXmlAttachments { get; set; }

        /// <summary>
        /// Always false in this stub, so a submit handler that checks for changes sees none.
        /// </summary>
        public bool IsChanged()
        {
            return false;
        }

        /// <summary>
        /// Always an empty list, so no deletions reach a submit handler.
        /// </summary>
        public List<string> GetDeletePrimaryIds()
        {
            return new List<string>();
        }
    }

    /// <summary>The tables the engine keeps in XML.</summary>
    public abstract class AbstractTableXml
    {
        public const string AttachmentTableName = "Sys_Attachment";
    }

    public class MUpdateScript
    {
        public string PrimaryId { get; set; }
        public BRIRITOR.Common.DBUtility.RJEntity.RecordStates RecordState { get; set; }
    }

    public class MValidateResult
    {
    }

    public class MAttachment
    {
        public string PrimaryId { get; set; }
        public string PickupCode { get; set; }
        public string FileName { get; set; }
        public byte[] Body { get; set; }
    }
}
