/*
 * Maps one row of Sys_C_Control_Group, a named and ordered group of entry controls, to properties
 * through DBTable and DBField attributes, with Group_Id marked as primary key.
 * BControlManage.GetControlGroup reads these rows by the two-character module prefix, ordered by
 * Group_Seq. GroupId is the value MControlModule.GetControlByGroup compares against each control's
 * GroupId.
 */
namespace BRIRITOR.CysaRel.Forms.EnterControl
{
    using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
    using System.Diagnostics;

    [DBTable("Sys_C_Control_Group")]
    public class MControlGroup : MObjectAbstract
    {
        /// <summary>
        /// Backing fields are hidden from the debugger, so only the properties appear when
        /// inspecting an instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_GroupId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_GroupName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_GroupSeq;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_ModuleId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_ParentModule;

        public MControlGroup()
        {
        }

        /// <summary>
        /// isSetAdd is handed unchanged to the MObjectAbstract base constructor.
        /// </summary>
        public MControlGroup(bool isSetAdd) : base(isSetAdd)
        {
        }

        [DBField("Group_Id", DBFieldUsages.PrimaryKey)]
        public string GroupId
        {
            get
            {
                return this.m_GroupId;
            }
            set
            {
                this.m_GroupId = value;
            }
        }

        [DBField("Group_Name")]
        public string GroupName
        {
            get
            {
                return this.m_GroupName;
            }
            set
            {
                this.m_GroupName = value;
            }
        }

        [DBField("Group_Seq")]
        public int GroupSeq
        {
            get
            {
                return this.m_GroupSeq;
            }
            set
            {
                this.m_GroupSeq = value;
            }
        }

        /// <summary>
        /// Holds the two-character module prefix that GetControlGroup queries with, not a full
        /// module id.
        /// </summary>
        [DBField("Module_Id")]
        public string ModuleId
        {
            get
            {
                return this.m_ModuleId;
            }
            set
            {
                this.m_ModuleId = value;
            }
        }

        [DBField("Parent_Module")]
        public string ParentModule
        {
            get
            {
                return this.m_ParentModule;
            }
            set
            {
                this.m_ParentModule = value;
            }
        }
    }
}
