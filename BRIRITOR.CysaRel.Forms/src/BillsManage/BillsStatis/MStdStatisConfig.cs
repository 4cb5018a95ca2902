/*
 * Maps one standard statistic column definition for a module onto a database table through DBTable
 * and DBField attributes, with Statis_Id as the primary key. BStatisticsManage reads such rows to
 * build a module's standard column list. It also uses them to seed each user's personal rows,
 * copying every field except StatisId into MUserStatisConfig.
 */
using System;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BillsStatis
{
    using BRIRITOR.Common.DBUtility.RJEntity;
    using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

    ///<summary>
    ///    单据统计项目表
    ///</summary>
    [DBTable( "Sys_C_Statis_Config" )]
    public class MStdStatisConfig : MObjectAbstract
    {
        #region 构造函数
        public MStdStatisConfig()
        {
        }

        /// <summary>
        /// The flag is passed unchanged to the MObjectAbstract constructor.
        /// </summary>
        public MStdStatisConfig( bool isSetAdd )
            : base( isSetAdd )
        {
        }
        #endregion

        #region 属性
        private string _StatisId;
        [DBField( "Statis_Id", DBFieldUsages.PrimaryKey )]
        public string StatisId
        {
            get { return this._StatisId; }
            set { this._StatisId = value; }
        }

        private string _ModuleId;
        [DBField( "Module_Id" )]
        public string ModuleId
        {
            get { return this._ModuleId; }
            set { this._ModuleId = value; }
        }

        private string _ColumnName;
        [DBField( "Column_Name" )]
        public string ColumnName
        {
            get { return this._ColumnName; }
            set { this._ColumnName = value; }
        }

        private string _ColumnTitle;
        [DBField( "Column_Title" )]
        public string ColumnTitle
        {
            get { return this._ColumnTitle; }
            set { this._ColumnTitle = value; }
        }

        /// <summary>
        /// Holds the integer value of a FunctionNames member; the manager turns it into a string
        /// and parses it with Enum.Parse, so a stored 1 becomes the member whose value is 1.
        /// </summary>
        private Int32 _FunctionType;
        [DBField( "Function_Type" )]
        public Int32 FunctionType
        {
            get { return this._FunctionType; }
            set { this._FunctionType = value; }
        }

        private Int32 _Accuracy;
        [DBField( "Accuracy" )]
        public Int32 Accuracy
        {
            get { return this._Accuracy; }
            set { this._Accuracy = value; }
        }

        private string _SuffixText;
        [DBField( "Suffix_Text" )]
        public string SuffixText
        {
            get { return this._SuffixText; }
            set { this._SuffixText = value; }
        }

        /// <summary>
        /// Copied unchanged into each seeded user row; the manager does not read it otherwise.
        /// </summary>
        private string _UpdateSign;
        [DBField( "Update_Sign" )]
        public string UpdateSign
        {
            get { return this._UpdateSign; }
            set { this._UpdateSign = value; }
        }
        #endregion
    }
}
