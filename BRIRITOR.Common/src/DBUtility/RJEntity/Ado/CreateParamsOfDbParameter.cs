/*
 * Builds one parameter per mapped field for providers whose parameter type derives from
 * DbParameter, such as the SQLite and MySQL types chosen in ParamsFactory.
 */
using System.Data;
using System.Data.Common;
using System.Drawing;

namespace BRIRITOR.Common.DBUtility.RJEntity.Ado
{
    /// <summary>
    /// 创建ADO.NET提供程序(SQLite、MySQL)的参数
    /// </summary>
    internal class CreateParamsOfDbParameter<T> : CreateParamsAbstract<T> where T : DbParameter, new()
    {
        public CreateParamsOfDbParameter(FieldCollection fieldCollection)
            : base(fieldCollection)
        {
        }

        protected override T CreateFieldParams(Model.MFieldInfo myField, object myValue)
        {
            T param = new T();
            // The name is "@" plus the field name, and the type comes from the shared GetDbType
            // mapping.
            param.ParameterName = "@" + myField.FieldName;
            param.DbType = ParamsFactory.GetDbType(myField);
            bool isValid = true;
            // Enum values are stored as their int value, matching the Int32 type GetDbType gives
            // enums.
            if (myField.IsEnum)
                myValue = (int)myValue;
            else if (myField.AttributeTypeName == Model.AttributeTypes.DateTime)
                isValid = JudgeDateValidate(myValue);
            else if (myField.AttributeTypeName == Model.AttributeTypes.Image)
                myValue = ConvertBitmap(myValue as Bitmap);
            // When the date check fails, Value is left unset.
            if (isValid)
                param.Value = myValue;
            // A zero or negative length leaves Size to the provider.
            if (myField.Length > 0)
                param.Size = myField.Length;
            return param;
        }
    }
}
