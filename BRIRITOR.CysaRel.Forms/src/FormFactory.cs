/*
 * Builds the application's forms and web-browser panels, and opens forms belonging to other
 * registered applications. The instance methods and the web-browser helpers check their input,
 * create one concrete form or control, set its properties and return it without showing it. Other
 * applications add a creator delegate under an app name through RegisterCreateForm, and that
 * static table is then read by CreateCallForm and CreateAndOpenBizForm. OpenCallForm closes the
 * calling form on a background thread, then has the registered creator build the target form and
 * show it modally on the UI thread of MainForm, or of the active form when MainForm is unset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using System.Runtime.CompilerServices;

namespace BRIRITOR.CysaRel.Forms
{
    /// <summary>
    /// 对话框工厂
    /// </summary>
    public class FormFactory
    {
        /// <summary>
        /// 创建窗体的静态集合（Web应用，Win应用）
        /// </summary>
        static Dictionary<string, CreateFormEventHandle> s_CreateFormMethods;

        /// <summary>
        /// 创建窗体的静态实例，用于动态Oop编程
        /// </summary>
        static CreateFormEventHandle s_OnCreateForm;

        static FormFactory()
        {
            // The static constructor creates this table before any static member is used, so
            // RegisterCreateForm can add entries without a null check.
            s_CreateFormMethods = new Dictionary<string, CreateFormEventHandle>();
        }
        /// <summary>
        /// Backing field for MainForm, which CreateAndOpenBizForm prefers as the owner and UI
        /// thread for opened forms.
        /// </summary>
        static Form s_MainForm;
        /// <summary>
        /// 当前系统的主窗体
        /// </summary>
        public static Form MainForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {  return s_MainForm; }
            // Only code in this assembly can assign the main form; any caller may read it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set {  s_MainForm = value; }
        }

        /// <summary>
        /// 创建新窗体事件，如果没有提供，报异常
        /// </summary>
        public static CreateFormEventHandle OnCreateForm
        {
            // Reading is limited to this assembly and fails fast with a CysaRelException while no
            // handler has been set; the setter is public so outside code can supply the handler.
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal get {
                if (s_OnCreateForm == null)
                    throw new CysaRelException(BRIRITOR.CysaRel.Forms.Properties.Resources.H_2149, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2151);
                return s_OnCreateForm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { s_OnCreateForm = value; }
        }

        /// <summary>
        /// 创建基础编码的窗体
        /// </summary>
        /// <param name="myParam"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Form CreateBaseCodeForm(BaseData.MBaseCodeParam myParam)
        {
            // A null parameter object is rejected up front; its contents are not checked here.
            if (myParam == null) throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2163);

            BaseData.FrmBaseCode myForm = new BaseData.FrmBaseCode();
            // The parameter is handed to the new form through its property after construction, and
            // the form is returned unshown.
            myForm.BaseCodeParam = myParam;
            return myForm;
        }

        /// <summary>
        /// 创建业务窗体
        /// </summary>
        /// <param name="moduleId">模块ID</param>
        /// <param name="bizName">业务名称</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Form CreateSwitchForm(string moduleId, string bizName = null)
        {
            // Only null is rejected, so an empty moduleId still produces a form; bizName may stay
            // null.
            if (moduleId == null)
                throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2162);

            SwitchBaseForm switchForm = new SwitchBaseForm();
            switchForm.ModuleId = moduleId;
            switchForm.BizModelName = bizName;
            return switchForm;
        }

        /// <summary>
        /// 创建录入控件窗体
        /// </summary>
        /// <param name="moduleId">模块ID</param>
        /// <param name="bizName">业务名称</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Form CreateEnterControlForm(string moduleId, string bizName = null)
        {
            // Same rule as CreateSwitchForm: null moduleId throws, empty string passes.
            if (moduleId == null)
                throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2162);

            var enterForm = new EnterControl.ControlBaseForm();
            enterForm.ModuleId = moduleId;
            enterForm.BizModelName = bizName;
            return enterForm;
        }

        /// <summary>
        /// 创建校验规则窗体
        /// </summary>
        /// <param name="moduleId">模块ID</param>
        /// <param name="bizName">业务名称</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Form CreateCheckRuleForm(string moduleId, string bizName = null)
        {
            // Same null-only check as the other module-based creators.
            if (moduleId == null)
                throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2162);

            var checkRuleForm = new RuleBaseForm();
            checkRuleForm.ModuleId = moduleId;
            checkRuleForm.BizModelName = bizName;
            return checkRuleForm;
        }

        /// <summary>
        /// 创建详情窗体
        /// </summary>
        /// <param name="myText"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Form CreateDetailForm(string myText)
        {
            // No check here: myText, null included, goes unchanged to the DetailForm constructor.
            DetailForm detailForm = new DetailForm(myText);
            return detailForm;
        }

        /// <summary>
        /// 创建WebBrowser控件面板
        /// </summary>
        /// <param name="myUrl">链接</param>
        /// <param name="afterLoadComplated">页面加载后执行的事件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Control CreateWebBrowserPanel(string myUrl, WebBrowserEventHandler afterLoadComplated = null)
        {
            // Both null and "" are rejected, unlike the byte[] overload, which only rejects null.
            if (String.IsNullOrEmpty(myUrl)) throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2164);

            BRIRITOR.CysaRel.Forms.WebForm.UecWebBrowser myForm = new BRIRITOR.CysaRel.Forms.WebForm.UecWebBrowser();
            // The load-complete handler is assigned before BindData, so it is already in place
            // when loading of the URL starts.
            myForm.AfterLoadComplated = afterLoadComplated;
            myForm.BindData(myUrl, false);
            return myForm;
        }

        /// <summary>
        /// 创建WebBrowser控件面板
        /// </summary>
        /// <param name="myPageBody">页面内容</param>
        /// <param name="afterLoadComplated">页面加载后执行的事件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Control CreateWebBrowserPanel(byte[] myPageBody, WebBrowserEventHandler afterLoadComplated = null)
        {
            // Only null is rejected; an empty byte array still reaches BindData.
            if (myPageBody == null) throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2165);

            BRIRITOR.CysaRel.Forms.WebForm.UecWebBrowser myForm = new BRIRITOR.CysaRel.Forms.WebForm.UecWebBrowser();
            myForm.AfterLoadComplated = afterLoadComplated;
            myForm.BindData(myPageBody);
            return myForm;
        }

        /// <summary>
        /// 创建WebBrowser对话框
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="myUrl">链接</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form CreateWebBrowserForm(string title, string myUrl)
        {
            // The three dialog overloads differ only in which BindSource overload they call; the
            // URL forms reject null or empty URLs.
            if (String.IsNullOrEmpty(myUrl)) throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2164);

            var myForm = new BRIRITOR.CysaRel.Forms.WebForm.FrmWebBrowser();
            myForm.BindSource(title, myUrl);
            return myForm;
        }

        /// <summary>
        /// 创建WebBrowser对话框
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="myUrl">链接</param>
        /// <param name="mySize">窗体Size</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form CreateWebBrowserForm(string title, string myUrl, Size mySize)
        {
            if (String.IsNullOrEmpty(myUrl)) throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2164);

            var myForm = new BRIRITOR.CysaRel.Forms.WebForm.FrmWebBrowser();
            // The size is only passed on to BindSource; this method does not apply it to the form
            // itself.
            myForm.BindSource(title, myUrl, mySize);
            return myForm;
        }

        /// <summary>
        /// 创建WebBrowser对话框
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="myPageBody">页面内容</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form CreateWebBrowserForm(string title, byte[] myPageBody)
        {
            if (myPageBody == null) throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2165);

            var myForm = new BRIRITOR.CysaRel.Forms.WebForm.FrmWebBrowser();
            myForm.BindSource(title, myPageBody);
            return myForm;
        }

        /// <summary>
        /// 注册包含入口的应用
        /// </summary>
        /// <param name="bizApp"></param>
        /// <param name="onCreateBizForm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterCreateForm(string bizApp, CreateFormEventHandle onCreateBizForm)
        {
            // Both the app name and the creator must be present; an empty name throws just like
            // null.
            if (String.IsNullOrEmpty(bizApp))
                throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2167);
            if (onCreateBizForm == null)
                throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2168);

            // The first registration for a name wins: registering "A" with f1 and then with f2
            // keeps f1 and silently ignores f2.
            if (!s_CreateFormMethods.ContainsKey(bizApp))
                s_CreateFormMethods.Add(bizApp, onCreateBizForm);
        }

        /// <summary>
        /// 直接调用下级系统。
        /// </summary>
        /// <param name="callForm">发起调用的窗体，如果非空，则关闭此窗体</param>
        /// <param name="targetApp">非空</param>
        /// <param name="bizId">非空</param>
        /// <param name="bizParams">允许为空，具体视检验的规则而定</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenCallForm(Form callForm, string targetApp, string bizId, object bizParams)
        {
            // All checks run before anything closes, so an unregistered targetApp throws a
            // Configuration exception while the calling form is still open.
            if (String.IsNullOrEmpty(targetApp))
                throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2170);
            if (String.IsNullOrEmpty(bizId))
                throw new CysaRelException(ExceptionType.Argument, BRIRITOR.CysaRel.Forms.Properties.Resources.H_2171);
            if (!s_CreateFormMethods.ContainsKey(targetApp))
                throw new CysaRelException(String.Format(BRIRITOR.CysaRel.Forms.Properties.Resources.H_2164, targetApp), ExceptionType.Configuration);

            // This delegate closes the caller; when run off the UI thread, Invoke marshals Close
            // to the thread that owns the form.
            Action act = new Action(() =>
            {
                if (callForm != null)
                {
                    // Control.Invoke blocks the worker until Close has finished on the UI thread.
                    if (callForm.InvokeRequired) callForm.Invoke(new Action(callForm.Close));
                    else callForm.Close();
                }
            })
            ;
            // Delegate BeginInvoke runs act on a thread-pool thread and returns at once; the
            // callback runs only after act has returned, so the caller is already closed when the
            // target form is built.
            act.BeginInvoke((asyncResult) =>
            {
                // This runs on the worker thread, which is why CreateAndOpenBizForm marshals its
                // work onto a form's UI thread.
                FormFactory.CreateAndOpenBizForm(targetApp, bizId, bizParams);
            }
            , null);
        }

        /// <summary>
        /// 创建下级系统的窗体。
        /// </summary>
        /// <param name="targetApp">目标应用，非空</param>
        /// <param name="bizId">业务ID，非空</param>
        /// <param name="bizParams">允许为空，具体视检验的规则而定</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form CreateCallForm(string targetApp, string bizId, object bizParams)
        {
            // No registration check here: an unknown targetApp makes the dictionary indexer throw
            // KeyNotFoundException; bizId and bizParams go to the creator unchecked.
            var creator = s_CreateFormMethods[targetApp];
            Form myForm=creator.Invoke(bizId, bizParams);
            // A creator that returns null is turned into a System-type CysaRelException rather
            // than returning null.
            if (myForm == null) throw new CysaRelException(BRIRITOR.CysaRel.Forms.Properties.Resources.H_2165, ExceptionType.System);
            return myForm;
        }

        /// <summary>
        /// 根据传入的参数创建并显示窗体 (其委托不要抛出异常）
        /// </summary>
        /// <param name="callApp">传入可为空</param>
        /// <param name="bizId">不可为空</param>
        /// <param name="bizParams"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateAndOpenBizForm(string callApp, string bizId, object bizParams)
        {
            // Owner selection: MainForm first, then whatever form is currently active.
            Form myExecForm = MainForm;
            if (myExecForm == null) myExecForm = Form.ActiveForm;
            if (myExecForm == null)
            {
                // With neither form available, a warning is shown and no creator is called.
                UMessageBox.Waring(BRIRITOR.CysaRel.Forms.Properties.Resources.H_2166);
                return;
            }

            // 委托需要执行的内容
            Action act = new Action(() =>
            {
                // The lookup runs inside the delegate, so the creator also executes on the owner's
                // UI thread; OpenCallForm has already verified that the key exists.
                var creator = s_CreateFormMethods[callApp];
                Form myForm =  creator.Invoke(bizId, bizParams);
                // A null result only shows a warning here instead of throwing; otherwise the form
                // is shown modally with myExecForm as owner, so Invoke does not return until that
                // dialog is closed.
                if (myForm == null) UMessageBox.Waring(BRIRITOR.CysaRel.Forms.Properties.Resources.H_2165);
                else myForm.ShowDialog(myExecForm);
            });
            
            // 如果主窗体不为空，主窗体执行以下操作
            if (myExecForm != null && myExecForm.Created) myExecForm.Invoke(act);
        }
    }
}
