namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 控件类型枚举
    /// </summary>
    public enum ControlTypes
    {
        /// <summary>
        /// 表示类型未知，不属于任何UStyle控件
        /// </summary>
        None = 0,
        /// <summary>
        /// Label控件
        /// </summary>
        ULabel = 1,
        /// <summary>
        /// Button控件
        /// </summary>
        UButton,
        /// <summary>
        /// ButtonEdit控件
        /// </summary>
        UButtonEdit,
        /// <summary>
        /// CheckBox控件
        /// </summary>
        UCheckBox,
        /// <summary>
        /// ComboBox控件
        /// </summary>
        UComboBox,
        /// <summary>
        /// UComboBoxBase控件
        /// </summary>
        UComboBoxBase,
        /// <summary>
        /// DataGridView控件
        /// </summary>
        UDataGridView,
        /// <summary>
        /// GroupBox控件
        /// </summary>
        UGroupBox,
        /// <summary>
        /// HScrollBar控件
        /// </summary>
        UHScrollBar,
        /// <summary>
        /// VScrollBar控件
        /// </summary>
        UVScrollBar,
        /// <summary>
        /// ListBox控件
        /// </summary>
        UListBox,
        /// <summary>
        /// ListView控件
        /// </summary>
        UListView,
        /// <summary>
        /// NumericUpDown控件
        /// </summary>
        UNumericUpDown,
        /// <summary>
        /// Panel控件
        /// </summary>
        UPanel,
        /// <summary>
        /// PrintPreviewControl控件
        /// </summary>
        UPrintPreviewControl,
        /// <summary>
        /// RadioButton控件
        /// </summary>
        URadioButton,
        /// <summary>
        /// RichTextBox控件
        /// </summary>
        URichTextBox,
        /// <summary>
        /// SplitContainer控件
        /// </summary>
        USplitContainer,
        /// <summary>
        /// TabControl控件
        /// </summary>
        UTabControl,
        /// <summary>
        /// TableLayoutPanel控件
        /// </summary>
        UTableLayoutPanel,
        /// <summary>
        /// TextBox控件
        /// </summary>
        UTextBox,
        /// <summary>
        /// ToolTip控件
        /// </summary>
        UToolTip,
        /// <summary>
        /// TrackBar控件
        /// </summary>
        UTrackBar,
        /// <summary>
        /// TreeView控件
        /// </summary>
        UTreeView,
        /// <summary>
        /// SimpleQuery控件
        /// </summary>
        USimpleQuery,
        /// <summary>
        /// AdvancedQuery控件
        /// </summary>
        UAdvancedQuery,
        /// <summary>
        /// AttachmentPanel控件
        /// </summary>
        UAttachmentPanel,
        /// <summary>
        /// BarCode控件
        /// </summary>
        UBarCode,
        /// <summary>
        /// ComboBoxGrid控件
        /// </summary>
        UComboBoxGrid,
        /// <summary>
        /// ComboBoxTree控件
        /// </summary>
        UComboBoxTree,
        /// <summary>
        /// DataGridViewExtend控件
        /// </summary>
        UDataGridViewExtend,
        /// <summary>
        /// DateTimePicker控件
        /// </summary>
        UDateTimePicker,
        /// <summary>
        /// Navigator控件
        /// </summary>
        UNavigator,
        /// <summary>
        /// NotePanel控件
        /// </summary>
        UNotePanel,
        /// <summary>
        /// PageContainer控件
        /// </summary>
        UPageContainer,
        /// <summary>
        /// PaginationGrid控件
        /// </summary>
        UPaginationGrid,
        /// <summary>
        /// ProgressPanel控件
        /// </summary>
        UProgressPanel,
        /// <summary>
        /// SplitGroupBox控件
        /// </summary>
        USplitGroupBox,
        /// <summary>
        /// SwitchGroupBox控件
        /// </summary>
        USwitchGroupBox,
        /// <summary>
        /// TextBoxPopup控件
        /// </summary>
        UTextBoxPopup,
        /// <summary>
        /// ZoomTrackBar控件
        /// </summary>
        UZoomTrackBar,
        /// <summary>
        /// DateTimeText控件
        /// </summary>
        UDateTimeText,
        /// <summary>
        /// MultiDateSelector控件
        /// </summary>
        UMultiDateSelector,
        /// <summary>
        /// UComboBoxRadio控件
        /// </summary>
        UComboBoxRadio,
        /// <summary>
        /// UMultiDateTimePicker控件
        /// </summary>
        UMultiDateTimePicker,
        /// <summary>
        /// UComboBoxContainer控件
        /// </summary>
        UComboBoxContainer,
        /// <summary>
        /// UQRCode控件
        /// </summary>
        UQRCode,
        /// <summary>
        /// URichTextBoxEditor控件
        /// </summary>
        URichTextBoxEditor,
        /// <summary>
        /// ULoopScrollBox控件
        /// </summary>
        ULoopScrollBox,
        /// <summary>
        /// UMultiEditorBox控件
        /// </summary>
        UMultiEditorBox,
    }
}
