using System.Data;
using System.Drawing;
using MySqlConnector;

namespace BRIRITOR.Common.DBUtility.RJEntity.Ado
{
    /// <summary>
    /// 创建MySQL参数
    /// </summary>
    internal class CreateParamsOfMySql : CreateParamsAbstract<MySqlParameter>
    {
        public CreateParamsOfMySql(FieldCollection fieldCollection)
            : base(fieldCollection)
        {
        }

        protected override MySqlParameter CreateFieldParams(Model.MFieldInfo myField, object myValue)
        {
            MySqlParameter param = new MySqlParameter("@" + myField.FieldName, ParamsFactory.GetDbType(myField));
            bool isValid = true;
            if (myField.IsEnum)
                myValue = (int)myValue;
            else if (myField.AttributeTypeName == Model.AttributeTypes.DateTime)
                isValid = JudgeDateValidate(myValue);
            else if (myField.AttributeTypeName == Model.AttributeTypes.Image)
                myValue = ConvertBitmap(myValue as Bitmap);
            if (isValid)
                param.Value = myValue;
            if (myField.Length > 0)
                param.Size = myField.Length;
            return param;
        }
    }
}
