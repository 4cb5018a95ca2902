/*
 * Shows modal and modeless message dialogs in five kinds (notice, warning, error, ask, select),
 * plus an exception dialog. Modal calls reuse one lazily created UStateMessageBox that hosts one
 * lazily created MessageContent. Each call rewrites the title, auto-close time, size and content
 * on that shared pair before ShowDialog, so any setting a call does not touch (AutoStopCount,
 * TopMost, CustomCheckValue) keeps the value the last call left. The title is
 * UStyleConfig.UnifiedMessageTitle when that is non-empty, otherwise a resource string for the
 * kind. The OfShow methods build a fresh box and content on every call and show them with Show,
 * leaving the shared pair untouched.
 */
using BRIRITOR.Common;
using BRIRITOR.UStyle.BaseControl;
using BRIRITOR.UStyle.BaseForm;
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using System.Drawing;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 统一的弹出消息提示框
    /// </summary>
    public sealed class UMessageBox
    {
        /// <summary>
        /// 标准弹出框
        /// </summary>
        private static UStateMessageBox s_BaseMessageBox = null;
        /// <summary>
        /// Created on first access. Creating it also reads MessageControl, so the first access to
        /// either property builds both objects.
        /// </summary>
        private static UStateMessageBox BaseMessageBox
        {
            get
            {
                if (s_BaseMessageBox == null)
                {
                    s_BaseMessageBox = new UStateMessageBox();
                    // The content control is nested only here, once, so every modal call
                    // configures this same MessageContent instance and the shared box displays it.
                    s_BaseMessageBox.AddNestingControl(MessageControl);
                    s_BaseMessageBox.IsShowCloseButton = false;
                }
                return s_BaseMessageBox;
            }
        }
        /// <summary>
        /// 消息控件；其他消息提示框都是依赖此控件获得统一的样式
        /// </summary>
        private static MessageContent s_MessageControl = null;
        /// <summary>
        /// Lazily built, and its text alignment is set only at creation, so alignment changes made
        /// elsewhere persist across calls.
        /// </summary>
        private static MessageContent MessageControl
        {
            get
            {
                if (s_MessageControl == null)
                {
                    s_MessageControl = new MessageContent();
                    //在这里修改默认的消息内容对齐方式
                    s_MessageControl.TextAlignment = StringAlignment.Near;
                }
                return s_MessageControl;
            }
        }
        /// <summary>
        /// 是否显示【取消/确认】的倒计时提示
        /// </summary>
        public static bool DisplayCountDown { get; set; }

        #region 提示

        /// <summary>
        /// 提示框-弹出默认尺寸-标题:【提示】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static void Enter(string myMessage, DialogSizes mySize = DialogSizes.Standard)
        {
            // A closeTimeSpan of 0 keeps the dialog open until the user closes it. A null owner
            // lets ShowDialog pick its own owner.
            Enter(myMessage, mySize, 0, false, null);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【提示】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static void Enter(string myMessage, DialogSizes mySize, Form owner)
        {
            // Same as the default overload, but the caller supplies the owner form and still gets
            // no auto-close.
            Enter(myMessage, mySize, 0, false, owner);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【提示】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        /// <param name="closeTimeSpan">自动关闭的时间：为0不会自动关闭</param>
        /// <param name="autoStopTime">当鼠标进入时是否自动停止计时</param>
        public static void Enter(string myMessage, DialogSizes mySize, Int32 closeTimeSpan, Boolean autoStopTime = false, Form owner = null)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_010;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            //修改弹出框的信息控制
            BaseMessageBox.AutoCloseTimeSpan = closeTimeSpan;
            // This value is stored on the shared box, so it stays in effect for later calls that
            // do not set it (Ask, Select and the check-text variants).
            BaseMessageBox.AutoStopCount = autoStopTime;

            // Size is assigned before SetMessageContent, the same order every variant in this
            // class uses.
            MessageControl.DialogSize = mySize;
            // ShowDialog blocks the caller until the shared box closes, and its result is
            // discarded here.
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Enter, false, true);
            //弹出窗体
            BaseMessageBox.ShowDialog(owner);
        }
        /// <summary>
        /// 提示框(自绘式)-标题:【提示】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static void Enter(string myMessage, string checkText, ref bool checkValue)
        {
            // Forwards with a null owner. The ref parameter passes the caller's variable straight
            // through, so the update lands in it.
            Enter(myMessage, checkText, ref checkValue, null);
        }
        /// <summary>
        /// 提示框(自绘式)-标题:【提示】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static void Enter(string myMessage, string checkText, ref bool checkValue, Form owner)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_010;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            // Auto-close is forced off, so the user has to close the box before the value is read
            // back.
            BaseMessageBox.AutoCloseTimeSpan = 0;
            // The size is always Auto in the check-text variants, whatever size a previous call
            // set.
            MessageControl.DialogSize = DialogSizes.Auto;
            // The caller's value is seeded into the shared control before the content is built, so
            // the dialog starts from it rather than from the last call's value.
            MessageControl.CustomCheckValue = checkValue;
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Enter, checkText);

            BaseMessageBox.ShowDialog(owner);
            // Read back after ShowDialog returns, however the dialog was closed. For example, true
            // in and unchanged by the user gives true out.
            checkValue = MessageControl.CustomCheckValue;
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【提示】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        /// <param name="closeTimeSpan">自动关闭的时间：为0不会自动关闭</param>
        /// <param name="autoStopTime">当鼠标进入时是否自动停止计时</param>
        /// <param name="afterClose">消息框关闭后执行的委托方法</param>
        public static void EnterOfShow(string myMessage, DialogSizes mySize, Int32 closeTimeSpan, Boolean autoStopTime = false, NullParamVoidDelegate afterClose = null, Form owner = null)
        {
            //重新创建弹出框
            MessageContent msgControl = new MessageContent();
            // A fresh content control is created here, so its Near alignment has to be set again
            // for this instance.
            msgControl.TextAlignment = System.Drawing.StringAlignment.Near;

            // A new box per call means several modeless notices can be open at once without
            // overwriting the shared modal box's state.
            UStateMessageBox msgBox = new BRIRITOR.UStyle.BaseForm.UStateMessageBox();
            msgBox.AddNestingControl(msgControl);
            msgBox.IsShowCloseButton = false;

            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                msgBox.Text = Resources.H_010;
            else
                msgBox.Text = UStyleConfig.UnifiedMessageTitle;

            //修改弹出框的信息控制
            msgBox.AutoCloseTimeSpan = closeTimeSpan;
            msgBox.AutoStopCount = autoStopTime;
            // The callback is attached only to this instance. The modal paths never set AfterClose
            // on the shared box.
            msgBox.AfterClose = afterClose;

            msgControl.DialogSize = mySize;
            // Show returns immediately after this call, so the method finishes while the notice is
            // still on screen.
            msgControl.SetMessageContent(myMessage, MessageBoxTypes.Enter, false, true);

            //弹出窗体
            msgBox.Show(owner);
        }

        #endregion

        #region 警告

        /// <summary>
        /// 消息框-弹出默认尺寸-标题:【警告】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static void Waring(string myMessage, DialogSizes mySize = DialogSizes.Standard)
        {
            // Forwards to the full overload with no auto-close, auto-stop off and no owner, using
            // the warning title resource.
            Waring(myMessage, mySize, 0, false, null);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【警告】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static void Waring(string myMessage, DialogSizes mySize, Form owner)
        {
            // Like the default overload, but with a caller-supplied owner.
            Waring(myMessage, mySize, 0, false, owner);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【警告】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        /// <param name="closeTimeSpan">自动关闭的时间：为0不会自动关闭</param>
        /// <param name="autoStopTime">当鼠标进入时是否自动停止计时</param>
        public static void Waring(string myMessage, DialogSizes mySize, Int32 closeTimeSpan, Boolean autoStopTime = false, Form owner = null)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_011;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            //修改弹出框的信息控制
            BaseMessageBox.AutoCloseTimeSpan = closeTimeSpan;
            // Auto-stop is written onto the shared box here and carries over into later calls that
            // leave it alone.
            BaseMessageBox.AutoStopCount = autoStopTime;

            // The caller's size replaces whatever size an earlier check-text call forced to Auto.
            MessageControl.DialogSize = mySize;
            // MessageBoxTypes.Warning selects the warning style of the shared content. Only the
            // title resource and this type differ from Enter.
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Warning, false, true);

            //弹出窗体
            BaseMessageBox.ShowDialog(owner);
        }
        /// <summary>
        /// 消息框(自绘式)-标题:【警告】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static void Waring(string myMessage, string checkText, ref bool checkValue)
        {
            // Forwards with a null owner and keeps the ref binding, so the caller's variable
            // receives the result.
            Waring(myMessage, checkText, ref checkValue, null);
        }
        /// <summary>
        /// 消息框(自绘式)-标题:【警告】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static void Waring(string myMessage, string checkText, ref bool checkValue, Form owner)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_011;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            // Forces auto-close off, but leaves AutoStopCount at whatever value the last call set.
            BaseMessageBox.AutoCloseTimeSpan = 0;
            MessageControl.DialogSize = DialogSizes.Auto;
            // The value is seeded before SetMessageContent, so the dialog opens with the caller's
            // state.
            MessageControl.CustomCheckValue = checkValue;
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Warning, checkText);

            BaseMessageBox.ShowDialog(owner);
            // Copied back after the modal loop ends, so the caller sees any change the user made.
            checkValue = MessageControl.CustomCheckValue;
        }
        /// <summary>
        /// 警告框-自定义尺寸-标题:【警告】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        /// <param name="closeTimeSpan">自动关闭的时间：为0不会自动关闭</param>
        /// <param name="autoStopTime">当鼠标进入时是否自动停止计时</param>
        /// <param name="afterClose">消息框关闭后执行的委托方法</param>
        public static void WaringOfShow(string myMessage, DialogSizes mySize, Int32 closeTimeSpan, Boolean autoStopTime = false, NullParamVoidDelegate afterClose = null, Form owner = null)
        {
            //重新创建弹出框
            MessageContent msgControl = new MessageContent();
            // A new content instance gets Near alignment here, because the shared one's
            // creation-time setting does not apply to it.
            msgControl.TextAlignment = StringAlignment.Near;

            UStateMessageBox msgBox = new UStateMessageBox();
            msgBox.AddNestingControl(msgControl);
            // The close button is hidden on this new box, matching the shared box's setup.
            msgBox.IsShowCloseButton = false;

            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                msgBox.Text = Resources.H_011;
            else
                msgBox.Text = UStyleConfig.UnifiedMessageTitle;

            //修改弹出框的信息控制
            msgBox.AutoCloseTimeSpan = closeTimeSpan;
            msgBox.AutoStopCount = autoStopTime;
            // The delegate, possibly null, is stored only on this box, and the box is shown
            // without blocking.
            msgBox.AfterClose = afterClose;

            msgControl.DialogSize = mySize;
            // The size is applied before the content, as in the modal path, but to this fresh
            // control.
            msgControl.SetMessageContent(myMessage, MessageBoxTypes.Warning, false, true);

            //弹出窗体
            msgBox.Show(owner);
        }

        #endregion

        #region 错误

        /// <summary>
        /// 消息框-弹出默认尺寸-标题:【错误】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static void Error(string myMessage, DialogSizes mySize = DialogSizes.Standard)
        {
            // Forwards to the full overload with closeTimeSpan 0, auto-stop off and no owner,
            // using the error title resource.
            Error(myMessage, mySize, 0, false, null);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【错误】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static void Error(string myMessage, DialogSizes mySize, Form owner)
        {
            // Like the default overload, but the dialog is owned by the given form.
            Error(myMessage, mySize, 0, false, owner);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【错误】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        /// <param name="closeTimeSpan">自动关闭的时间：为0不会自动关闭</param>
        /// <param name="autoStopTime">当鼠标进入时是否自动停止计时</param>
        public static void Error(string myMessage, DialogSizes mySize, Int32 closeTimeSpan, Boolean autoStopTime = false, Form owner = null)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_012;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            //修改弹出框的信息控制
            BaseMessageBox.AutoCloseTimeSpan = closeTimeSpan;
            // Stored on the shared box, so it persists into Ask and Select, which do not reset it.
            BaseMessageBox.AutoStopCount = autoStopTime;

            // Replaces the size left by any earlier call on the shared content control.
            MessageControl.DialogSize = mySize;
            // The Error type is applied to the same content instance that every modal kind shares.
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Error, false, true);
            //弹出窗体
            BaseMessageBox.ShowDialog(owner);
        }
        /// <summary>
        /// 消息框(自绘式)-标题:【错误】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static void Error(string myMessage, string checkText, ref bool checkValue)
        {
            // Forwards with a null owner, and the ref argument carries the read-back value to the
            // caller.
            Error(myMessage, checkText, ref checkValue, null);
        }
        /// <summary>
        /// 消息框(自绘式)-标题:【错误】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static void Error(string myMessage, string checkText, ref bool checkValue, Form owner)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_012;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            // No auto-close in the check-text variant, whatever earlier callers set.
            BaseMessageBox.AutoCloseTimeSpan = 0;
            MessageControl.DialogSize = DialogSizes.Auto;
            // Seeds the shared control with the caller's value, overwriting any value left from a
            // previous dialog.
            MessageControl.CustomCheckValue = checkValue;
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Error, checkText);

            BaseMessageBox.ShowDialog(owner);
            // Written back only after the dialog has closed.
            checkValue = MessageControl.CustomCheckValue;
        }
        /// <summary>
        /// 错误框-自定义尺寸-标题:【错误】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        /// <param name="closeTimeSpan">自动关闭的时间：为0不会自动关闭</param>
        /// <param name="autoStopTime">当鼠标进入时是否自动停止计时</param>
        /// <param name="afterClose">消息框关闭后执行的委托方法</param>
        public static void ErrorOfShow(string myMessage, DialogSizes mySize, Int32 closeTimeSpan, Boolean autoStopTime = false, NullParamVoidDelegate afterClose = null, Form owner = null)
        {
            //重新创建弹出框
            MessageContent msgControl = new MessageContent();
            // Fresh instances keep this error notice independent of the shared modal pair.
            msgControl.TextAlignment = StringAlignment.Near;

            UStateMessageBox msgBox = new UStateMessageBox();
            msgBox.AddNestingControl(msgControl);
            // The close button is hidden, like the shared box, even though this box is modeless.
            msgBox.IsShowCloseButton = false;

            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                msgBox.Text = Resources.H_012;
            else
                msgBox.Text = UStyleConfig.UnifiedMessageTitle;

            //修改弹出框的信息控制
            msgBox.AutoCloseTimeSpan = closeTimeSpan;
            msgBox.AutoStopCount = autoStopTime;
            // The callback is bound to this box alone, so two concurrent notices can each carry
            // their own.
            msgBox.AfterClose = afterClose;

            msgControl.DialogSize = mySize;
            // Show does not wait, so the method returns right after this configuration.
            msgControl.SetMessageContent(myMessage, MessageBoxTypes.Error, false, true);

            //弹出窗体
            msgBox.Show(owner);
        }

        #endregion

        #region 询问

        /// <summary>
        /// 消息框-弹出默认尺寸-标题:【询问】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static DialogResult Ask(string myMessage, DialogSizes mySize = DialogSizes.Standard)
        {
            // Forwards with a null owner and returns the result of the modal dialog unchanged.
            return Ask(myMessage, mySize, null);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【询问】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static DialogResult Ask(string myMessage, DialogSizes mySize, Form owner)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_013;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            // Ask turns auto-close off and sets the size and content. TopMost keeps whatever
            // the shared box last held.
            BaseMessageBox.AutoCloseTimeSpan = 0;
            // The caller's size replaces any Auto size left over from a check-text call.
            MessageControl.DialogSize = mySize;

            // The Ask type configures the shared content for a question.
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Ask, false, true);

            // The returned DialogResult is how the box was closed, so callers branch on it.
            return BaseMessageBox.ShowDialog(owner);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【询问】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        /// <param name="isTop">是否至顶层显示</param>
        public static DialogResult Ask(string myMessage, DialogSizes mySize, Form owner, bool isTop)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_013;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;
            // TopMost is written onto the shared box and is never reset in this class, so true
            // here also keeps later modal dialogs (notice, warning, error, select) on top.
            BaseMessageBox.TopMost = isTop;
            // Auto-close is off, so a question cannot dismiss itself without an answer.
            BaseMessageBox.AutoCloseTimeSpan = 0;
            // Unlike the check-text overloads, this one honours the caller's size.
            MessageControl.DialogSize = mySize;

            // TopMost is already set at this point, so the box opens with the requested z-order.
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Ask, false, true);

            // Returns the DialogResult, which reflects how the box was closed.
            return BaseMessageBox.ShowDialog(owner);
        }
        /// <summary>
        /// 消息框(自绘式)-标题:【询问】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static DialogResult Ask(string myMessage, string checkText, ref bool checkValue)
        {
            // Forwards with a null owner. Both the DialogResult and the updated ref value reach
            // the caller.
            return Ask(myMessage, checkText, ref checkValue, null);
        }
        /// <summary>
        /// 消息框(自绘式)-标题:【询问】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static DialogResult Ask(string myMessage, string checkText, ref bool checkValue, Form owner)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_013;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            // Auto-close is forced off for the question.
            BaseMessageBox.AutoCloseTimeSpan = 0;
            MessageControl.DialogSize = DialogSizes.Auto;
            // The caller's value goes into the shared control before the content is built.
            MessageControl.CustomCheckValue = checkValue;
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Ask, checkText);

            // The result is stored first because the check value still has to be copied out before
            // returning.
            DialogResult result = BaseMessageBox.ShowDialog(owner);
            // Copied back whether the user confirmed or declined.
            checkValue = MessageControl.CustomCheckValue;
            return result;
        }

        #endregion

        #region 选择

        /// <summary>
        /// 消息框-弹出默认尺寸-标题:【选择】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static DialogResult Select(string myMessage, DialogSizes mySize = DialogSizes.Standard)
        {
            // Forwards with a null owner, returning the DialogResult.
            return Select(myMessage, mySize, null);
        }
        /// <summary>
        /// 提示框-自定义尺寸-标题:【选择】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        /// <param name="mySize">弹出框的尺寸</param>
        public static DialogResult Select(string myMessage, DialogSizes mySize, Form owner)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_014;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            // A selection has to wait for the user, so auto-close is forced off.
            BaseMessageBox.AutoCloseTimeSpan = 0;
            // Replaces any size left from an earlier call.
            MessageControl.DialogSize = mySize;

            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Select, false, true);

            // The DialogResult is the user's choice.
            return BaseMessageBox.ShowDialog(owner);
        }
        /// <summary>
        /// 消息框(自绘式)-标题:【选择】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static DialogResult Select(string myMessage, string checkText, ref bool checkValue)
        {
            return Select(myMessage, checkText, ref checkValue, null);
        }
        /// <summary>
        /// 消息框(自绘式)-标题:【选择】
        /// </summary>
        /// <param name="myMessage">消息内容</param>
        public static DialogResult Select(string myMessage, string checkText, ref bool checkValue, Form owner)
        {
            //修改弹出框的标题
            if (string.IsNullOrEmpty(UStyleConfig.UnifiedMessageTitle))
                BaseMessageBox.Text = Resources.H_014;
            else
                BaseMessageBox.Text = UStyleConfig.UnifiedMessageTitle;

            // Auto-close is forced off, and auto-stop is left as the last caller set it.
            BaseMessageBox.AutoCloseTimeSpan = 0;
            MessageControl.DialogSize = DialogSizes.Auto;
            // The shared control starts from the caller's value, not from the previous dialog's.
            MessageControl.CustomCheckValue = checkValue;
            // The Select type plus checkText builds the content with the extra text.
            MessageControl.SetMessageContent(myMessage, MessageBoxTypes.Select, checkText);

            // The result is kept so the check value can be read back afterwards.
            DialogResult result = BaseMessageBox.ShowDialog(owner);
            // Reflects the state when the dialog closed.
            checkValue = MessageControl.CustomCheckValue;
            // Returns the user's choice.
            return result;
        }

        #endregion

        #region 异常消息框

        /// <summary>
        /// 显示异常消息
        /// </summary>
        public static void Exception(Exception myEx)
        {
            // Forwards with a null owner.
            Exception(myEx, null);
        }
        /// <summary>
        /// 显示异常消息
        /// </summary>
        public static void Exception(Exception myEx, Form owner)
        {
            // A new exception box per call, separate from the shared message box, so its settings
            // never leak into other dialogs.
            UExceptionBox exceptionBox = new UExceptionBox();
            exceptionBox.Text = Resources.H_015;
            exceptionBox.IsShowCloseButton = true;
            // TopMost applies only to this instance.
            exceptionBox.TopMost = true;

            // The exception is passed to the box before it is shown, so the dialog opens with the
            // content already filled in.
            exceptionBox.ShowExceptionContent(myEx);

            // Blocks until the user closes the exception dialog, and the result is discarded.
            exceptionBox.ShowDialog(owner);
        }

        #endregion
    }
}
