/*
 * Describes one row of the Sys_L_Max_Number table. The DBTable and DBField attributes map each
 * property to a column, with NumberId as the primary key. A record ties a coding rule, a number
 * date, a business code and a prefix to the current number held in MaxNumber. Both constructors
 * only forward to the matching MObjectAbstract constructor.
 */
using System;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.LocalCode
{
    /// <summary>
    /// 最大编码记录
    /// </summary>
    [DBTable("Sys_L_Max_Number")]
    public class MMaxCodeNum : MObjectAbstract
    {
        /// <summary>
        /// 编码号段编号
        /// </summary>
        private string myNumberId;
        /// <summary>
        /// 编码号段编号
        /// </summary>
        [DBField("Number_Id", DBFieldUsages.PrimaryKey)]
        public string NumberId
        {
            // Bound to Number_Id, the column the mapping marks as primary key, so this value
            // identifies the row.
            get { return myNumberId; }
            set { myNumberId = value; }
        }

        /// <summary>
        /// 编码规则
        /// </summary>
        private string myRuleId;
        /// <summary>
        /// 编码规则
        /// </summary>
        [DBField("Rule_UUID")]
        public string RuleId
        {
            get { return myRuleId; }
            set { myRuleId = value; }
        }

        /// <summary>
        /// 号段日期
        /// </summary>
        private DateTime myNumberDate;
        /// <summary>
        /// 号段日期
        /// </summary>
        [DBField("Number_Date")]
        public DateTime NumberDate
        {
            // Left unset, this DateTime keeps its default, DateTime.MinValue.
            get { return myNumberDate; }
            set { myNumberDate = value; }
        }

        /// <summary>
        /// 当前号
        /// </summary>
        private int myMaxNumber;
        /// <summary>
        /// 当前号
        /// </summary>
        [DBField("Max_Number")]
        public int MaxNumber
        {
            // Left unset, this is 0, the int default; the setter stores any value as given, with
            // no range check.
            get { return myMaxNumber; }
            set { myMaxNumber = value; }
        }

        /// <summary>
        /// 业务代码
        /// </summary>
        private string myBizCode;
        /// <summary>
        /// 业务代码
        /// </summary>
        [DBField("Biz_Code")]
        public string BizCode
        {
            get { return myBizCode; }
            set { myBizCode = value; }
        }

        /// <summary>
        /// 号段前缀
        /// </summary>
        private string myNumberPrefix;
        /// <summary>
        /// 号段前缀
        /// </summary>
        [DBField("Number_Prefix")]
        public string NumberPrefix
        {
            // Stored as given, null included.
            get { return myNumberPrefix; }
            set { myNumberPrefix = value; }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public MMaxCodeNum() : base() { }

        /// <summary>
        /// 构造方法
        /// </summary>
        public MMaxCodeNum(bool isSetAdd)
            : base(isSetAdd){}
    }
}
