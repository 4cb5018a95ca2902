/*
 * Runs the custom toolbar and menu functions of a dynamic form, choosing the action by the
 * function name of the MBizFunction passed to ExecCustomFunction: reading, saving and managing
 * business templates, sending and receiving reports, viewing receipts, and the Add-from submenu.
 * Names this class does not handle go to an ExtendFunctionBase registered for the template's
 * two-character system id. Other code supplies behaviour through Register methods, which fill
 * dictionaries of delegates. Most lookups are keyed by the first two characters of the module id,
 * while receipts, SaveBox button states and template-name readers try the full module id before
 * the system id. The hint checkbox shares m_MUserInterfaceMode between GetCheckedBoxValue and
 * SaveCheckedValue, so a value has to be read before it can be saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using BRIRITOR.BizComm.Storage;
using BRIRITOR.Common;
using BRIRITOR.DynamicUI.BizModel;
using BRIRITOR.DynamicUI.Template.Model;
using BRIRITOR.CysaRel.Forms.BizBills.Layout;
using BRIRITOR.CysaRel.Forms.BizTemplate;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Forms.DynamicForm
{
    /// <summary>
    /// 自定义功能管理
    /// </summary>
    class BCustomFunctionManage : BDynamicAbstract
    {
        //样板管理器
        BBizTemplateManage m_BizTemplateManager;
        //界面显示对象
        MUserInterfaceMode m_MUserInterfaceMode;
        //发送委托对象
        Dictionary<string, ReportCommEventHandle> m_SendMethods;
        //接收委托对象
        Dictionary<string, ReportCommEventHandle> m_ReceiveMethods;
        //查看委托对象
        Dictionary<string, ReportCommEventHandle> m_ReceiptMethods;
        //用于打印上传验证的对象
        Dictionary<string, EnableValidateEventHandle> m_CommValidateMethods;
        //扩展管理器
        Dictionary<string, ExtendFunctionBase> m_ExtendManager;
        //自动按钮状态
        Dictionary<string, ButtonEnableEventHandle> m_ButtonEnableMethods;
        //自定义更改界面的委托
        Dictionary<string, ReadTemplateNameEventHandle> m_FunTemplateMethods;
        //SaveBox工具按钮状态的
        Dictionary<string, ButtonStateEventHandle> m_SaveBoxButtonMethods;

        /// <summary>
        /// Only the template manager is created here. Every delegate dictionary stays null until
        /// its Register method is first called, and each lookup below treats a null dictionary as
        /// having no handler.
        /// </summary>
        public BCustomFunctionManage()
        {
            m_BizTemplateManager = new BBizTemplateManage();
        }

        #region 读取样板
        /// <summary>
        /// 读取样板
        /// 从本地样板注册表中取得相对应用户的业务样板
        /// 如果本地注册表没有就读取SQL业务样板
        /// </summary>
        /// <param name="sender">自定义的功能按钮</param>
        void ReadBizTemplate(MBizFunction sender)
        {
            // The FunctionId is the template UUID that CreateCustomSubMenu or SaveBizTemplate put
            // on the submenu entry. When no template is found, warning H_2083 is raised and the
            // form is left unchanged.
            MBizTemplateConfig myTemplateConfig = m_BizTemplateManager.GetUserTemplate(sender.FunctionId);
            if (myTemplateConfig == null)
                throw new CysaRelException(Resources.H_2083, ExceptionType.Warning);

            sender.LoadData(myTemplateConfig.TemplateBody);
            // Tells the caller to refresh after the template body has been loaded into the
            // function's data.
            sender.FollowOperate = FollowOperates.Refresh;
        }
        #endregion 读取样板

        #region 保存样板
        /// <summary>
        /// 保存样板
        /// </summary>
        /// <param name="sender">自定义的功能按钮</param>
        void SaveBizTemplate(MBizFunction sender)
        {
            // The dialog gets a callback instead of the bytes, so sender.ToSerializable runs only
            // if the dialog calls it.
            FrmSaveTemplate myForm = new FrmSaveTemplate();
            myForm.ParentForm = sender.Owner;
            myForm.ModuleId = GetModuleId(sender.TemplateName);
            myForm.CreateTemplate = new CreateTemplateEventHandle(() =>
            {
                byte[] myArray = sender.ToSerializable();
                return myArray;
            });
            myForm.ShowDialog();
            // Any result other than OK leaves the Add-from submenu untouched.
            if (myForm.DialogResult != DialogResult.OK)
                return;
            MBizTemplateConfig myTemplateConfig = myForm.Tag as MBizTemplateConfig;
            // Builds the new entry the same way as CreateCustomSubMenu: a Button type, the saved
            // template name as the title and its UUID as FunctionId. ReadBizTemplate and
            // RemoveTemplateMenu later rely on that UUID.
            MFunctionDefine myFunction = new MFunctionDefine(sender.TemplateName, "Button", "");
            myFunction.Title = myTemplateConfig.TemplateName;
            myFunction.FunctionId = myTemplateConfig.UUID;
            // This can be null when no tool strip on the owner form contains the menu, and it is
            // passed to AppendSubMenu as it is.
            ToolStripMenuItem myAddFromMenu = GetAddFromMenu(sender.Owner);
            sender.AppendSubMenu(myAddFromMenu, myFunction);
        }

        /// <summary>
        /// Only the form's direct child controls are checked for ToolStrips. The search stops at
        /// the first strip that yields the Add-from item, and a null form returns null.
        /// </summary>
        ToolStripMenuItem GetAddFromMenu(Form myForm)
        {
            if (myForm == null)
                return null;
            ToolStripMenuItem myResultMenu = null;
            for (int i = 0; i < myForm.Controls.Count; i++)
            {
                ToolStrip myToolStrip = myForm.Controls[i] as ToolStrip;
                if (myToolStrip == null)
                    continue;
                myResultMenu = GetAddFromTemplateMenu(myToolStrip);
                if (myResultMenu != null)
                    break;
            }
            return myResultMenu;
        }

        /// <summary>
        /// The inner break leaves only the inner loop, and the outer loop keeps going. If several
        /// items are named "tsFunMore", a later one that contains "tsmAddFrom" replaces an earlier
        /// result, while a later one without it keeps the earlier result.
        /// </summary>
        ToolStripMenuItem GetAddFromTemplateMenu(ToolStrip owner)
        {
            ToolStripMenuItem myResultMenu = null;
            for (int i = 0; i < owner.Items.Count; i++)
            {
                if (owner.Items[i].Name != "tsFunMore")
                    continue;
                ToolStripDropDownItem myMenu = owner.Items[i] as ToolStripDropDownItem;
                if (myMenu == null)
                    continue;
                for (int j = 0; j < myMenu.DropDownItems.Count; j++)
                {
                    if (myMenu.DropDownItems[j].Name == "tsmAddFrom")
                    {
                        myResultMenu = myMenu.DropDownItems[j] as ToolStripMenuItem;
                        break;
                    }
                }
            }
            return myResultMenu;
        }

        #endregion 保存样板

        #region 管理样板
        /// <summary>
        /// 管理样板
        /// </summary>
        /// <param name="sender">自定义的功能按钮</param>
        void ManageBizTemplate(MBizFunction sender)
        {
            // After an OK result, the Add-from submenu is checked against the stored templates,
            // since the dialog can rename or delete them.
            FrmTemplateManage myForm = new FrmTemplateManage();
            myForm.ModuleId = GetModuleId(sender.TemplateName);
            myForm.ShowDialog();
            //刷新子菜单
            if (myForm.DialogResult == DialogResult.OK)
            {
                ToolStripMenuItem myAddFromMenu = GetAddFromMenu(sender.Owner);
                if (myAddFromMenu != null)
                {
                    RemoveTemplateMenu(myAddFromMenu, sender.TemplateName);
                }
            }
            // Set to None whatever the dialog returned, so the form is not refreshed.
            sender.FollowOperate = FollowOperates.None;
        }

        /// <summary>
        /// 删除样板名
        /// </summary>
        void RemoveTemplateMenu(ToolStripMenuItem myAddFromMenu, string templateName)
        {
            // The template name must contain '_'. The part before the first '_' is the key passed
            // to GetUserTemplates; for example, "AB12_Main" gives "AB12". A name without '_'
            // returns with the menu unchanged.
            string[] myDefines = templateName.Split(new char[] { '_' });
            if (myDefines.Length < 2) return;
            DataTable myDt = m_BizTemplateManager.GetUserTemplates(myDefines[0]);
            // A null table leaves the menu as it is, but an empty table removes every item.
            if (myDt == null) return;
            // Walks backwards so that RemoveAt(i) does not shift items that are still to be
            // visited. Example: items with UUIDs u1, u2 and u3 and rows for u1 and u3 give titles
            // refreshed for u1 and u3, and u2 removed.
            for (int i = myAddFromMenu.DropDownItems.Count - 1; i >= 0; i--)
            {
                MFunctionDefine myFunction = myAddFromMenu.DropDownItems[i].Tag as MFunctionDefine;
                bool myFlag = false;
                for (int j = 0; j < myDt.Rows.Count; j++)
                {
                    if (myDt.Rows[j]["UUID"].ToString() == myFunction.FunctionId)
                    {
                        myAddFromMenu.DropDownItems[i].Text = myDt.Rows[j]["TemplateName"].ToString();
                        myFlag = true;
                        break;
                    }
                }
                if (!myFlag)
                    myAddFromMenu.DropDownItems.RemoveAt(i);
            }
        }

        /// <summary>
        /// When the Add-from menu has child items, nothing happens so the drop-down can open. With
        /// no items, message H_2068 is shown.
        /// </summary>
        void OnClickAddFrom(MBizFunction sender)
        {
            ToolStripMenuItem myMenu = sender.BindControl as ToolStripMenuItem;
            if (myMenu == null)
                return;
            if (myMenu.DropDownItems != null && myMenu.DropDownItems.Count > 0)
                return;
            UMessageBox.Enter(Resources.H_2068);
        }
        #endregion 管理样板

        #region 发送报表
        /// <summary>
        /// 发送报表
        /// </summary>
        /// <param name="sender">自定义的功能按钮</param>
        void SendReport(MBizFunction sender)
        {
            // Unsaved data shows H_2064 and returns before FollowOperate is set, so it keeps its
            // earlier value.
            if (!sender.IsSaved)
            {
                UMessageBox.Enter(Resources.H_2064);
                return;
            }
            FollowOperates myOperate = SendBizReport(sender);
            sender.FollowOperate = myOperate;
        }

        #region 发送报表
        /// <summary>
        /// The first delegate registered for a key wins, and later calls with the same key are
        /// ignored without notice. SendBizReport looks up the first two characters of the module
        /// id, so the key must have that form.
        /// </summary>
        public void RegisterSend(string systemId, ReportCommEventHandle myMethod)
        {
            if (m_SendMethods == null)
                m_SendMethods = new Dictionary<string, ReportCommEventHandle>();
            if (!m_SendMethods.ContainsKey(systemId))
                m_SendMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 发送报表
        /// </summary>
        FollowOperates SendBizReport(MBizFunction sender)
        {
            // With no registry at all the result is None and no error is raised, but a registry
            // that lacks the key raises a warning. Example: module id "AB0301" gives the key "AB",
            // and the handler receives the full "AB0301".
            if (m_SendMethods == null)
                return FollowOperates.None;
            string myModuleId = GetModuleId(sender.TemplateName);
            // An empty module id, or one shorter than two characters, is a configuration error
            // (H_2138) naming the template.
            if (String.IsNullOrEmpty(myModuleId) || myModuleId.Length < 2)
                throw new CysaRelException(string.Format(Resources.H_2138, sender.TemplateName), ExceptionType.ConfigError);
            String mySystemId = myModuleId.Substring(0, 2);
            if (!m_SendMethods.ContainsKey(mySystemId))
            {
                string myError = string.Format(Resources.H_2082, mySystemId, "在项目中没有找到发送方法");
                throw new CysaRelException(myError, ExceptionType.Warning);
            }
            ReportCommEventHandle myHandle = m_SendMethods[mySystemId];
            FollowOperates myOperate = myHandle(myModuleId, sender);
            return myOperate;
        }

        #endregion 发送报表

        #region 接收报表
        /// <summary>
        /// 接收报表
        /// </summary>
        /// <param name="sender">自定义的功能按钮</param>
        void ReceiveReport(MBizFunction sender)
        {
            if (!sender.IsSaved)
            {
                UMessageBox.Enter(Resources.H_2064);
                return;
            }
            FollowOperates myOperate = ReceiveBizReport(sender);
            // The handler's result is applied first and may be overridden below.
            sender.FollowOperate = myOperate;
            //非新增时，接收的都是修改
            DataTable dt = System.Linq.Enumerable.First(sender.Source.Values);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0].RowState == DataRowState.Added)
                    sender.FollowOperate = FollowOperates.None;
            }
        }

        /// <summary>
        /// Same first-wins rule as RegisterSend, and the key has the same two-character form.
        /// </summary>
        public void RegisterReceive(string systemId, ReportCommEventHandle myMethod)
        {
            if (m_ReceiveMethods == null)
                m_ReceiveMethods = new Dictionary<string, ReportCommEventHandle>();
            if (!m_ReceiveMethods.ContainsKey(systemId))
                m_ReceiveMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// 接收报表
        /// </summary>
        FollowOperates ReceiveBizReport(MBizFunction sender)
        {
            // Works like SendBizReport: None without a registry, a configuration error for a short
            // module id, and a warning when no handler is registered for the system id.
            if (m_ReceiveMethods == null)
                return FollowOperates.None;
            string myModuleId = GetModuleId(sender.TemplateName);
            if (String.IsNullOrEmpty(myModuleId) || myModuleId.Length < 2)
                throw new CysaRelException(string.Format(Resources.H_2138, sender.TemplateName), ExceptionType.ConfigError);
            String mySystemId = myModuleId.Substring(0, 2);
            if (!m_ReceiveMethods.ContainsKey(mySystemId))
            {
                string myError = string.Format(Resources.H_2082, mySystemId, "在项目中没有找到接收方法");
                throw new CysaRelException(myError, ExceptionType.Warning);
            }
            ReportCommEventHandle myHandle = m_ReceiveMethods[mySystemId];
            FollowOperates myOperate = myHandle(myModuleId, sender);
            return myOperate;
        }

        #endregion 接收报表

        #region 查看回执
        /// <summary>
        /// 查看回执
        /// </summary>
        /// <param name="sender">自定义的功能按钮</param>
        void LookReceipt(MBizFunction sender)
        {
            // With no registry, the method returns without any message. The full module id is
            // tried before the GetSystemId key, so a module-specific handler takes priority over a
            // system-wide one. Unlike sending, the module id length is not checked here.
            if (m_ReceiptMethods == null)
                return;
            string myModuleId = GetModuleId(sender.TemplateName);
            ReportCommEventHandle myEvent = null;
            if (m_ReceiptMethods.ContainsKey(myModuleId))
                myEvent = m_ReceiptMethods[myModuleId];
            else
            {
                string mySystemId = GetSystemId(sender.TemplateName);
                if (m_ReceiptMethods.ContainsKey(mySystemId))
                    myEvent = m_ReceiptMethods[mySystemId];
            }
            if (myEvent == null)
            {
                string myError = string.Format(Resources.H_2082, myModuleId, "在项目中没有找到查看回执方法");
                throw new CysaRelException(myError, ExceptionType.Warning);
            }
            // The handler's FollowOperates result is discarded here, and sender.FollowOperate is
            // not set.
            myEvent(myModuleId, sender);
        }

        /// <summary>
        /// LookReceipt tries both kinds of key, so this may register a full module id or a system
        /// id.
        /// </summary>
        public void RegisterReceipt(string systemId, ReportCommEventHandle myMethod)
        {
            if (m_ReceiptMethods == null)
                m_ReceiptMethods = new Dictionary<string, ReportCommEventHandle>();
            if (!m_ReceiptMethods.ContainsKey(systemId))
                m_ReceiptMethods.Add(systemId, myMethod);
        }

        #endregion 查看回执
        #endregion 发送报表

        #region 菜单状态
        /// <summary>
        /// A ToolStripItem goes through the extension manager and the send/receive checks. A plain
        /// Button is enabled through JudgeCustomButtonEnable. A sender of any other type is
        /// ignored.
        /// </summary>
        public void SetFunctionButtonState(string templateName, MFunctionDefine myDefine, object sender)
        {
            ToolStripItem myButton = sender as ToolStripItem;
            if (myButton != null)
            {
                SetCommButtonState(templateName, myDefine, myButton);
            }
            else
            {
                Button myCustomButton = sender as Button;
                if (myCustomButton != null)
                {
                    // Needs a module id of at least two characters, because Substring throws
                    // ArgumentOutOfRangeException otherwise. The button's Tag must hold an
                    // MFunctionDefine, whose FunctionName becomes the button name.
                    string mySystemId = GetModuleId(templateName).Substring(0, 2);
                    MFunctionDefine myFunction = myCustomButton.Tag as MFunctionDefine;
                    myCustomButton.Enabled = JudgeCustomButtonEnable(mySystemId, templateName, myFunction.FunctionName);
                }
            }
        }

        /// <summary>
        /// 判断第三方按钮的状态
        /// </summary>
        bool JudgeCustomButtonEnable(string systemId, string templateName, string buttonName)
        {
            // Defaults to enabled at every missing step: no registry, no entry for the system id,
            // or a null delegate.
            if (m_ButtonEnableMethods == null)
                return true;
            if (!m_ButtonEnableMethods.ContainsKey(systemId))
                return true;
            ButtonEnableEventHandle myEvent = m_ButtonEnableMethods[systemId];
            if (myEvent == null)
                return true;
            bool myResult = myEvent(templateName, buttonName);
            return myResult;
        }

        public void RegisterCustomButtonEnable(string systemId, ButtonEnableEventHandle myMethod)
        {
            if (m_ButtonEnableMethods == null)
                m_ButtonEnableMethods = new Dictionary<string, ButtonEnableEventHandle>();
            if (!m_ButtonEnableMethods.ContainsKey(systemId))
                m_ButtonEnableMethods.Add(systemId, myMethod);
        }

        void SetCommButtonState(string templateName, MFunctionDefine myDefine, ToolStripItem sender)
        {
            // The extension manager is told about every menu item first. After that, only the
            // "tsmCommFun" item gets the send/receive handling below.
            ExtendFunctionBase myManager = GetExtendManager(templateName);
            if (myManager != null)
                myManager.OnRefreshMenuState(templateName, myDefine, sender);
            //只处理打印子菜单的状态
            if (myDefine.FunctionName != "tsmCommFun")
                return;

            string mySystemId = GetModuleId(templateName).Substring(0, 2);
            // Each validation runs once and is applied to the children by function name, and
            // children with other names keep their state. Example: if the validator returns false
            // for Send, "tsmSend" is disabled and "tsmReceive" follows its own result.
            bool myIsSend = ValidateCommEnable(mySystemId, ValidateTypes.Send);
            bool myIsReceive = ValidateCommEnable(mySystemId, ValidateTypes.Receive);

            ToolStripDropDownItem myDownItem = sender as ToolStripDropDownItem;
            if (myDownItem == null)
                return;
            foreach (ToolStripItem item in myDownItem.DropDownItems)
            {
                MFunctionDefine myFun = item.Tag as MFunctionDefine;
                if (myFun == null)
                    continue;
                switch (myFun.FunctionName)
                {
                    case "tsmSend":
                        item.Enabled = myIsSend;
                        break;
                    case "tsmReceive":
                        item.Enabled = myIsReceive;
                        break;
                }
            }
        }

        public void RegisterCommValidate(string systemId, EnableValidateEventHandle myMethod)
        {
            if (m_CommValidateMethods == null)
                m_CommValidateMethods = new Dictionary<string, EnableValidateEventHandle>();
            if (!m_CommValidateMethods.ContainsKey(systemId))
                m_CommValidateMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// Returns true when no registry, entry or delegate exists, so communication items stay
        /// enabled unless a validator says otherwise.
        /// </summary>
        public bool ValidateCommEnable(string systemId, ValidateTypes myType)
        {
            if (m_CommValidateMethods == null)
                return true;
            if (!m_CommValidateMethods.ContainsKey(systemId))
                return true;
            EnableValidateEventHandle myEvent = m_CommValidateMethods[systemId];
            if (myEvent == null)
                return true;
            return myEvent(myType);
        }
        #endregion 菜单状态

        #region 保存盒按钮状态
        public void RegisterSaveBoxButtonManager(string systemId, ButtonStateEventHandle myMethod)
        {
            if (m_SaveBoxButtonMethods == null)
                m_SaveBoxButtonMethods = new Dictionary<string, ButtonStateEventHandle>();
            // First registration per key wins. ReadSavaBoxButtonState accepts either a module id
            // or a system id as the key.
            if (!m_SaveBoxButtonMethods.ContainsKey(systemId))
                m_SaveBoxButtonMethods.Add(systemId, myMethod);
        }

        /// <summary>
        /// Tries the full module id and then the GetSystemId key. When no delegate is found, the
        /// state falls back to Normal.
        /// </summary>
        public ButtonStates ReadSavaBoxButtonState(string templateName, string buttonName)
        {
            if (m_SaveBoxButtonMethods == null)
                return ButtonStates.Normal;
            ButtonStateEventHandle myEvent = null;
            string myModuleId = GetModuleId(templateName);
            if (m_SaveBoxButtonMethods.ContainsKey(myModuleId))
                myEvent = m_SaveBoxButtonMethods[myModuleId];
            else
            {
                string mySystemId = GetSystemId(templateName);
                if (m_SaveBoxButtonMethods.ContainsKey(mySystemId))
                    myEvent = m_SaveBoxButtonMethods[mySystemId];
            }
            if (myEvent == null)
                return ButtonStates.Normal;
            ButtonStates myResult = myEvent(templateName, buttonName);
            return myResult;
        }
        #endregion SaveBox工具按钮状态

        #region 添加子菜单
        public List<MFunctionDefine> CreateCustomSubMenu(string templateName, string functionId)
        {
            // Unlike RemoveTemplateMenu, a name without '_' raises configuration error H_2081
            // here.
            string[] myDefines = templateName.Split(new char[] { '_' });
            if (myDefines.Length < 2)
                throw new CysaRelException(Resources.H_2081, ExceptionType.ConfigError);
            DataTable myDt = m_BizTemplateManager.GetUserTemplates(myDefines[0]);
            // Returns null rather than an empty list when no templates are stored, so callers must
            // handle null.
            if (myDt == null || myDt.Rows.Count == 0)
                return null;
            List<MFunctionDefine> myResult = new List<MFunctionDefine>();
            // Makes one Button entry per row, in table order. FunctionId holds the row's UUID,
            // which ReadBizTemplate later uses to load the template body.
            foreach (DataRow dr in myDt.Rows)
            {
                MFunctionDefine myFunction = new MFunctionDefine(templateName, "Button", "");
                myFunction.Title = dr["TemplateName"].ToString();
                myFunction.FunctionId = dr["UUID"].ToString();
                myResult.Add(myFunction);
            }
            return myResult;
        }
        #endregion 动态菜单

        public void ExecCustomFunction(MBizFunction sender)
        {
            // A null sender is ignored.
            if (sender == null)
                return;
            switch (sender.FunctionName)
            {
                //读取模块
                case "tsmReadTemplate":
                    {
                        ReadBizTemplate(sender);
                        break;
                    }
                //保存样板
                case "tsmSaveTemplate":
                    {
                        SaveBizTemplate(sender);
                        break;
                    }
                //管理样板
                case "tsmManageTemplate":
                    {
                        ManageBizTemplate(sender);
                        break;
                    }
                // The "More" drop-down parent has no action of its own.
                case "tsFunMore":
                    break;
                //发送
                case "tsmSend":
                    {
                        SendReport(sender);
                        break;
                    }
                //接收
                case "tsmReceive":
                    {
                        ReceiveReport(sender);
                        break;
                    }
                //查看回执
                case "tsLookMore":
                    {
                        LookReceipt(sender);
                        break;
                    }
                case "tsmAddFrom":
                    {
                        OnClickAddFrom(sender);
                        break;
                    }
                default:
                    {
                        // Names not handled above go to the extension manager for the template's
                        // system id. When no manager is registered, the click does nothing.
                        ExtendFunctionBase myManager = GetExtendManager(sender.TemplateName);
                        if (myManager == null)
                            break;
                        myManager.ExecCustomFunction(sender);
                        break;
                    }
            }
        }

        #region ToolStrip图片
        /// <summary>
        /// Built-in function names map to embedded resources, and other names are asked from the
        /// extension manager. The result is null when neither provides an image.
        /// </summary>
        public Image GetCustomFunctionImage(string templateName, string imageName)
        {
            Image myResult = null;
            switch (imageName)
            {
                case "tsmReadTemplate":
                    myResult = Resources.More;
                    break;
                case "tsmSend":
                    myResult = Resources.Send;
                    break;
                case "tsmReceive":
                    myResult = Resources.Receive;
                    break;
                case "tsLookMore":
                    myResult = Resources.SaveMore;
                    break;
                case "tsmSaveTemplate":
                    myResult = Resources.SaveToTemplate;
                    break;
                case "tsmManageTemplate":
                    myResult = Resources.TemplateNew;
                    break;
                case "tsmAddFrom":
                    myResult = Resources.Template;
                    break;
                default:
                    ExtendFunctionBase myManager = GetExtendManager(templateName);
                    myResult = (myManager == null ? null : myManager.ReadFunctionImage(templateName, imageName));
                    break;
            }
            return myResult;
        }
        #endregion

        /// <summary>
        /// First registration per system id wins, and later managers for the same key are ignored.
        /// </summary>
        public void RegisterExtendManager(string systemId, ExtendFunctionBase myManager)
        {
            if (m_ExtendManager == null)
                m_ExtendManager = new Dictionary<string, ExtendFunctionBase>();
            if (!m_ExtendManager.ContainsKey(systemId))
                m_ExtendManager.Add(systemId, myManager);
        }

        /// <summary>
        /// Looked up only by the two-character system id, never by the full module id. A module id
        /// shorter than two characters makes Substring throw.
        /// </summary>
        ExtendFunctionBase GetExtendManager(string templateName)
        {
            if (m_ExtendManager == null)
                return null;
            string mySystemId = GetModuleId(templateName).Substring(0, 2);
            if (!m_ExtendManager.ContainsKey(mySystemId))
                return null;
            ExtendFunctionBase myManager = m_ExtendManager[mySystemId];
            return myManager;
        }

        /// <summary>
        /// For "tsmHint", the local interface-mode config is read using the template prefix before
        /// the first '_' and stored in m_MUserInterfaceMode for SaveCheckedValue. When no config is
        /// found the box counts as checked. Other names ask the extension manager and default to
        /// false.
        /// </summary>
        public bool GetCheckedBoxValue(string templateName, string functionName, string functionId)
        {
            switch (functionName)
            {
                case "tsmHint":
                    {
                        string[] myDefines = templateName.Split(new char[] { '_' });
                        if (myDefines.Length < 2)
                            throw new CysaRelException(Resources.H_2081, ExceptionType.ConfigError);
                        BInterfaceModeManage myManage = new BInterfaceModeManage();
                        m_MUserInterfaceMode = myManage.GetLocalConfig(myDefines[0]);
                        if (m_MUserInterfaceMode == null)
                            return true;
                        return m_MUserInterfaceMode.IsShowHint;
                    }
                default:
                    {
                        bool myResult = false;
                        ExtendFunctionBase myManager = GetExtendManager(templateName);
                        if (myManager != null)
                            myResult = myManager.JudgeMenuChecked(templateName, functionName, functionId);
                        return myResult;
                    }
            }
        }

        /// <summary>
        /// For "tsmHint", this writes to whichever record the last "tsmHint" read loaded, whatever
        /// templateName is passed here. If that read found no config, nothing is saved.
        /// </summary>
        public void SaveCheckedValue(string templateName, string functionName, string functionId, bool isChecked)
        {
            switch (functionName)
            {
                case "tsmHint":
                    {
                        if (m_MUserInterfaceMode != null)
                        {
                            BInterfaceModeManage myManage = new BInterfaceModeManage();
                            m_MUserInterfaceMode.IsShowHint = isChecked;
                            myManage.UpdateLocalRecord(m_MUserInterfaceMode);
                        }
                        break;
                    }
                default:
                    {
                        // Other names are forwarded to the extension manager for the system id.
                        // When none is registered, the change is not passed on.
                        ExtendFunctionBase myManager = GetExtendManager(templateName);
                        if (myManager == null)
                            break;
                        myManager.AfterMenuCheckedChanged(templateName, functionName, functionId, isChecked);
                        break;
                    }
            }
        }

        #region 自定义修改界面名称
        /// <summary>
        /// 注册自定义修改界面名称的委托供界面调用
        /// </summary>
        /// <param name="systemId">系统标识</param>
        /// <param name="myManager">委托</param>
        public void RegisterFunTemplateReader(string systemId, ReadTemplateNameEventHandle myManager)
        {
            // First registration per key wins. The key may be a module id or a system id.
            if (m_FunTemplateMethods == null)
                m_FunTemplateMethods = new Dictionary<string, ReadTemplateNameEventHandle>();
            if (!m_FunTemplateMethods.ContainsKey(systemId))
                m_FunTemplateMethods.Add(systemId, myManager);
        }

        /// <summary>
        /// 根据自定义委托获取包含计算条件的界面名称
        /// </summary>
        /// <param name="funTemplateName">界面名称</param>
        public string ReadDynamicFunTemplateName(string templateName, string funTemplateName)
        {
            // Returns the given name unchanged when no reader exists. Otherwise it tries the full
            // module id and then the GetSystemId key. The reader always receives the full module
            // id, even when it was found under the system id.
            if (m_FunTemplateMethods == null)
                return funTemplateName;
            string myModuleId = GetModuleId(templateName);
            ReadTemplateNameEventHandle myEvent = null;
            if (m_FunTemplateMethods.ContainsKey(myModuleId))
                myEvent = m_FunTemplateMethods[myModuleId];
            else
            {
                string mySystemId = GetSystemId(templateName);
                if (m_FunTemplateMethods.ContainsKey(mySystemId))
                    myEvent = m_FunTemplateMethods[mySystemId];
            }
            if (myEvent == null)
                return funTemplateName;
            string myResult = myEvent(myModuleId, funTemplateName);
            return myResult;
        }
        #endregion 自定义修改界面名称
    }
}
