/*
 * Keeps per-subsystem hook callbacks, keyed by a string id, and runs them at points in a dynamic
 * form's data lifecycle: before save, after save, before delete, after delete, default values,
 * before loading bills and before loading copy data. Each Register method rejects a null or empty
 * id, creates its dictionary on first use, and keeps only the first handler added for an id. Each
 * dispatcher builds its key from the event's TemplateName through GetSystemId; the after-save and
 * after-delete dispatchers try GetModuleId first. A dispatcher does nothing if no handler is
 * registered for the key, so registration must come before the form raises the event.
 * CustomSaveHint runs the after-save hook and then, for BizBill templates, shows a save-hint
 * dialog. WriteChangeData records changed and deleted rows of the submitted table and its XML
 * attachments through DataAccess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.BizComm.Storage;

using BRIRITOR.DynamicUI;
using BRIRITOR.DynamicUI.BizModel;
using BRIRITOR.CysaRel.Forms.BizBills;
using BRIRITOR.CysaRel.Forms.BizBills.SaveHint;





namespace BRIRITOR.CysaRel.Forms.DynamicForm
{
    internal class BBizDataManage : BDynamicAbstract
    {
        
        /// <summary>
        /// Handlers run by SaveBizDataDeal, keyed by system id. Like the other handler
        /// dictionaries, this stays null until the first registration, and every dispatcher checks
        /// for null before looking anything up.
        /// </summary>
        Dictionary<String, DataSavingEventHandler> m_BeforeSaveMethods;
        Dictionary<String, SaveComplateEventHandle> m_AfterSaveMethods;
        Dictionary<String, DataSavingEventHandler> m_BeforeDeleteMethods;
        Dictionary<String, DataEventHandler> m_DefaultValueMethods;
        Dictionary<String, BizValidateEventHandle> m_BeforeLoadBillsMethods;
        Dictionary<String, DataEventHandler> m_BeforeLoadCopyMethods;
        Dictionary<String, DataEventHandler> m_AfterDeleteMethods;
        
        /// systemId 模板名,通常是xforms模板添加的后缀, 各子系统通常是这样定义 BizBom,  BizBomEx 等
        
        public void RegisterBeforeSave(String systemId, DataSavingEventHandler myMethod)
        {
            // A null or empty id throws before any dictionary is created, so no handler is ever
            // stored under an empty key.
            if (String.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ARGUMENT_NULL, "systemId");

            if (m_BeforeSaveMethods == null)
                m_BeforeSaveMethods = new Dictionary<String, DataSavingEventHandler>();

            // First registration wins: a second call with the same id is ignored, not replaced.
            if (!m_BeforeSaveMethods.ContainsKey(systemId))
            {
                m_BeforeSaveMethods.Add(systemId, myMethod);
            }

        }

        public void SaveBizDataDeal(MSavingEventArgs e)
        {
            if (m_BeforeSaveMethods == null)
                return;

            // The handler is chosen only by the system id taken from the template name. Unlike
            // after-save, there is no module-level lookup here.
            String systemId = GetSystemId(e.TemplateName);
            if (!m_BeforeSaveMethods.ContainsKey(systemId))
                return;

            DataSavingEventHandler myMethod = m_BeforeSaveMethods[systemId];
            myMethod(e);

        }

        public void RegisterAfterSave(String systemId, SaveComplateEventHandle myMethod)
        {
            if (String.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ARGUMENT_NULL, "systemId");

            if (m_AfterSaveMethods == null)
                m_AfterSaveMethods = new Dictionary<String, SaveComplateEventHandle>();

            if (!m_AfterSaveMethods.ContainsKey(systemId))
            {
                m_AfterSaveMethods.Add(systemId, myMethod);
            }

        }
        
        /// <summary>
        /// Two-step lookup: a handler registered under the module id takes priority. The system-id
        /// handler runs only when no module handler exists, so at most one handler runs per event.
        /// </summary>
        private void AfterSaveBizDataDeal(MDataEventArgs e)
        {
            if (m_AfterSaveMethods == null)
                return;

            SaveComplateEventHandle myMethod = null;

            //尝试事件是否关联子模块名
            String key = GetModuleId(e.TemplateName);
            if (m_AfterSaveMethods.ContainsKey(key))
                myMethod = m_AfterSaveMethods[key];
            else
            {
                String systemId = GetSystemId(e.TemplateName);
                if (m_AfterSaveMethods.ContainsKey(systemId))
                    myMethod = m_AfterSaveMethods[systemId];
            }

            if (myMethod != null)
                myMethod(e);
        }
        
        /// <summary>
        /// Runs the after-save hook first, then returns the follow-up operation the user picked in
        /// the save-hint dialog as "Create", "Copy", "Send" or "None". Non-BizBill templates get an
        /// empty string.
        /// </summary>
        public String CustomSaveHint(MDataEventArgs e)
        { 
            AfterSaveBizDataDeal(e);

            // For example, a template name of "Prod_BizBill_Main" splits into three terms, and
            // terms[1] is "BizBill". A name without an underscore throws, but only after the
            // after-save hook has already run.
            String[] terms = e.TemplateName.Split('_');
            if (terms.Length < 2)
                throw new CysaRelException(Properties.Resources.H_2081, ExceptionType.PARSE_STRUCTURE_ERROR);
            
            // no save hint 
            if (terms[1] != "BizBill")
                return String.Empty;

            String activeLCode;
            // Besides the primary id, the call fills activeLCode through the out parameter. That
            // value becomes the dialog's LocalCodeTitle.
            String primaryId = e.Source.GetBizPrimaryId(out activeLCode);

            MSaveHintParams hp = CreateSaveParams(activeLCode, e.TemplateName);

            FrmBizSaveHint frmcs = new FrmBizSaveHint();
            frmcs.SaveHintParam = hp;
            frmcs.BindData(primaryId);
            // ShowDialog is modal, so OperationType is read only after the user closes the dialog.
            frmcs.ShowDialog();

            // Any OperationType other than Create, Copy or Send, including closing the dialog
            // without choosing, falls through to "None".
            String op = "None";
            switch (frmcs.OperationType)
            {
                case BillsOperations.Create:
                    op = "Create";
                    break;
                case BillsOperations.Copy:
                    op = "Copy";
                    break;
                case BillsOperations.Send:
                    op = "Send";
                    break;
            }

            return op;
        }


        /// <summary>
        /// Printing is always hidden and forbidden here. Send, New and Copy take their visibility
        /// from the button states that ReadSavaBoxButtonState returns for this template.
        /// </summary>
        private MSaveHintParams CreateSaveParams(String myTitle, String templateName)
        { 
            MSaveHintParams p = new MSaveHintParams();
            p.ForbiddenPrint = true;
            p.DisplayPrintButton = false;
            p.LocalCodeTitle = myTitle;

  
            //设置发送的控制参数
            ButtonStates btnState = BDynamicFormManage.ReadSavaBoxButtonState(templateName, ButtonNames.Send.ToString());
            // Send has three outcomes: Invisible hides it, Disabled shows it but forbids it, and
            // any other state shows it enabled.
            p.DisplaySendButton = btnState != ButtonStates.Invisible;
            p.ForbiddenSend = (btnState == ButtonStates.Disabled);

            //设置新增的控制参数
            ButtonStates btnStateNew = BDynamicFormManage.ReadSavaBoxButtonState(templateName, ButtonNames.New.ToString());
            // New and Copy only get a visibility flag; no forbidden flag is set for them here.
            p.DisplayNewButton = btnStateNew != ButtonStates.Invisible;

            //设置复制的控制参数
            ButtonStates btnStateCopy = BDynamicFormManage.ReadSavaBoxButtonState(templateName, ButtonNames.Copy.ToString());
            p.DisplayCopyButton = btnStateCopy != ButtonStates.Invisible;

            return p;
        }
        

        /// 
        /// 注册删除前操作
        ///

        
        public void RegisterBeforeDelete(String systemId, DataSavingEventHandler myMethod)
        {
            if (String.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ARGUMENT_NULL, "systemId");

            if (m_BeforeDeleteMethods == null)
                m_BeforeDeleteMethods = new Dictionary<string, DataSavingEventHandler>();

            if (!m_BeforeDeleteMethods.ContainsKey(systemId))
            {
                m_BeforeDeleteMethods.Add(systemId, myMethod);
            }        

        }

        /// <summary>
        /// Like before-save, this looks up only the system id derived from the template name.
        /// </summary>
        public void DeleteBizDataDeal(MSavingEventArgs e)
        {
            if (m_BeforeDeleteMethods == null)
                return;


            String systemId = GetSystemId(e.TemplateName);
            if (!m_BeforeDeleteMethods.ContainsKey(systemId))
                return;

            DataSavingEventHandler myMethod = m_BeforeDeleteMethods[systemId];
            myMethod(e);
        }

        /// 
        /// 必须在窗体调用Me.BizLoadBills(primaryId);前执行
        ///

        
        public void RegisterBeforeLoadBillsValidate(String systemId, BizValidateEventHandle myMethod)
        {
            if (String.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ARGUMENT_NULL, "systemId");


            if (m_BeforeLoadBillsMethods == null)
                m_BeforeLoadBillsMethods = new Dictionary<string, BizValidateEventHandle>();
                
                

            if (!m_BeforeLoadBillsMethods.ContainsKey(systemId))
            {
                m_BeforeLoadBillsMethods.Add(systemId, myMethod);
            }
        }

        
        /// <summary>
        /// Returns null when there is no dictionary or no handler for the system id. Callers get no
        /// MValidateResult in that case and must not assume one exists.
        /// </summary>
        public MValidateResult BeforeLoadBillsValidate(MDataEventArgs e)
        {
            if (m_BeforeLoadBillsMethods == null)
                return null;

                
            String systemId = GetSystemId(e.TemplateName);
            if (!m_BeforeLoadBillsMethods.ContainsKey(systemId))
                return null;
            

            BizValidateEventHandle myMethod = m_BeforeLoadBillsMethods[systemId];
            MValidateResult result = myMethod(e);
            return result;

        }

        
        public void RegisterBeforeLoadCopyData(String systemId, DataEventHandler myMethod)
        {
            if (String.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ARGUMENT_NULL, "systemId");

            if (m_BeforeLoadCopyMethods == null)
                m_BeforeLoadCopyMethods = new Dictionary<string, DataEventHandler>();
                
                

            if (!m_BeforeLoadCopyMethods.ContainsKey(systemId))
            {
                m_BeforeLoadCopyMethods.Add(systemId, myMethod);
            }

        }

        
        /// <summary>
        /// Runs the handler registered for the template's system id. Nothing happens if none is
        /// registered.
        /// </summary>
        public void BeforeLoadCopyData(MDataEventArgs e)
        {
            if (m_BeforeLoadCopyMethods == null)
                return;

            String systemId = GetSystemId(e.TemplateName);
            if (!m_BeforeLoadCopyMethods.ContainsKey(systemId))
                return;


            DataEventHandler myMethod = m_BeforeLoadCopyMethods[systemId];
            myMethod(e);

        }

        
        public void RegisterDefaultValue(String systemId, DataEventHandler myMethod)
        {
            if (String.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ARGUMENT_NULL, "systemId");

            if (m_DefaultValueMethods == null)
                m_DefaultValueMethods = new Dictionary<string, DataEventHandler>();
                
                

            if (!m_DefaultValueMethods.ContainsKey(systemId))
            {
                m_DefaultValueMethods.Add(systemId, myMethod);
            }
        }


        
        /// <summary>
        /// Runs the default-value handler for the template's system id; nothing happens if none is
        /// registered.
        /// </summary>
        public void SetCustomDefaultValue(MDataEventArgs e)
        {
            if (m_DefaultValueMethods == null)
                return;

            String systemId = GetSystemId(e.TemplateName);
            if (!m_DefaultValueMethods.ContainsKey(systemId))
                return;

            DataEventHandler myMethod = m_DefaultValueMethods[systemId];
            myMethod(e);
        }

        
        public void RegisterAfterDelete(String systemId, DataEventHandler myMethod)
        {
            if (String.IsNullOrEmpty(systemId))
                throw new CysaRelException(ExceptionType.ARGUMENT_NULL, "systemId");

            if (m_AfterDeleteMethods == null)
                m_AfterDeleteMethods = new Dictionary<String, DataEventHandler>();

            if (!m_AfterDeleteMethods.ContainsKey(systemId))
            {
                m_AfterDeleteMethods.Add(systemId, myMethod);
            }
        }


        
        /// <summary>
        /// Uses the same module-first, then system-id lookup as AfterSaveBizDataDeal, and runs at
        /// most one handler.
        /// </summary>
        public void AfterDeleteBizDataDeal(MDataEventArgs e)
        {
            if (m_AfterDeleteMethods == null)
                return;

            DataEventHandler myMethod = null;

            //尝试检测关联的子模块值
            String key = GetModuleId(e.TemplateName);
            if (m_AfterDeleteMethods.ContainsKey(key))
                myMethod = m_AfterDeleteMethods[key];
            else
            {
                String systemId = GetSystemId(e.TemplateName);
                if (m_AfterDeleteMethods.ContainsKey(systemId))
                    myMethod = m_AfterDeleteMethods[systemId];
            }

            if (myMethod != null)
                myMethod(e);

        }

        #region  支持Xml变动数据库

        
        /// <summary>
        /// Does nothing unless the submit either saves to XML or auto-modifies time. Otherwise it
        /// records the main table's changes and deletions, then the attachment table's.
        /// </summary>
        public void WriteChangeData(MDataSubmitArgs e)
        {
            if (!e.IsSaveToXml && !e.AutoModifyTime)
                return;

            bool isRecordChange = e.IsChanged();
            // WriteChangeRecords takes only the table name, so the change is recorded once per
            // table, not once per row.
            if (isRecordChange)
                DataAccess.WriteChangeRecords(e.TableName);
            
            List<String> deletePrimaryIds = e.GetDeletePrimaryIds();
            // A null or empty delete list is skipped, so WriteDeleteRecord is only called with at
            // least one id.
            if (deletePrimaryIds != null && deletePrimaryIds.Count > 0)
                DataAccess.WriteDeleteRecord(e.TableName, deletePrimaryIds.ToArray());

            if (e.ChangedXmlAttachments != null)
            {
                bool isUpdateRecord = false;
                List<String> deleteIds = new List<string>();
                // Soft-deleted attachment scripts contribute their primary ids; any other state
                // only sets the update flag. For example, scripts A (softdel), B (softdel) and C
                // (modified) give one WriteChangeRecords call on the attachment table and one
                // WriteDeleteRecord call with [A, B].
                foreach (MUpdateScript script in e.ChangedXmlAttachments)
                {
                    if (script.RecordState == RecordStates.softdel)
                        deleteIds.Add(script.PrimaryId);
                    else
                        isUpdateRecord = true; 
                }

                if (isUpdateRecord)
                    DataAccess.WriteChangeRecords(AbstractTableXml.AttachmentTableName);

                if (deleteIds.Count > 0)
                    DataAccess.WriteDeleteRecord(AbstractTableXml.AttachmentTableName, deleteIds.ToArray());
            }

        }

        #endregion

    }
}
