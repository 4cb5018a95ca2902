/*
 * Declares the operations that build ADO.NET parameters for a model: by record state, select by
 * primary key values, relation lookup, and updates of named fields only. A factory picks the
 * implementation for each database type. GetDbType gives every implementation one shared mapping
 * from field type to DbType.
 */
using System;
using System.Data;

namespace BRIRITOR.Common.DBUtility.RJEntity.Ado
{
    /// <summary>
    /// 创建模型操作的ADO.NET参数。
    /// </summary>
    internal interface ICreateParams
    {
        IDataParameter[] CreateParams(object model, RecordStates objState, Type myType);
        IDataParameter[] CreateParamsOfSelect(Type myType, params object[] primaryValues);
        IDataParameter CreateRelationParams(Type myType, object relationValue);
        IDataParameter[] CreateModifyParams(object model, Type myType, string[] updateFields);
    }

    /// <summary>
    /// 按数据库类型创建参数创建器。
    /// </summary>
    internal static class ParamsFactory
    {
        /// <summary>
        /// SqlServer has its own class. SQLite and MySQL share the generic class, differing only in
        /// their provider parameter type. Every other type throws RJEntityException NotSupported.
        /// </summary>
        public static ICreateParams CreateParamObj(DatabaseTypes dbType, FieldCollection fieldCollection)
        {
            switch (dbType)
            {
                case DatabaseTypes.SqlServer:
                    return new CreateParamsOfSqlServer(fieldCollection);
                case DatabaseTypes.SQLite:
                    return new CreateParamsOfDbParameter<Mono.Data.Sqlite.SqliteParameter>(fieldCollection);
                case DatabaseTypes.MySQL:
                    return new CreateParamsOfDbParameter<MySqlConnector.MySqlParameter>(fieldCollection);
                default:
                    throw new RJEntityException(ExceptionType.NotSupported, dbType.ToString());
            }
        }

        /// <summary>
        /// 字段类型对应的通用数据库类型。
        /// </summary>
        public static DbType GetDbType(Model.MFieldInfo myField)
        {
            // The enum check comes first, so an enum property is Int32 whatever its
            // AttributeTypeName says.
            if (myField.IsEnum) return DbType.Int32;
            switch (myField.AttributeTypeName)
            {
                // Char maps to fixed-length non-Unicode text, and Binary and Image both map to
                // Binary. Any type not listed here falls to String.
                case Model.AttributeTypes.Char: return DbType.AnsiStringFixedLength;
                case Model.AttributeTypes.DateTime: return DbType.DateTime;
                case Model.AttributeTypes.Int32: return DbType.Int32;
                case Model.AttributeTypes.Int64: return DbType.Int64;
                case Model.AttributeTypes.Single: return DbType.Single;
                case Model.AttributeTypes.Double: return DbType.Double;
                case Model.AttributeTypes.Decimal: return DbType.Decimal;
                case Model.AttributeTypes.Boolean: return DbType.Boolean;
                case Model.AttributeTypes.Binary:
                case Model.AttributeTypes.Image: return DbType.Binary;
                default: return DbType.String;
            }
        }
    }
}
