/*
 * Describes one function button as a set of values fixed at construction, because every property
 * has a private setter. Each button either carries its own click handler (IsCustomEvent true,
 * OnClickEvent set) or is bound to a context menu that decides what it does (IsCustomEvent false,
 * BindMenuStript set). Each constructor fills exactly one of these two. The two type-based
 * constructors reject FunctionTypes.Custom. The two Bitmap constructors always produce a Custom
 * button, require an image and also store a tooltip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    /// 描述一个按钮功能，完成功能按钮的中枢功能。描述该按钮的类型，以及点击它后可以完成转换的动作
    /// </summary>
    public class MFunctionButton
    {
        #region 静态变量

        #endregion 静态变量

        #region 构造方法

        /// <summary>
        ///     描述一个按钮功能，完成功能按钮的中枢功能。描述该按钮的类型，以及点击它后可以完成转换的动作
        /// </summary>
        /// <param name="myType">按钮类型</param>
        /// <param name="bindMenuStript">绑定的菜单，当按钮为上一页、下一页、Excel等类型是有效。用于决定按钮的默认执行行为</param>
        public MFunctionButton(FunctionTypes myType, ContextMenuStrip bindMenuStript)
        {
            // Custom is accepted only by the Bitmap constructors, which are the only ones that set
            // ButtonImage and ToolTip. Here those two properties stay null.
            if (myType == FunctionTypes.Custom)
                throw new CysaRelException(Resources.H_204,  ExceptionType.Unsupport);
            if (bindMenuStript == null)
                throw new CysaRelException(ExceptionType.Definition, "菜单不能为空");

            // A false flag marks the menu-driven path. OnClickEvent stays null for this instance.
            IsCustomEvent = false;
            ButtonType = myType;
            BindMenuStript = bindMenuStript;
        }

        /// <summary>
        ///     描述一个按钮功能，完成功能按钮的中枢功能。描述该按钮的类型，以及点击它后可以完成转换的动作
        /// </summary>
        /// <param name="myType">按钮类型</param>
        /// <param name="onClickButtonEvent">鼠标点击按钮事件时执行该委托</param>
        public MFunctionButton(FunctionTypes myType, EventHandler onClickButtonEvent)
        {
            if (myType == FunctionTypes.Custom)
                throw new CysaRelException(Resources.H_204,  ExceptionType.Unsupport);
            if (onClickButtonEvent == null)
                throw new CysaRelException(ExceptionType.Definition, "事件不能为空");

            // A true flag marks the handler path. BindMenuStript stays null for this instance.
            IsCustomEvent = true;
            ButtonType = myType;
            OnClickEvent = onClickButtonEvent;
        }

        /// <summary>
        ///     描述一个按钮功能，完成功能按钮的中枢功能。描述该按钮的类型，以及点击它后可以完成转换的动作
        /// </summary>
        /// <param name="showImage">显示的图片，当不提供时，会提供默认图片</param>
        /// <param name="toolTip">提示信息</param>
        /// <param name="onClickButtonEvent">鼠标点击按钮事件时执行该委托</param>
        public MFunctionButton(Bitmap showImage, string toolTip, EventHandler onClickButtonEvent)
        {
            if (onClickButtonEvent == null)
                throw new CysaRelException(ExceptionType.Definition, "事件不能为空");
            // A null image is rejected here and no default image is substituted. The handler is
            // checked first, so when both arguments are null the handler error is the one
            // reported.
            if (showImage == null)
                throw new CysaRelException(ExceptionType.Definition, "图片不能为空");

            IsCustomEvent = true;
            ButtonType = FunctionTypes.Custom;
            OnClickEvent = onClickButtonEvent;
            ButtonImage = showImage;
            // The tooltip is not validated, so null or empty text is kept as given.
            ToolTip = toolTip;
        }

        /// <summary>
        /// 描述一个按钮功能，完成功能按钮的中枢功能。描述该按钮的类型，以及点击它后可以完成转换的动作
        /// </summary>
        /// <param name="showImage">显示的图片，当不提供时，会提供默认图片</param>
        /// <param name="toolTip">提示信息</param>
        /// <param name="bindMenuStript">绑定的菜单，当按钮为上一页、下一页、Excel等类型是有效。用于决定按钮的默认执行行为</param>
        public MFunctionButton(Bitmap showImage, string toolTip, ContextMenuStrip bindMenuStript)
        {
            // The menu is checked before the image, so when both are null the menu error is the
            // one reported.
            if (bindMenuStript == null)
                throw new CysaRelException(ExceptionType.Definition, "菜单不能为空");
            if (showImage == null)
                throw new CysaRelException(ExceptionType.Definition, "图片不能为空");

            IsCustomEvent = false;
            ButtonType = FunctionTypes.Custom;
            BindMenuStript = bindMenuStript;
            ButtonImage = showImage;
            ToolTip = toolTip;
        }



        #endregion 构造方法

        #region 公共属性

        /// <summary>
        /// 描述当前按钮的类型
        /// </summary>
        public FunctionTypes ButtonType { get; private set; }

        /// <summary>
        /// Tells consumers which member holds the button's behaviour: true means OnClickEvent,
        /// false means BindMenuStript. The private setter keeps that choice fixed for the life of
        /// the instance.
        /// </summary>
        internal bool IsCustomEvent { get; private set; }

        /// <summary>
        /// 需要绑定的菜单，按钮的功能将会和菜单项一致
        /// </summary>
        internal ContextMenuStrip BindMenuStript { get; private set; }

        /// <summary>
        /// 按钮上显示的图片
        /// </summary>
        public Bitmap ButtonImage { get; private set; }

        /// <summary>
        /// 鼠标移动到按钮上的提示信息
        /// </summary>
        public string ToolTip { get; private set; }

        /// <summary>
        /// 点击按钮时执行的方法、事件等
        /// </summary>
        internal EventHandler OnClickEvent { get; private set; }

        #endregion 公共属性
    }
}
