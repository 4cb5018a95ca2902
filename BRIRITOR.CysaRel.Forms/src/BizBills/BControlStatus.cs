/*
 * Walks a WinForms control tree recursively and applies one of three actions: wiring events,
 * applying per-control settings from a list, or toggling read-only. Wired events report back
 * through the two delegate properties. Entering an input control passes its Name to
 * SetHintBarInfo, and edits to recognised control types call OnValueChanged. SetHintBarInfo must
 * be assigned before focus reaches a wired control, because the enter handler calls it without a
 * null check. Each subscription is removed before it is added, so running InitControlEvent again
 * on the same tree leaves exactly one handler per event.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Forms.EnterControl;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Forms.BizBills {
    /// <summary>
    /// 控制输入框状态
    /// </summary>
    internal class BControlStatus {
        /// <summary>
        /// 设置状态栏
        /// </summary>
        internal SetHintBarEventHandle SetHintBarInfo { get; set; }
        /// <summary>
        /// 当值发生改变
        /// </summary>
        internal NullParamVoidDelegate OnValueChanged { get; set; }
        /// <summary>
        /// 初始化控件事件
        /// </summary>
        /// <param name="myContainer"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitControlEvent(Control myContainer) {
            // Only this public method validates its argument; the other two fail with a
            // NullReferenceException on a null container.
            if (myContainer == null) throw new CysaRelException(ExceptionType.Parameter, R.RArgumentNull("myContainer"));
            // Containers, tab pages and user controls are recursed into before any other test. A
            // leaf gets the Enter hook only if it is IUStyleEntering, but it always reaches
            // InitValueChangedEvent, which does its own filtering.
            foreach (Control myControl in myContainer.Controls) {
                if (myControl is IUStyleContainer || myControl is TabPage || myControl is UserControl) {
                    InitControlEvent(myControl);
                }
                else {
                    if (myControl is IUStyleEntering) {
                        // Removing a handler that was never attached does nothing in .NET, so this
                        // remove-then-add pair is idempotent.
                        myControl.Enter -= myControl_Enter;
                        myControl.Enter += myControl_Enter;
                    }
                    InitValueChangedEvent(myControl);
                }
            }
        }
        /// <summary>
        /// Copies must-input, enabled and max-length settings from myCollect onto every
        /// IUStyleEntering control in the tree. Unlike InitControlEvent, the IUStyleEntering test
        /// comes before the UserControl test. A user control that is also an input therefore gets
        /// its own settings and its children are not visited.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetControlInfo(Control myContainer, BindingList<MUserControlInfo> myCollect) {
            foreach (Control myControl in myContainer.Controls) {
                if (myControl is IUStyleContainer || myControl is TabPage) {
                    SetControlInfo(myControl, myCollect);
                } else if (myControl is IUStyleEntering) {
                    SubSetControlInfo(myControl, myCollect);
                } else if (myControl is UserControl) {
                    SetControlInfo(myControl, myCollect);
                } else { continue; }
            }
        }
        /// <summary>
        /// 设置整个容器控件只读
        /// </summary>
        /// <param name="myContainer"></param>
        /// <param name="isReadOnly"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetControlReadOnly(Control myContainer, bool isReadOnly) {
            // Uses the same branch order as SetControlInfo: containers, then inputs, then
            // navigators, then user controls.
            foreach (Control myControl in myContainer.Controls) {
                if (myControl is IUStyleContainer || myControl is TabPage) {
                    SetControlReadOnly(myControl, isReadOnly);
                } else if (myControl is IUStyleEntering) {
                    IUStyleEntering myInput = myControl as IUStyleEntering;
                    if (isReadOnly) {
                        // When locking, the colour is set only on controls that are still
                        // editable. Controls that are already read-only keep their current
                        // ReadOnlyColor.
                        if (!myInput.ReadOnly) myInput.ReadOnlyColor = ReadOnlyColors.Standard;
                    }
                    else {
                        UMultiDateTimePicker myNoReadOnlyColor = myControl as UMultiDateTimePicker;
                        if (myNoReadOnlyColor != null) 
                            myInput.ReadOnlyColor = ReadOnlyColors.Standard;//不设置存在UButtonEdit的背景颜色取其额外控件背景色
                        else
                            myInput.ReadOnlyColor = ReadOnlyColors.Standard;
                    }
                    // ReadOnly is assigned in every case. Unlocking with false therefore also
                    // re-enables inputs that SetControlInfo made read-only because their IsEnable
                    // was false.
                    myInput.ReadOnly = isReadOnly;
                }
                else if (myControl is UNavigator) {
                    (myControl as UNavigator).ReadOnly = isReadOnly;
                }
                else if (myControl is UserControl) {
                    SetControlReadOnly(myControl, isReadOnly);
                }
            }
        }
        #region 辅助函数
        /// <summary>
        /// 初始化值改变事件
        /// </summary>
        /// <param name="myControl"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitValueChangedEvent(Control myControl) {
            // Controls that are not IUStyle get no change tracking at all.
            IUStyle myUControl = myControl as IUStyle;
            if (myUControl == null) return;
            switch (myUControl.ControlType) {
                // This control type has no value-change hook here, so any key press stands in for
                // an edit.
                case ControlTypes.UButtonEdit:
                    myControl.KeyDown -= myControl_KeyDown;
                    myControl.KeyDown += myControl_KeyDown;
                    break;
                case ControlTypes.UNumericUpDown:
                    UNumericUpDown myNumeric = myControl as UNumericUpDown;
                    myNumeric.ValueChanged -= UNumericUpDown_ValueChanged;
                    myNumeric.ValueChanged += UNumericUpDown_ValueChanged;
                    break;
                case ControlTypes.UCheckBox:
                    UCheckBox myCheck = myControl as UCheckBox;
                    myCheck.CheckedChanged -= UCheckBox_CheckedChanged;
                    myCheck.CheckedChanged += UCheckBox_CheckedChanged;
                    break;
                case ControlTypes.URadioButton:
                    URadioButton myRadio = myControl as URadioButton;
                    myRadio.CheckedChanged -= URadioButton_CheckedChanged;
                    myRadio.CheckedChanged += URadioButton_CheckedChanged;
                    break;
                case ControlTypes.UComboBox:
                    UComboBox myCombo = myControl as UComboBox;
                    myCombo.SelectedValueChanged -= UComboBox_SelectedValueChanged;
                    myCombo.SelectedValueChanged += UComboBox_SelectedValueChanged;
                    break;
                case ControlTypes.UDateTimePicker:
                    UDateTimePicker myDatePicker = myControl as UDateTimePicker;
                    myDatePicker.ValueChanged -= UDateTimePicker_ValueChanged;
                    myDatePicker.ValueChanged += UDateTimePicker_ValueChanged;
                    break;
                case ControlTypes.UComboBoxGrid:
                    UComboBoxGrid myComboGrid = myControl as UComboBoxGrid;
                    myComboGrid.AfterSelectedRecord -= UComboBoxGrid_AfterSelectedRecord;
                    myComboGrid.AfterSelectedRecord += UComboBoxGrid_AfterSelectedRecord;
                    myComboGrid.AfterNoFindRecord -= UComboBoxGrid_AfterNoFindRecord;
                    myComboGrid.AfterNoFindRecord += UComboBoxGrid_AfterNoFindRecord;
                    // TextChanged uses the same handler as record selection. Typing in the grid
                    // combo therefore counts as a change even before a record is chosen.
                    myComboGrid.TextChanged -= UComboBoxGrid_AfterSelectedRecord;
                    myComboGrid.TextChanged += UComboBoxGrid_AfterSelectedRecord;
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 根据业务设置输入控件的属性
        /// </summary>
        /// <param name="myControl"></param>
        /// <param name="myCollect"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SubSetControlInfo(Control myControl, BindingList<MUserControlInfo> myCollect) {
            // Settings are matched by control Name. With duplicate names the first entry wins, and
            // a control with no entry is left exactly as it was.
            MUserControlInfo myMain = myCollect.FirstOrDefault(mySub => mySub.ControlName == myControl.Name);
            if (myMain == null) return;
            IUStyleEntering myInput = myControl as IUStyleEntering;
            myInput.MustInput = myMain.IsMustInput;
            // Read-only is the inverse of the enabled flag: an entry with IsEnable false locks the
            // control.
            myInput.ReadOnly = !myMain.IsEnable;
            if (myControl is IUStyleText) (myControl as IUStyleText).MaxLength = myMain.MaxLength;
            // For a button edit, the controls nested inside its extension panel are configured as
            // well, using the same list.
            if (myInput.ControlType == ControlTypes.UButtonEdit) SetUButtonEditControlInfo(myControl, myCollect);
        }
        /// <summary>
        /// 根据业务设置UButtonEdit中的额外控件的属性
        /// </summary>
        /// <param name="myControl"></param>
        /// <param name="myCollect"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetUButtonEditControlInfo(Control myControl, BindingList<MUserControlInfo> myCollect) {
            UButtonEdit myUEdit = myControl as UButtonEdit;
            // Only the TableLayoutPanel button function carries nested controls. Any other
            // function, or a missing ExtendSource, ends the method here.
            if (myUEdit.ButtonFunction != ButtonFunctions.TableLayoutPanel) return;
            if (myUEdit.ExtendSource == null) return;
            // Each nested item control goes back through SubSetControlInfo, so it needs its own
            // entry in myCollect under its own Name.
            foreach (UTableLayoutItem myItem in myUEdit.ExtendSource.Items) SubSetControlInfo(myItem.ItemControl, myCollect);
        }
        /// <summary>
        /// 设置状态栏信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void myControl_Enter(object sender, EventArgs e) {
            Control myControl = sender as Control;
            if (myControl == null) return;
            // Only the Name is passed on. Whoever handles the hint bar is expected to resolve the
            // text from that name.
            SetHintBarInfo(myControl.Name);
        }
        /// <summary>
        /// 设置值经过修改与未保存标志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void myControl_KeyDown(object sender, KeyEventArgs e) {
            // Shortcut combinations such as Ctrl+C or Alt+key are not treated as edits. Plain
            // keys, Shift combinations and navigation keys like the arrows all call
            // OnValueChanged.
            if (e.Control || e.Alt) return;
            if (OnValueChanged != null) OnValueChanged();
        }
		#region If value changed method
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UNumericUpDown_ValueChanged(object sender, EventArgs e) {
			// No focus check is made, so a value set from code also reports a change.
			if (OnValueChanged != null) OnValueChanged();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UCheckBox_CheckedChanged(object sender, EventArgs e) {
			// The box must have focus, so Checked values assigned from code, for example while a
			// record loads, are not reported as edits.
			Control myActivate = sender as Control;
			if (!myActivate.Focused) return;
			if (OnValueChanged != null) OnValueChanged();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void URadioButton_CheckedChanged(object sender, EventArgs e) {
			// Unlike the check box handler, there is no focus test, so any checked-state change is
			// reported.
			if (OnValueChanged != null) OnValueChanged();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UComboBox_SelectedValueChanged(object sender, EventArgs e) {
			// Fires on every selected-value change, including one made from code.
			if (OnValueChanged != null) OnValueChanged();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UDateTimePicker_ValueChanged(object sender, EventArgs e) {
			// Reports every value change of the picker, whether it came from the user or from
			// code.
			if (OnValueChanged != null) OnValueChanged();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UComboBoxGrid_AfterSelectedRecord(object sender, EventArgs e) {
			// Shared by record selection and TextChanged, so a single edit may call OnValueChanged
			// more than once.
			if (OnValueChanged != null) OnValueChanged();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UComboBoxGrid_AfterNoFindRecord(object sender, CancelEventArgs e) {
			// A failed lookup still counts as an edit. The CancelEventArgs is left untouched, so
			// the grid's own handling of the miss goes ahead.
			if (OnValueChanged != null) OnValueChanged();
		}
		#endregion
		#endregion
	}
}
