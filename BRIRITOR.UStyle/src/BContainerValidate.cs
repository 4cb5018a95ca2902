/*
 * Walks the direct children of a WinForms container, which may be single entry controls
 * (IUStyleEntering) or nested containers (IUStyleContainer). It either pushes one shared setting
 * down to them or finds a required field that is still empty. The four setters copy a value to
 * each child that implements either interface and skip every other control. The search sorts the
 * entering children by TabIndex and checks them forward or backward through GetValueEmptyControl.
 * That helper either tests an entering control itself or asks a container for its own empty
 * control. One lazily created instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.Common.IO;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// Servic for container validate
    /// </summary>
    internal sealed class BContainerValidate
    {
        /// <summary>
        /// Get instance to control's base service
        /// </summary>
        private static BContainerValidate m_Instance;
        /// <summary>
        /// Get instance to control's base service
        /// </summary>
        public static BContainerValidate Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The first read creates the instance; every later read returns that same object.
                if (m_Instance == null)
                {
                    m_Instance = new BContainerValidate();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Returns the control that counts as an empty required field for myControl, or null. A
        /// container answers through its own GetEmptyMustInputControl. An entering control
        /// qualifies only when it is enabled, not read-only, has MustInput set, and
        /// IsEmptyValue(includeHide) returns true. Any control implementing neither interface
        /// yields null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Control GetValueEmptyControl(Control myControl, bool includeHide)
        {
            // The container test comes first, so a control implementing both interfaces is judged
            // as a container rather than by its own value.
            IUStyleContainer ucontrol = myControl as IUStyleContainer;

            Control emptyControl = null;
            if (ucontrol == null)
            {
                IUStyleEntering titem = myControl as IUStyleEntering;
                if (titem == null)
                    return emptyControl;
                // Disabled or read-only controls are never reported, even when MustInput is set.
                if (!titem.Enabled || titem.ReadOnly)
                    return emptyControl;
                if (!titem.MustInput)
                    return emptyControl;
                if (titem.IsEmptyValue(includeHide))
                    emptyControl = titem as Control;
            }
            else
            {
                emptyControl = ucontrol.GetEmptyMustInputControl(includeHide);
            }

            return emptyControl;
        }


        #region --按各种容器属性设置控件--

        /// <summary>
        /// set all child control ucontrol's MustInput by container's ucontrol setting.
        /// </summary>
        /// <param name="parentControl">container's instance</param>
        /// <param name="isMustInput">value set to each child control's MustInput</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetChildControlMustInput(Control parentControl, bool isMustInput)
        {
            // Only the direct children are visited. Deeper levels change only if a child
            // container's own MustInput setter passes the value on.
            foreach (Control control in parentControl.Controls)
            {
                // A child implementing both interfaces receives the value once, through its
                // container side; the same order holds in the three setters below.
                IUStyleContainer childControl = control as IUStyleContainer;
                if (childControl == null)
                {
                    IUStyleEntering childItructControl = control as IUStyleEntering;
                    if (childItructControl == null)
                        continue;
                    childItructControl.MustInput = isMustInput;
                }
                else
                {
                    childControl.MustInput = isMustInput;
                }
            }
        }

        /// <summary>
        /// set all child control ucontrol's IsReadOnly by container's ucontrol setting.
        /// </summary>
        /// <param name="parentControl">container's instance</param>
        /// <param name="isReadOnly">value set to each child control's ReadOnly</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetChildControlReadOnly(Control parentControl, bool isReadOnly)
        {
            // Same walk as SetChildControlMustInput, but it copies ReadOnly. Controls outside both
            // interfaces are left unchanged.
            foreach (Control control in parentControl.Controls)
            {
                IUStyleContainer childControl = control as IUStyleContainer;
                if (childControl == null)
                {
                    IUStyleEntering childItructControl = control as IUStyleEntering;
                    if (childItructControl == null)
                        continue;
                    childItructControl.ReadOnly = isReadOnly;
                }
                else
                {
                    childControl.ReadOnly = isReadOnly;
                }
            }
        }

        /// <summary>
        /// set all child control ucontrol's ReadOnlyColor by container's ucontrol setting.
        /// </summary>
        /// <param name="parentControl">container's instance</param>
        /// <param name="myColor">value set to each child control's ReadOnlyColor</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetChildControlReadOnlyColor(Control parentControl, Model.ReadOnlyColors myColor)
        {
            // Same walk again; each matching direct child gets the same ReadOnlyColors value.
            foreach (Control control in parentControl.Controls)
            {
                IUStyleContainer childControl = control as IUStyleContainer;
                if (childControl == null)
                {
                    IUStyleEntering childItructControl = control as IUStyleEntering;
                    if (childItructControl == null)
                        continue;
                    childItructControl.ReadOnlyColor = myColor;
                }
                else
                {
                    childControl.ReadOnlyColor = myColor;
                }
            }
        }

        /// <summary>
        /// set all child control ucontrol's GoToNextControlByEnter by container's ucontrol setting.
        /// </summary>
        /// <param name="parentControl">container's instance</param>
        /// <param name="isGoToNext">value set to each child control's GoToNextControlByEnter</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetChildControlAutoGoToNext(Control parentControl, bool isGoToNext)
        {
            // Same walk; sets GoToNextControlByEnter on each matching direct child.
            foreach (Control control in parentControl.Controls)
            {
                IUStyleContainer childControl = control as IUStyleContainer;
                if (childControl == null)
                {
                    IUStyleEntering childItructControl = control as IUStyleEntering;
                    if (childItructControl == null)
                        continue;
                    childItructControl.GoToNextControlByEnter = isGoToNext;
                }
                else
                {
                    childControl.GoToNextControlByEnter = isGoToNext;
                }
            }
        }
        #endregion


        /// <summary>
        /// Confirm whether a child control must input but its value is empty
        /// </summary>
        /// <param name="container">holder instance</param>
        /// <returns>true when an empty must input control exists</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsContainEmptyMustInputControl(Control container, bool includeHide = false)
        {


            // Forward order is used here. Either order finds an empty control if one exists, so
            // only the returned control would differ, not the true/false answer.
            Control emptyControl = GetEmptyMustInputControl(container, true, includeHide);
            if (emptyControl == null)
                return false;
            else
                return true;
        }



        /// <summary>
        /// Returns the first empty required control in TabIndex order, or null when there is none.
        /// With isSequence true the lowest TabIndex is checked first; with false, the highest.
        /// Example: children with TabIndex 0 (filled), 1 (empty) and 2 (empty) give TabIndex 1
        /// forward and TabIndex 2 backward.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Control GetEmptyMustInputControl(Control container,
            bool isSequence = true, bool includeHide = false)
        {
            Control emptyControl = null;
            List<Control> allCtrl = new List<Control>();
            // Only direct children implementing IUStyleEntering are collected. A child that
            // implements only IUStyleContainer is not searched here.
            foreach (Control ctrl in container.Controls)
            {
                if (ctrl is IUStyleEntering)
                    allCtrl.Add(ctrl);
            }

            // The comparer is given the TabIndex property and Direction.ASC, and both loops below
            // walk the sorted list from that ordering.
            ObjectComparer<Control>
               ctrlComparer = new ObjectComparer<Control>(typeof(System.Windows.Forms.Control), "TabIndex", Direction.ASC);
            allCtrl.Sort(ctrlComparer);

            if (isSequence)
            {
                for (int i = 0; i < allCtrl.Count; i++)
                {
                    Control ctrl = allCtrl[i];
                    // When ctrl is a container, the result can be a control nested inside it
                    // rather than ctrl itself.
                    emptyControl = GetValueEmptyControl(ctrl, includeHide);
                    if (emptyControl != null)
                    { break; }
                }
            }
            else
            {
                // Starts at Count - 1. On an empty list the loop runs zero times and null is
                // returned.
                for (int i = allCtrl.Count - 1; i >= 0; i--)
                {
                    Control ctrl = allCtrl[i];
                    emptyControl = GetValueEmptyControl(ctrl, includeHide);
                    if (emptyControl != null)
                    { break; }
                }
            }

            return emptyControl;
        }
    }
}
