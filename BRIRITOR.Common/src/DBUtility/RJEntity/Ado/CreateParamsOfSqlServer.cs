/*
 * Turns one field description and value into a SqlParameter named after the column. The field's
 * attribute type picks the SqlDbType, and some values are converted before they are set: enums
 * become Int, and bitmaps become PNG bytes. Invalid dates are sent as NULL, and a declared length
 * sets the parameter size.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Data;
using BRIRITOR.Common.Properties;

namespace BRIRITOR.Common.DBUtility.RJEntity.Ado
{
    /// <summary>
    /// 创建SQLServer参数
    /// </summary>
    internal class CreateParamsOfSqlServer : CreateParamsAbstract<SqlParameter>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fieldCollection">模型的字段集合</param>
        public CreateParamsOfSqlServer(FieldCollection fieldCollection)
            : base(fieldCollection)
        {
        }

        /// <summary>
        /// 创建ADO.NET参数接口
        /// </summary>
        /// <param name="myField">字段信息</param>
        /// <param name="myValue">值</param>
        /// <returns>用于参数化的数据参数</returns>
        protected override SqlParameter CreateFieldParams(Model.MFieldInfo myField, object myValue)
        {
            SqlParameter sqlParam = null;
            bool isValid = true;
            // The enum check comes before the type switch, so an enum field is sent as Int
            // whatever its AttributeTypeName says.
            if (myField.IsEnum)
            {
                // The boxed value is unboxed straight to int, so the model's value must box to an
                // int for this cast to succeed.
                myValue = (int)myValue;
                sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Int);
            }
            else
            {
                switch (myField.AttributeTypeName)
                {
                    case Model.AttributeTypes.String:
                        // String maps to non-Unicode VarChar, while NString below maps to
                        // NVarChar, so the field's declared type decides how non-ASCII text is
                        // sent.
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.VarChar);
                        break;
                    case Model.AttributeTypes.NString:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.NVarChar);
                        break;
                    case Model.AttributeTypes.Char:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Char);
                        break;
                    case Model.AttributeTypes.DateTime:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.DateTime);
                        // An empty or invalid date is sent as a database NULL instead of
                        // writing a placeholder date.
                        isValid = JudgeDateValidate(myValue);
                        break;
                    case Model.AttributeTypes.Int32:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Int);
                        break;
                    case Model.AttributeTypes.Int64:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.BigInt);
                        break;
                    case Model.AttributeTypes.Single:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Real);
                        break;
                    case Model.AttributeTypes.Double:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Float);
                        break;
                    case Model.AttributeTypes.Decimal:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Decimal);
                        break;
                    case Model.AttributeTypes.Boolean:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Bit);
                        break;
                    case Model.AttributeTypes.Binary:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Image);
                        break;
                    // Image and Binary share the Image column type; only Image converts its value,
                    // and Binary values are passed through as they are.
                    case Model.AttributeTypes.Image:
                        sqlParam = new SqlParameter(myField.FieldName, SqlDbType.Image);
                        // A value that isn't a Bitmap becomes null through the as-cast and is then
                        // stored as a null value.
                        myValue = ConvertBitmap(myValue as Bitmap);
                        break;
                    default:
                        // Any attribute type without a case here stops parameter creation with an
                        // ArgumentOutOfRange exception carrying the type's name.
                        throw new RJEntityException(ExceptionType.ArgumentOutOfRange, myField.AttributeTypeName.ToString());
                }
            }

            // When the date check fails, Value is set to DBNull.
            if (isValid)
                sqlParam.Value = myValue;
            else
                sqlParam.Value = DBNull.Value;
            // A length of -1 means no size is given, and SqlClient then sizes the parameter from
            // its value.
            if (myField.Length != -1)
                sqlParam.Size = myField.Length;
            return sqlParam;
        }
    }
}
