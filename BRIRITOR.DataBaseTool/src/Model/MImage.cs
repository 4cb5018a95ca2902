/*
 * Entity for a named image row, mapped through the DBTable and DBField attributes. ImageName is
 * the column flagged for select and where usage. The picture is held as a System.Drawing.Image,
 * and the class does no byte conversion itself.
 */
using System.Drawing;

using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.DataBaseTool.Model
{
    /// <summary>
    /// 图像信息
    /// </summary>
    [DBTable("T_System_Image")]
    internal class MImage : MObjectAbstract
    {
        #region 构造方法

        public MImage()
        { }
		//***************************************
        public MImage(bool isSetAdd) 
            : base(isSetAdd)
        { }
        #endregion

        #region 属性

        [DBField("Image_Name", DBFieldUsages.SelectUsage | DBFieldUsages.WhereUsage)]
        public string ImageName
        {
            get;
            set;
        }
		//***************************************
        [DBField("Body")]
        public Image ImageBody
        {
            get;
            set;
        }
        #endregion
    }
}
