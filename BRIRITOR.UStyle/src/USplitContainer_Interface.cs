/*
 * Implements the interface members explicitly and forwards Enabled, Visible and Focus to the base
 * Control members, so these versions are reached only through the interface types.
 */
using System;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    partial class USplitContainer : IUStyleEntering, IUStyleList, IUStyle
    {
        #region IUStyleEntering 成员
        Boolean IUStyleEntering.Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        Boolean IUStyleEntering.Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        /// <summary>
        /// 获得焦点
        /// </summary>
        /// <returns></returns>
        bool IUStyle.Focus()
        {
            return base.Focus();
        }
        #endregion
    }
}
