using System;
using System.Text;
using System.IO;
using System.Data;
using System.Xml;

using BRIRITOR.DataManage.Model;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    /// <summary>
    /// Builds DataSets from exported table XML. It caches one generated schema, keyed by the
    /// schema path and the mapping it was generated from.
    /// </summary>
    public static class BSchemaManage
    {
        /// <summary>
        /// Path and mapping the cached schema body was generated for. The body is rebuilt when
        /// either changes, so the partition files of one table reuse it, and a later backup whose
        /// alias names other columns gets its own.
        /// </summary>
        private static string m_SchemaName;
        private static MAliasMapping m_SchemaMapping;
        private static string m_SchemaBody;

        #region -- SwitchColumnType 将列类型进行对换 --
        /// <summary>
        /// 将列类型进行对换
        /// </summary>
        /// <param name="columnType"></param>
        /// <returns></returns>
        private static string SwitchColumnType(string columnType)
        {
            // Any code other than the four listed falls back to string, so an unknown column type
            // still yields a schema. The names are XML Schema type names.
            string returnType = "string"; 
            switch (columnType)
            {
                case "100": returnType = "unsignedInt";
                    break;
                case "101": returnType = "string";
                    break;
                case "102": returnType = "long";
                    break;
                case "103": returnType = "dateTime";
                    break;
            }
            return returnType;
        }
        #endregion

        #region -- CreateSchemaManage 创建架构 --
        /// <summary>
        /// 创建架构
        /// </summary>
        /// <returns></returns>
        private static string CreateSchemaManage(MAliasMapping model)
        {
            StringBuilder sb = new StringBuilder(1000);
            sb.AppendLine("<?xml version=\"1.0\" standalone=\"yes\"?>");
            sb.AppendLine("<xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">");
            // MainDataTable is the table alias, so callers find the loaded table with
            // Tables[alias].
            sb.AppendFormat("<xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:MainDataTable=\"{0}\" msdata:UseCurrentLocale=\"true\">", model.TableAlias);
            sb.AppendLine("<xs:complexType>");
            sb.AppendLine("<xs:choice minOccurs=\"0\" maxOccurs=\"unbounded\">");
            sb.AppendFormat("<xs:element name=\"{0}\">", model.TableAlias);
            sb.AppendLine("<xs:complexType>");
            sb.AppendLine("<xs:sequence>");
            // One optional element per mapped column, so rows that lack a column still load.
            foreach (MColumnInfo item in model.FieldMapping.Values )
            {
                string columnType = SwitchColumnType(item.ColumnType);
                sb.AppendFormat("<xs:element name=\"{0}\" minOccurs=\"0\" type=\"xs:{1}\" />", item.AliasName, columnType);
                sb.AppendLine();
            }
            sb.AppendLine("</xs:sequence>");
            sb.AppendLine("</xs:complexType>");
            sb.AppendLine("</xs:element>");
            sb.AppendLine("</xs:choice>");
            sb.AppendLine("</xs:complexType>");
            sb.AppendLine("</xs:element>");
            sb.AppendLine("</xs:schema>");
            return sb.ToString();
        }
        #endregion

        #region -- CreateDataSet(string filePath) 用于外层调用 --
        /// <summary>
        /// 用于外层调用
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static DataSet CreateDataSet(string schemaFilePath, string filePath, MAliasMapping myMapping)
        {
            DataSet dataSet = new DataSet();
            // No DTD or external resource is processed while reading backup files.
            XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            // An exported schema file wins; the generated schema is used only when that file is
            // absent.
            if (File.Exists(schemaFilePath))
            {
                using (XmlReader schemaReader = XmlReader.Create(schemaFilePath, readerSettings)) dataSet.ReadXmlSchema(schemaReader);
            }
            else
            {
                if (schemaFilePath != m_SchemaName || myMapping != m_SchemaMapping)
                {
                    m_SchemaName = schemaFilePath;
                    m_SchemaMapping = myMapping;
                    m_SchemaBody = CreateSchemaManage(myMapping);
                }
                if (!string.IsNullOrEmpty(m_SchemaBody)) 
                {
                    StringReader myReader = new StringReader(m_SchemaBody);
                    dataSet.ReadXmlSchema(myReader);
                }
            }
            
            // Data is read after the schema so columns take the schema types; without a schema
            // ReadXml infers every column as string.
            using (XmlReader dataReader = XmlReader.Create(filePath, readerSettings)) dataSet.ReadXml(dataReader);
            return dataSet;
        }
        #endregion
    }
}
