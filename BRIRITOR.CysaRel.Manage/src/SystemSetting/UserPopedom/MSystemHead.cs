/*
 * Defines an entity whose DBTable and DBField attributes map it to the Sys_C_HeadPortrait table.
 * Each record holds a portrait image, keyed by Record_Id and ordered by Seq_No.
 */
using System.Drawing;


namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
    
    /// <summary>
    /// The column names come from the attributes, so RecordId is stored as Record_Id.
    /// </summary>
    [DBTable("Sys_C_HeadPortrait")]
    class MSystemHead:MObjectAbstract
    {

        #region 属性定义

        /// <summary>
        /// 记录ID
        /// </summary>
        [DBField("Record_Id", DBFieldUsages.PrimaryKey)]
        public string RecordId { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        [DBField("HeadPortrait")]
        public Bitmap HeadPortrait { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [DBField("Seq_No")]
        public int SeqNo { get; set; }
        
        #endregion 属性定义

        #region 构造函数
        /// <summary>
        /// 初始化“头像信息表”实例
        /// </summary>
        public MSystemHead()
        {

        }
        #endregion
    }

}
