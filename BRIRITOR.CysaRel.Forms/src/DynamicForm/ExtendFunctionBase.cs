using BRIRITOR.DynamicUI.BizModel;
using System.Windows.Forms;
using BRIRITOR.DynamicUI;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Forms.EnterControl;
using BRIRITOR.DynamicUI.Template.Model;
using System.Drawing;

namespace BRIRITOR.CysaRel.Forms.DynamicForm
{
    /// <summary>
    /// 动态表单功能块按钮扩展接口
    /// </summary>
    public abstract class ExtendFunctionBase
    {
        /// <summary>
        /// 执行用户自定义的功能按钮功能事件方法
        /// </summary>
        /// <param name="sender"></param>
        public abstract void ExecCustomFunction(MBizFunction sender);
        /// <summary>
        /// 加载自定义的功能按钮“图标”的方法，每次启动模板时被框架调用一次
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public virtual Image ReadFunctionImage(string templateName, string functionName)
        {
            // The base class supplies no icon; a subclass must override this to give a function
            // button an image.
            return null;
        }
        /// <summary>
        /// 自行判断菜单按钮的“Checked”属性的方法
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="functionName"></param>
        /// <param name="functionId"></param>
        /// <returns></returns>
        public virtual bool JudgeMenuChecked(
            string templateName, string functionName, string functionId)
        {
            // Unless overridden, every menu button is reported as unchecked.
            return false;
        }
        /// <summary>
        /// 菜单按钮“Checked”状态发生改变后执行的操作
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="functionName"></param>
        /// <param name="functionId"></param>
        /// <param name="isChecked"></param>
        public virtual void AfterMenuCheckedChanged(
            string templateName, string functionName, string functionId, bool isChecked)
        { }
        /// <summary>
        /// 触发整体刷新菜单按钮状态时执行逻辑
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="myDefine"></param>
        /// <param name="sender"></param>
        public virtual void OnRefreshMenuState(string templateName, MFunctionDefine myDefine, ToolStripItem sender)
        { }
    }
}
