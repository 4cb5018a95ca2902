/*
 * Holds process-wide registration data in static fields. Account, account type, headquarters flag,
 * technical registration number and organization code can be read by anyone but set only inside
 * this assembly. Company names, address, registration time and contact fields work the other way:
 * anyone can set them, but only this assembly can read them. Nothing is validated or persisted
 * here, and every value keeps its default until some code assigns it.
 */
using System;


namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 应用注册信息
    /// </summary>
    public static class RegisterInfo
    {
        #region 属性

        /// <summary>
        /// Null until assigned from inside this assembly. Callers reading AdminAccount before that
        /// get null.
        /// </summary>
        private static string s_AdminAccount = null;

        /// <summary>
        /// 用户账号
        /// </summary>
        public static string AdminAccount
        {
            get { return RegisterInfo.s_AdminAccount; }
            internal set { RegisterInfo.s_AdminAccount = value; }
        }

        /// <summary>
        /// Zero until assigned. No range is enforced, so any int is stored as given.
        /// </summary>
        private static int s_AccountType = 0;

        /// <summary>
        /// 账号类型
        /// </summary>
        public static int AccountType
        {
            get { return RegisterInfo.s_AccountType; }
            internal set { RegisterInfo.s_AccountType = value; }
        }

        /// <summary>
        /// An int rather than a bool, so values other than 0 and 1 are stored without checks.
        /// Callers must compare against 1.
        /// </summary>
        private static int s_IsLeaseMain = 0;

        /// <summary>
        /// 是否总部(是:1,对应IsLeaseMain,否:0)
        /// </summary>
        public static int IsLeaseMain
        {
            get { return RegisterInfo.s_IsLeaseMain; }
            internal set { RegisterInfo.s_IsLeaseMain = value; }
        }

        /// <summary>
        /// 单位中文名
        /// </summary>
        public static string RegisterCName
        {
            // The internal getter makes this write-only outside the assembly. External code can
            // supply the name but cannot read it back.
            internal get
            {
                return RegisterInfo.s_RegisterCName;
            }
            set
            {
                RegisterInfo.s_RegisterCName = value;
            }
        }
        private static string s_RegisterCName = null;

        /// <summary>
        /// 单位英文名
        /// </summary>
        public static string RegisterEName
        {
            internal get
            {
                return RegisterInfo.s_RegisterEName;
            }
            set
            {
                RegisterInfo.s_RegisterEName = value;
            }
        }
        private static string s_RegisterEName = null;

        /// <summary>
        /// 单位地址
        /// </summary>
        public static string Address
        {
            internal get
            {
                return RegisterInfo.s_Address;
            }
            set
            {
                RegisterInfo.s_Address = value;
            }
        }
        private static string s_Address = null;

        /// <summary>
        /// 管理员注册时间
        /// </summary>
        public static DateTime RegisterDate
        {
            internal get
            {
                return RegisterInfo.s_RegisterDate;
            }
            set
            {
                RegisterInfo.s_RegisterDate = value;
            }
        }
        /// <summary>
        /// new DateTime() is the DateTime default, equal to DateTime.MinValue. Readers cannot tell
        /// "never set" from an explicit MinValue.
        /// </summary>
        private static DateTime s_RegisterDate = new DateTime();

        /// <summary>
        /// 技术注册号
        /// </summary>
        public static string TechRegCode
        {
            // Read-only outside the assembly, like OrgCode. Both are null until internal code
            // assigns them.
            get { return RegisterInfo.s_TechRegCode; }
            internal set { RegisterInfo.s_TechRegCode = value; }
        }
        private static string s_TechRegCode = null;

        /// <summary>
        /// 组织机构代码
        /// </summary>
        public static string OrgCode
        {
            get { return RegisterInfo.s_OrgCode; }
            internal set { RegisterInfo.s_OrgCode = value; }
        }
        private static string s_OrgCode = null;

        /// <summary>
        /// 联系人
        /// </summary>
        public static string Linkman
        {
            // Linkman, Tel, Fax, Email and Remark follow the RegisterCName pattern: public setter,
            // internal getter, null default.
            internal get
            {
                return RegisterInfo.s_Linkman;
            }
            set
            {
                RegisterInfo.s_Linkman = value;
            }
        }
        private static string s_Linkman = null;

        /// <summary>
        /// 电话
        /// </summary>
        public static string Tel
        {
            internal get
            {
                return RegisterInfo.s_Tel;
            }
            set
            {
                RegisterInfo.s_Tel = value;
            }
        }
        private static string s_Tel = null;

        /// <summary>
        /// 传真
        /// </summary>
        public static string Fax
        {
            internal get
            {
                return RegisterInfo.s_Fax;
            }
            set
            {
                RegisterInfo.s_Fax = value;
            }
        }
        private static string s_Fax = null;

        /// <summary>
        /// 电子信箱
        /// </summary>
        public static string Email
        {
            internal get
            {
                return RegisterInfo.s_Email;
            }
            set
            {
                RegisterInfo.s_Email = value;
            }
        }
        private static string s_Email = null;

        /// <summary>
        /// 备注
        /// </summary>
        public static string Remark
        {
            internal get
            {
                return RegisterInfo.s_Remark;
            }
            set
            {
                RegisterInfo.s_Remark = value;
            }
        }
        /// <summary>
        /// The last backing field. As with the others, all threads in the process share its value,
        /// and the class applies no locking.
        /// </summary>
        private static string s_Remark = null;
        #endregion

    }
}
