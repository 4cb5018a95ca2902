namespace BRIRITOR.UStyle.StyleManage.StyleResource
{
    /// <summary>
    /// The default skin: the images the controls draw and the default colour names (DefaultResource.resx).
    /// </summary>
    internal class DefaultResource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("BRIRITOR.UStyle.StyleManage.StyleResource.DefaultResource", typeof(DefaultResource).Assembly);
                return resourceMan;
            }
        }

        internal static string BoderDefaultColor
        {
            get { return ResourceManager.GetString("BoderDefaultColor"); }
        }

        internal static string BoderOnFousedColor
        {
            get { return ResourceManager.GetString("BoderOnFousedColor"); }
        }

        internal static string CommonBackColor
        {
            get { return ResourceManager.GetString("CommonBackColor"); }
        }

        internal static string CustomCaptionBackColor
        {
            get { return ResourceManager.GetString("CustomCaptionBackColor"); }
        }

        internal static string EmptyTextTipFontColor
        {
            get { return ResourceManager.GetString("EmptyTextTipFontColor"); }
        }

        internal static string FormCaptionTextColor
        {
            get { return ResourceManager.GetString("FormCaptionTextColor"); }
        }

        internal static string GridBackgroundColor
        {
            get { return ResourceManager.GetString("GridBackgroundColor"); }
        }

        internal static string GridBorderColor
        {
            get { return ResourceManager.GetString("GridBorderColor"); }
        }

        internal static string GridEvenRowBackColor
        {
            get { return ResourceManager.GetString("GridEvenRowBackColor"); }
        }

        internal static string GridOddRowBackColor
        {
            get { return ResourceManager.GetString("GridOddRowBackColor"); }
        }

        internal static string GridSelectionBackColor
        {
            get { return ResourceManager.GetString("GridSelectionBackColor"); }
        }

        internal static string GridSelectionForeColor
        {
            get { return ResourceManager.GetString("GridSelectionForeColor"); }
        }

        internal static string GridTitleForeColor
        {
            get { return ResourceManager.GetString("GridTitleForeColor"); }
        }

        internal static string GroupBoxBorderColor
        {
            get { return ResourceManager.GetString("GroupBoxBorderColor"); }
        }

        internal static string MustInputBackColor
        {
            get { return ResourceManager.GetString("MustInputBackColor"); }
        }

        internal static string NormalBackColor
        {
            get { return ResourceManager.GetString("NormalBackColor"); }
        }

        internal static string ReadOnlyBackColor
        {
            get { return ResourceManager.GetString("ReadOnlyBackColor"); }
        }

        internal static string TabControlBackColor
        {
            get { return ResourceManager.GetString("TabControlBackColor"); }
        }

        internal static string TreeNodeFocusBackColor
        {
            get { return ResourceManager.GetString("TreeNodeFocusBackColor"); }
        }

        internal static global::System.Drawing.Bitmap AddButton_Click
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddButton_Click"); }
        }

        internal static global::System.Drawing.Bitmap AddButton_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddButton_Hover"); }
        }

        internal static global::System.Drawing.Bitmap AddButton_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddButton_Normal"); }
        }

        internal static global::System.Drawing.Bitmap Browse_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Browse_Hover"); }
        }

        internal static global::System.Drawing.Bitmap Browse_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Browse_Normal"); }
        }

        internal static global::System.Drawing.Bitmap Button
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Button"); }
        }

        internal static global::System.Drawing.Bitmap ButtonEdit_Delete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonEdit_Delete"); }
        }

        internal static global::System.Drawing.Bitmap ButtonEdit_Ellipsis
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonEdit_Ellipsis"); }
        }

        internal static global::System.Drawing.Bitmap ButtonEdit_Right
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonEdit_Right"); }
        }

        internal static global::System.Drawing.Bitmap ButtonEdit_Search
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonEdit_Search"); }
        }

        internal static global::System.Drawing.Bitmap CheckBox
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("CheckBox"); }
        }

        internal static global::System.Drawing.Bitmap ColumnStyle_Excel
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ColumnStyle_Excel"); }
        }

        internal static global::System.Drawing.Bitmap ColumnStyle_Manage
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ColumnStyle_Manage"); }
        }

        internal static global::System.Drawing.Bitmap ColumnStyle_Recover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ColumnStyle_Recover"); }
        }

        internal static global::System.Drawing.Bitmap ColumnStyle_Setting
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ColumnStyle_Setting"); }
        }

        internal static global::System.Drawing.Bitmap Column_Editable
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Column_Editable"); }
        }

        internal static global::System.Drawing.Bitmap DetailButton_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DetailButton_Normal"); }
        }

        internal static global::System.Drawing.Bitmap Dialog
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Dialog"); }
        }

        internal static global::System.Drawing.Bitmap Drop
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Drop"); }
        }

        internal static global::System.Drawing.Bitmap DropDownBackGround
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DropDownBackGround"); }
        }

        internal static global::System.Drawing.Bitmap DropDownItem
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DropDownItem"); }
        }

        internal static global::System.Drawing.Bitmap Drop_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Drop_Hover"); }
        }

        internal static global::System.Drawing.Bitmap Drop_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Drop_Normal"); }
        }

        internal static global::System.Drawing.Bitmap ExportButton_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ExportButton_Hover"); }
        }

        internal static global::System.Drawing.Bitmap ExportButton_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ExportButton_Normal"); }
        }

        internal static global::System.Drawing.Bitmap Filter_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Filter_Normal"); }
        }

        internal static global::System.Drawing.Bitmap Filter_Process
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Filter_Process"); }
        }

        internal static global::System.Drawing.Bitmap FormCaption
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FormCaption"); }
        }

        internal static global::System.Drawing.Bitmap FormClose
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FormClose"); }
        }

        internal static global::System.Drawing.Bitmap FormMaximize
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FormMaximize"); }
        }

        internal static global::System.Drawing.Bitmap FormMinimize
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FormMinimize"); }
        }

        internal static global::System.Drawing.Bitmap FormNormal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FormNormal"); }
        }

        internal static global::System.Drawing.Bitmap FullMode_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FullMode_Hover"); }
        }

        internal static global::System.Drawing.Bitmap FullMode_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FullMode_Normal"); }
        }

        internal static global::System.Drawing.Bitmap GridArrow
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("GridArrow"); }
        }

        internal static global::System.Drawing.Bitmap GridButton_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("GridButton_Normal"); }
        }

        internal static global::System.Drawing.Bitmap GridViewHeader
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("GridViewHeader"); }
        }

        internal static global::System.Drawing.Bitmap HScrollBarArrow
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("HScrollBarArrow"); }
        }

        internal static global::System.Drawing.Bitmap HScrollBarThumb
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("HScrollBarThumb"); }
        }

        internal static global::System.Drawing.Bitmap HScrollBarTrack
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("HScrollBarTrack"); }
        }

        internal static global::System.Drawing.Bitmap HSplitButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("HSplitButton"); }
        }

        internal static global::System.Drawing.Bitmap HTrackBarThumb
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("HTrackBarThumb"); }
        }

        internal static global::System.Drawing.Bitmap HTrackBarTrack
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("HTrackBarTrack"); }
        }

        internal static global::System.Drawing.Bitmap HorizonSeparator
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("HorizonSeparator"); }
        }

        internal static global::System.Drawing.Bitmap MenuItem
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("MenuItem"); }
        }

        internal static global::System.Drawing.Bitmap MenuItemCheck
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("MenuItemCheck"); }
        }

        internal static global::System.Drawing.Bitmap Navigator_Add
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Navigator_Add"); }
        }

        internal static global::System.Drawing.Bitmap Navigator_Copy
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Navigator_Copy"); }
        }

        internal static global::System.Drawing.Bitmap Navigator_Delete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Navigator_Delete"); }
        }

        internal static global::System.Drawing.Bitmap Navigator_First
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Navigator_First"); }
        }

        internal static global::System.Drawing.Bitmap Navigator_Insert
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Navigator_Insert"); }
        }

        internal static global::System.Drawing.Bitmap Navigator_Last
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Navigator_Last"); }
        }

        internal static global::System.Drawing.Bitmap Navigator_Next
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Navigator_Next"); }
        }

        internal static global::System.Drawing.Bitmap Navigator_Previous
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Navigator_Previous"); }
        }

        internal static global::System.Drawing.Bitmap NotePanel_BackGround
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("NotePanel_BackGround"); }
        }

        internal static global::System.Drawing.Bitmap NotePanel_Icon
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("NotePanel_Icon"); }
        }

        internal static global::System.Drawing.Bitmap NumUpDown
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("NumUpDown"); }
        }

        internal static global::System.Drawing.Bitmap OverflowButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OverflowButton"); }
        }

        internal static global::System.Drawing.Bitmap PageButton_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageButton_Normal"); }
        }

        internal static global::System.Drawing.Bitmap PageButton_Selected
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageButton_Selected"); }
        }

        internal static global::System.Drawing.Bitmap PageItem_Add
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageItem_Add"); }
        }

        internal static global::System.Drawing.Bitmap PageItem_Default
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageItem_Default"); }
        }

        internal static global::System.Drawing.Bitmap PageItem_Folder
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageItem_Folder"); }
        }

        internal static global::System.Drawing.Bitmap PageItem_New
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageItem_New"); }
        }

        internal static global::System.Drawing.Bitmap PageItem_Wait
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageItem_Wait"); }
        }

        internal static global::System.Drawing.Bitmap PageLeft_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageLeft_Hover"); }
        }

        internal static global::System.Drawing.Bitmap PageLeft_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageLeft_Normal"); }
        }

        internal static global::System.Drawing.Bitmap PageRight_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageRight_Hover"); }
        }

        internal static global::System.Drawing.Bitmap PageRight_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PageRight_Normal"); }
        }

        internal static global::System.Drawing.Bitmap RadioButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RadioButton"); }
        }

        internal static global::System.Drawing.Bitmap RemoveButton_Click
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RemoveButton_Click"); }
        }

        internal static global::System.Drawing.Bitmap RemoveButton_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RemoveButton_Hover"); }
        }

        internal static global::System.Drawing.Bitmap RemoveButton_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RemoveButton_Normal"); }
        }

        internal static global::System.Drawing.Bitmap SimpleMode_Hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SimpleMode_Hover"); }
        }

        internal static global::System.Drawing.Bitmap SimpleMode_Normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SimpleMode_Normal"); }
        }

        internal static global::System.Drawing.Bitmap SizingGrip
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SizingGrip"); }
        }

        internal static global::System.Drawing.Bitmap SplitButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SplitButton"); }
        }

        internal static global::System.Drawing.Bitmap SplitDrop
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SplitDrop"); }
        }

        internal static global::System.Drawing.Bitmap StatusSplitButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("StatusSplitButton"); }
        }

        internal static global::System.Drawing.Bitmap StatusSplitDrop
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("StatusSplitDrop"); }
        }

        internal static global::System.Drawing.Bitmap StatusStrip
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("StatusStrip"); }
        }

        internal static global::System.Drawing.Bitmap TabClose
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TabClose"); }
        }

        internal static global::System.Drawing.Bitmap TabLeftRight
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TabLeftRight"); }
        }

        internal static global::System.Drawing.Bitmap TabPage
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TabPage"); }
        }

        internal static global::System.Drawing.Bitmap ToolStripBackGround
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ToolStripBackGround"); }
        }

        internal static global::System.Drawing.Bitmap VScrollBarArrow
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VScrollBarArrow"); }
        }

        internal static global::System.Drawing.Bitmap VScrollBarThumb
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VScrollBarThumb"); }
        }

        internal static global::System.Drawing.Bitmap VScrollBarTrack
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VScrollBarTrack"); }
        }

        internal static global::System.Drawing.Bitmap VSplitButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VSplitButton"); }
        }

        internal static global::System.Drawing.Bitmap VTrackBarThumb
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VTrackBarThumb"); }
        }

        internal static global::System.Drawing.Bitmap VTrackBarTrack
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VTrackBarTrack"); }
        }

        internal static global::System.Drawing.Bitmap VerticalSeparator
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("VerticalSeparator"); }
        }

        internal static global::System.Drawing.Bitmap Waiting
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Waiting"); }
        }

        internal static global::System.Drawing.Bitmap WaitingBackgroud
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WaitingBackgroud"); }
        }
    }
}
