using System.Reflection;
using System.Windows.Forms;
using BRIRITOR.DataManage.RecoveryPanel;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using Xunit;
using static BRIRITOR.Tests.P010.FormSteps;

namespace BRIRITOR.Tests.P010
{
    /// <summary>
    /// The recovery dialog (FrmDataRecovery) whose choices UcExecuteProcess hands to RecoveryFlowManage.
    /// </summary>
    public class RecoveryFormTests
    {
        /// <summary>
        /// The range: the system tree, read-only in the Designer, takes its button (ButtonExc, as the file box
        /// does when a file is to be picked) while "part" is chosen, so its drop-down opens; it is shut again
        /// (Standard, as the Designer starts it) when "all" is chosen.
        /// </summary>
        [Fact]
        public void RecoveryDialog_OpensTheSystemTreeOnlyForAPartialRecovery()
        {
            OnUiThread(() =>
            {
                using (FrmDataRecovery form = new FrmDataRecovery())
                {
                    Set(form, "t_rdb_Part", "Checked", true);
                    Assert.Equal(ReadOnlyTypes.ButtonExc, Get(form, "t_cmb_System", "ReadOnlyType"));
                    UComboBoxTree tree = (UComboBoxTree)typeof(FrmDataRecovery)
                        .GetField("t_cmb_System", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    typeof(UComboBoxBase).GetMethod("DropDownButtonFunction", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(tree, null);
                    ToolStripDropDown menu = (ToolStripDropDown)typeof(UComboBoxBase)
                        .GetField("m_DropMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree);
                    Assert.NotNull(menu);
                    menu.Close();

                    Set(form, "t_rdb_All", "Checked", true);
                    Assert.Equal(ReadOnlyTypes.Standard, Get(form, "t_cmb_System", "ReadOnlyType"));
                }
            });
        }
    }
}
