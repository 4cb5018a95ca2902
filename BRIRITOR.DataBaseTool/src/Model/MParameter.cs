/*
 * Maps one row of T_System_Parameter to an object. DBTable names the table, and each DBField names
 * a column, with Parameter_Name as the primary key. The data lives in private backing fields that
 * are hidden from the debugger, while the properties stay visible. The bool constructor passes its
 * flag on to MObjectAbstract, which calls SetAdd on the row's ModelManage when it is true.
 */
namespace BRIRITOR.DataBaseTool.Model
{
    using BRIRITOR.Common.DBUtility.RJEntity;
    using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
    using BRIRITOR.DataBaseTool;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [DBTable("T_System_Parameter")]
    internal class MParameter : MObjectAbstract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_ParameterName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_ParameterValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime m_LockTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_Remark;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MParameter()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MParameter(bool isSetAdd) : base(isSetAdd)
        {
        }

        /// <summary>
        /// This is the only column marked as the primary key, so it is the one that identifies a
        /// parameter row in the entity layer.
        /// </summary>
        [DBField("Parameter_Name", DBFieldUsages.PrimaryKey)]
        public string ParameterName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ParameterName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ParameterName = value;
            }
        }

        [DBField("Parameter_Value")]
        public string ParameterValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ParameterValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ParameterValue = value;
            }
        }

        /// <summary>
        /// LockTime is a value type, so a row that never had it set holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DBField("Lock_Time")]
        public DateTime LockTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_LockTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_LockTime = value;
            }
        }

        [DBField("Remark")]
        public string Remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Remark = value;
            }
        }
    }
}
