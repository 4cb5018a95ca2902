/*
 * Base for builders that turn an XML code-table update into lists of SQL statements. Subclasses
 * implement CreateUpdateSqlList and use the two protected helpers: one reads the text of a child
 * node, the other renders that text as a SQL literal for the field's type. TableConfig is fixed by
 * the constructor. AppConfig is set separately and must be assigned before FormatFieldValue
 * formats a Date field, because that branch reads its database type.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate.XmlReport
{
    internal abstract class BCreateByXmlAbstract
    {
        public MCodeTable TableConfig
        {
            get;
            private set;
        }
        public MAppConfig AppConfig
        {
            get;
            set;
        }
        //操作编码表的xml数据流
        public byte[] XmlBody
        {
            get;
            set;
        }
        public BCreateByXmlAbstract(MCodeTable myTableConfig)
        {
            TableConfig = myTableConfig;
        }

        public abstract List<string> CreateUpdateSqlList(MCodeFile myCodeFile);

        /// <summary>
        /// Wraps the text in single quotes and doubles each embedded quote, so O'Neil becomes
        /// 'O''Neil'. Null gives ''.
        /// </summary>
        private static string QuoteSqlValue(string msg)
        {
            return "'" + (msg ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// True when the trimmed text parses as an invariant-culture long or as a boolean, such as
        /// " 42 " or "False". Text like "4.5" or "abc" fails.
        /// </summary>
        private static bool IsPlainLiteral(string msg)
        {
            long longValue;
            bool boolValue;
            string trimmed = msg.Trim();
            return long.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue)
                || bool.TryParse(trimmed, out boolValue);
        }

        /// <summary>
        /// Field types not listed in the switch fall through and produce an empty string.
        /// </summary>
        protected string FormatFieldValue(MCodeField myField, string msg)
        {
            string result = string.Empty;
            switch(myField.FieldType)
            {
                case FieldTypes.String:
                    result = QuoteSqlValue(msg);
                    break;
                // For OleDb, an empty value becomes NULL and a bare value is wrapped as #value#. A
                // value that already contains # or a quote, or any value for another database
                // type, is quoted instead.
                case FieldTypes.Date:
                    if(AppConfig.BizDBType == DatabaseTypes.OleDb && string.IsNullOrEmpty(msg))
                        result = "NULL";
                    else if(AppConfig.BizDBType == DatabaseTypes.OleDb && (msg == null || (msg.IndexOf('#') < 0 && msg.IndexOf('\'') < 0)))
                        result = string.Format("#{0}#",msg);
                    else
                        result = QuoteSqlValue(msg);
                    break;
                case FieldTypes.Decimal:
                    if(string.IsNullOrEmpty(msg))
                        result = "NULL";
                    else
                        result = QuoteSqlValue(msg);
                    break;
                // Empty text becomes NULL. A plain number or boolean is emitted unquoted and
                // untrimmed, so " 42" stays " 42". Anything else is quoted.
                case FieldTypes.Long:
                case FieldTypes.Bool:
                    if(string.IsNullOrEmpty(msg))
                        result = "NULL";
                    else if(IsPlainLiteral(msg))
                        result = msg;
                    else
                        result = QuoteSqlValue(msg);
                    break;
                // Unlike Decimal, whitespace-only text also maps to NULL here. Any non-blank text
                // is always quoted.
                case FieldTypes.Integer:
                    if(string.IsNullOrEmpty(msg.Trim()))
                        result = "NULL";
                    else
                        result = QuoteSqlValue(msg);
                    break;
            }
            return result;
        }
        /// <summary>
        /// nodeName is evaluated as an XPath relative to myParent. A missing node yields an empty
        /// string, and InnerText joins the text of all descendants.
        /// </summary>
        protected string ReadNodeValueOfString(XmlNode myParent, string nodeName)
        {
            XmlNode node = myParent.SelectSingleNode(nodeName);
            if(node == null)
                return string.Empty;
            string result = node.InnerText;
            return result;
        }
    }
}
