using System.Data;
using System.Drawing;
using Mono.Data.Sqlite;

namespace BRIRITOR.Common.DBUtility.RJEntity.Ado
{
    /// <summary>
    /// 创建SQLite参数
    /// </summary>
    internal class CreateParamsOfSqlite : CreateParamsAbstract<SqliteParameter>
    {
        public CreateParamsOfSqlite(FieldCollection fieldCollection)
            : base(fieldCollection)
        {
        }

        protected override SqliteParameter CreateFieldParams(Model.MFieldInfo myField, object myValue)
        {
            SqliteParameter param = new SqliteParameter("@" + myField.FieldName, ParamsFactory.GetDbType(myField));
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
