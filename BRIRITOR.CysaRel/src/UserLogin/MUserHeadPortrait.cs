using System.Drawing;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.UserLogin
{
    /// <summary>
    /// 头像实体类
    /// </summary>
    [DBTableAttribute("T_User_HeadPortrait")]
    public class MUserHeadPortrait : MObjectAbstract
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MUserHeadPortrait()
        { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isSetAdd">是否设置新增</param>
        public MUserHeadPortrait(bool isSetAdd)
            : base(isSetAdd)
        { }

        #region IRJEntityProperties 成员

        /// <summary>
        /// 用户ID
        /// </summary>
        [DBFieldAttribute("User_Id", DBFieldUsages.PrimaryKey_Assign)]
        public string UserId { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        [DBFieldAttribute("Head_Portrait")]
        public Bitmap HeadPortrait { get; set; }

        #endregion
    }
}
