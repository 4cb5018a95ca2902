/*
 * Declares department and cursor-position states and the contract for a pluggable
 * person-information dialog.
 */
using System.Windows.Forms;
using BRIRITOR.CysaRel.AuthInfo;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    /// <summary>
    /// 部门状态
    /// </summary>
    public enum DepartmentStates
    {
        Normal
    }

    /// <summary>
    /// 鼠标在头像选取框上的位置
    /// </summary>
    internal enum CursorPositionTypes
    {
        /// <summary>
        /// None is 0, the default when the cursor is over no handle.
        /// </summary>
        None,
        Right,
        Bottom,
        RightBottom,
        SizeAll
    }

    /// <summary>
    /// 人员资料窗体
    /// </summary>
    public interface IPersonInfo
    {
        bool IsUpdatePortrait { get; }

        void LoadData(MUserDefine model);

        /// <summary>
        /// Returns the standard WinForms dialog result so callers can test for OK.
        /// </summary>
        DialogResult ShowDialog();
    }
}
