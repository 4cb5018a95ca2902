/*
 * Maps one row of a user's personal statistic columns onto a database table through attribute
 * mappings, keyed by Record_Id. BStatisticsManage creates these rows in two ways: by copying
 * standard rows the first time a user opens a module, or from the user's edited list on save. It
 * reads them back by matching Module_Id and User_Sign against the current user. A save deletes
 * that user's rows for the module and writes fresh ones, so the whole set of rows, not any single
 * row, is what changes.
 */
using System;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BillsStatis
{
    ///<summary>
    ///    用户个性统计配置表
    ///</summary>
    [DBTable( "Sys_L_Statis_Config" )]
    public class MUserStatisConfig : MObjectAbstract
    {
        #region 构成函数
        public MUserStatisConfig()
        {
        }

        /// <summary>
        /// The manager builds every new row with this constructor, passing true, before handing it
        /// to UpdateModel.
        /// </summary>
        public MUserStatisConfig( bool isSetAdd )
            : base( isSetAdd )
        {
        }
        #endregion

        #region 属性
        private string _RecordId;
        /// <summary>
        /// The manager fills this with a new Guid in "N" format for each row it writes, including
        /// rows rewritten on save after the old ones are deleted.
        /// </summary>
        [DBField( "Record_Id", DBFieldUsages.PrimaryKey )]
        public string RecordId
        {
            get { return this._RecordId; }
            set { this._RecordId = value; }
        }

        private string _StatisId;
        [DBField( "Statis_Id" )]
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
        /// Holds a FunctionNames value as an integer, written from the enum's GetHashCode on save
        /// or copied from the standard row when seeding, and parsed back with Enum.Parse on read.
        /// </summary>
        private int _FunctionType;
        [DBField( "Function_Type" )]
        public int FunctionType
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

        private string _UserSign;
        /// <summary>
        /// Set to the current user's id; together with Module_Id it selects the rows one user reads
        /// and replaces.
        /// </summary>
        [DBField( "User_Sign" )]
        public string UserSign
        {
            get { return this._UserSign; }
            set { this._UserSign = value; }
        }

        /// <summary>
        /// The manager copies this from the standard row when seeding and does not set it on save.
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
