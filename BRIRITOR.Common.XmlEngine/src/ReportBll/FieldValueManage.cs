/*
 * Prepares and reads field values for a template-driven report engine. SwitchBinaryFieldType works
 * over a DataSet. For each Binary template field it swaps the column for a byte[] column decoded
 * from Base64 text, and in each Date field it turns blank cells into DBNull. GetFieldValue is the
 * read path. It takes a value from the settled dictionary given to the constructor, or from the
 * current DataRow or dictionary. Blank Binary values may be fetched through the OnReadByteData
 * callback. The result is then formatted by the node's DataType: blank results come back as null,
 * and formatting failures fall back to the raw value.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace BRIRITOR.Common.XmlEngine.ReportBll
{
    /// <summary>
    /// 字段值单独处理
    /// </summary>
    internal class FieldValueManage
    {
        // 实际存入零时列的后缀
        static string S_TempFieldSuffix = "_TempFieldSuffix";
        /// <summary>
        /// Values for template fields whose DataProperty contains '@', keyed by the full
        /// DataProperty text; the parameterless constructor leaves this null, and such fields then
        /// read as null.
        /// </summary>
        private Dictionary<string, string> m_SettledValues;
        private Model.SourceFromTypes m_SourceType;
        public FieldValueManage() { }

        public FieldValueManage(Model.SourceFromTypes sourceType, Dictionary<string, string> settledValues)
        {
            m_SettledValues = settledValues;
            m_SourceType = sourceType;
        }

        #region 读二进制数据处理器

        /// <summary>
        /// 读二进制值处理器
        /// </summary>
        public ReadByteDataHandle OnReadByteData { get; set; }

        #endregion

        /// <summary>
        /// 转换英制类型
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myFieldNode"></param>
        private void SubSwitchFieldType(DataTable myTable, Model.TempletNode myFieldNode)
        {
            // Template fields absent from the table are skipped. A DataColumn's type can't be
            // changed once the table holds rows, so the text column is renamed, a byte[] column is
            // added under the original name at the end of the column list, values are copied
            // across and the renamed column is dropped.
            if (!myTable.Columns.Contains(myFieldNode.NodeName))
                return;

            // 修改列值名
            myTable.Columns[myFieldNode.NodeName].ColumnName = myFieldNode.NodeName + S_TempFieldSuffix;

            // 创建新列
            DataColumn myColumn = CreateColumn(myFieldNode);

            // 添加新列
            myTable.Columns.Add(myColumn);

            // 设置值
            SetFieldValue(myTable, myFieldNode);

            // 删除零时列
            myTable.Columns.Remove(myFieldNode.NodeName + S_TempFieldSuffix);
        }

        /// <summary>
        /// 设置列中空的日期值
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myFieldNode"></param>
        private void SubSetEmptyDateValue(DataTable myTable, Model.TempletNode myFieldNode)
        {
            if (!myTable.Columns.Contains(myFieldNode.NodeName))
                return;
            // DBNull.ToString() is empty, so DBNull cells also pass the test and are rewritten as
            // DBNull; blank strings become DBNull, so the column holds no empty date text.
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                if (string.IsNullOrEmpty(myTable.Rows[i][myFieldNode.NodeName].ToString()))
                {
                    myTable.Rows[i][myFieldNode.NodeName] = DBNull.Value;
                }
            }
        }


        /// <summary>
        /// 设置string值
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myFieldNode"></param>
        private void SetFieldValue(DataTable myTable, Model.TempletNode myFieldNode)
        {
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                // Reads from the renamed text column and writes the decoded bytes into the new
                // column of the same row.
                object myValue = myTable.Rows[i][myFieldNode.NodeName + S_TempFieldSuffix];
                // A row indexer returns DBNull rather than null, so both are skipped and the cell stays DBNull.
                // Convert.FromBase64String on empty text gives a zero-length array.
                // Invalid Base64 throws and stops the conversion.
                if (myValue == null || myValue == DBNull.Value) continue;

                // 对二进制数据特别处理
                Model.DataPropertyType fieldType = myFieldNode.DataType;
                switch (fieldType)
                {
                    // Only Binary has a case; SubSwitchFieldType is reached only for Binary
                    // fields, so no other type arrives here.
                    case Model.DataPropertyType.Binary:
                        byte[] temp = Convert.FromBase64String(myValue.ToString());
                        myTable.Rows[i][myFieldNode.NodeName] = temp;
                        break;
                }
            }
        }

        /// <summary>
        /// 创建列
        /// </summary>
        /// <param name="myFieldNode"></param>
        private DataColumn CreateColumn(Model.TempletNode myFieldNode)
        {
            // Returns null for any type but Binary; the only caller passes Binary nodes.
            DataColumn myColumn = null;

            // 对二进制数据特别处理
            Model.DataPropertyType fieldType = myFieldNode.DataType;
            switch (fieldType)
            {
                case Model.DataPropertyType.Binary:
                    myColumn = new DataColumn(myFieldNode.NodeName, typeof(byte[]));
                    break;
            }
            return myColumn;
        }

        #region 取值

        /// <summary>
        /// 格式化字段值
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private object FormatFieldValue(Model.TempletNode myNode, object fieldValue)
        {
            if (fieldValue == null) return null;
            object retValue = null;
            try
            {
                // Date and Binary have their own converters, and every other DataType, String
                // included, goes through GetDefaultFieldValue. Any exception from a converter,
                // such as text that isn't a date, returns the untouched value, which is then
                // output as text.
                switch (myNode.DataType)
                {
                    case Model.DataPropertyType.Date:
                        retValue = GetDateFieldValue(myNode, fieldValue);
                        break;
                    case Model.DataPropertyType.Binary:
                        retValue = GetBinaryFieldValue(myNode, fieldValue);
                        break;
                    default:
                        retValue = GetDefaultFieldValue(myNode, fieldValue);
                        break;
                }
                return retValue;
            }
            catch
            {
                // 如果出错，直接返回字段，此时将按string类型输出结果
                return fieldValue;
            }
        }

        /// <summary>
        /// 取日期值
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private object GetDateFieldValue(Model.TempletNode myNode, object fieldValue)
        {
            if (fieldValue == null) return null;
            if (string.IsNullOrEmpty(fieldValue.ToString())) return null;
            DateTime dtv = Convert.ToDateTime(fieldValue);
            // 1900-01-01 counts as an empty date and yields null; only year, month and day are
            // compared, so any time on that day matches.
            if (dtv.Year == 1900 && dtv.Month == 1 && dtv.Day == 1) return null;
            // With no Format the original object is returned, not the parsed DateTime, so a string
            // input stays a string.
            if (string.IsNullOrEmpty(myNode.Format)) return fieldValue;
            string retValue = dtv.ToString(myNode.Format);
            return retValue;
        }

        /// <summary>
        /// 取二进制数据值
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private object GetBinaryFieldValue(Model.TempletNode myNode, object values)
        {
            object retValue = null;
            // Only a byte[] is encoded; any other value, such as the string GetObjectValue
            // returns, gives null.
            byte[] myValue = values as byte[];
            if (myValue != null)
                retValue = Convert.ToBase64String(myValue);
            return retValue;
        }

        /// <summary>
        ///  取typename和decimal类型
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private object GetDefaultFieldValue(Model.TempletNode myNode, object fieldValue)
        {
            object retValue = null;
            // Dispatch is by exact runtime type. Strings pass through, and DateTime applies the
            // 1900-01-01 empty rule. Everything else is converted to decimal, with -99999 treated
            // as empty: int -99999 gives null and 12.5 stays 12.5. A value Convert.ToDecimal
            // rejects throws, and FormatFieldValue then returns it as is.
            Type myType = fieldValue.GetType();
            if (myType == typeof(string)) retValue = fieldValue;
            else if (myType == typeof(DateTime))
            {
                DateTime dtv = Convert.ToDateTime(fieldValue);
                if (dtv.Year == 1900 && dtv.Month == 1 && dtv.Day == 1) retValue = null;
                else retValue = fieldValue;
            }
            else
            {
                decimal dmv = Convert.ToDecimal(fieldValue);
                if (dmv == decimal.Parse("-99999")) retValue = null;
                else retValue = fieldValue;
            }
            return retValue;
        }

        /// <summary>
        /// 取DataRow对象值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="currentObject"></param>
        private object GetRowValue(string fieldName, DataRow currentRow)
        {
            if (currentRow == null) return null;
            // A missing column yields an empty string rather than null; GetFieldValue turns both
            // into null.
            object fieldValue = string.Empty;
            if (currentRow.Table.Columns.Contains(fieldName))
                fieldValue = currentRow[fieldName];
            return fieldValue;
        }

        /// <summary>
        /// 取业务对象Dictinary值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="currentObject"></param>
        private string GetObjectValue(string name, Dictionary<string, object> currentObject)
        {
            string fieldValue = string.Empty;
            // Tries the exact key, then the lower-cased key, so DataProperty UserName also matches
            // username. Values that are not strings come back as null through the as cast.
            if (currentObject.ContainsKey(name))
                fieldValue = currentObject[name] as string;
            else
            {
                // 尝试转成小写属性后，检查是否能取到
                name = name.ToLower();
                if (currentObject.ContainsKey(name))
                    fieldValue = currentObject[name] as string;
            }
            return fieldValue;

        }

        /// <summary>
        /// 获取固定字段值
        /// </summary>
        /// <param name="myNode"></param>
        /// <returns></returns>
        private object GetSettledFieldValue(Model.TempletNode myNode)
        {
            // Looks up the whole DataProperty, '@' included; a null dictionary or a missing key
            // gives null.
            if (m_SettledValues == null) return null;
            if (!m_SettledValues.ContainsKey(myNode.DataProperty)) return null;
            object fieldValue = m_SettledValues[myNode.DataProperty];
            return fieldValue;
        }

        /// <summary>
        /// 根据当前数据，取其实际对应的数值
        /// GetFieldValue(myNode, myNode, myRow)
        /// </summary>
        /// <param name="myNode">字段节点</param>
        /// <returns></returns>
        private object SubGetFieldValue(Model.TempletNode myNode, object currentValue)
        {
            object fieldValue = null;

            string fieldName = myNode.DataProperty;
            // A node with no DataProperty yields null without reading the current value.
            if (string.IsNullOrEmpty(fieldName)) return fieldValue;

            // A DataRow is read by column name and a Dictionary<string, object> by key; any other
            // current value leaves the result null.
            DataRow myRow = currentValue as DataRow;
            if (myRow != null)
            {
                fieldValue = GetRowValue(fieldName, myRow);
            }
            else
            {
                Dictionary<string, object> myObject = currentValue as Dictionary<string, object>;
                if (myObject != null)
                    fieldValue = GetObjectValue(fieldName, myObject);
            }


            // 读备忘录字段时特殊处理
            if (OnReadByteData == null) return fieldValue;
            // The key lookup below only runs for Binary fields and only when a reader callback is
            // set.
            Model.DataPropertyType fieldType = myNode.DataType;
            if (fieldType != Model.DataPropertyType.Binary) return fieldValue;

            // 对二进制数据，并且是从数据库中读的，并且取所对应的关键字段，然后读备忘录字段
            if (fieldValue == null || fieldValue == DBNull.Value || string.IsNullOrEmpty(fieldValue.ToString()))
            {
                // 如果是没有分级的，就不用再读啦
                if (myNode.Owner == null) return fieldValue;
                // The first primary node of the owning table template supplies the key, read from
                // the same row. When the current value was a dictionary, myRow is null,
                // GetRowValue returns null and the blank value is returned.
                Model.TempletNode keyNode = myNode.Owner.GetPrimaryNodes()[0];
                object keyValue = GetRowValue(keyNode.DataProperty, myRow);
                if (keyValue == null || keyValue == DBNull.Value) return fieldValue;
                // Single quotes in the key are doubled so the quoted literal stays intact: key a'b
                // with DataProperty ID gives ID='a''b'.
                string filter = string.Format("{0}='{1}'", keyNode.DataProperty, keyValue.ToString().Replace("'", "''"));
                // The callback's result replaces the blank value and is later formatted as Binary,
                // so a byte[] result becomes Base64 text.
                fieldValue = OnReadByteData(myNode.Owner.DataTableName, filter);
            }
            return fieldValue;
        }
        #endregion

        #region 修改值

        /// <summary>
        /// 转换默认为英制类型
        /// </summary>
        /// <param name="myDataSet"></param>
        public void SwitchBinaryFieldType(DataSet myDataSet, Dictionary<string, Model.TempletNode> tableTempletCollect)
        {
            // Tables named in the collection but missing from the DataSet are skipped, since
            // Tables[name] returns null for them. Only direct children of each table template are
            // checked, and only Binary and Date fields change.
            foreach (string tableName in tableTempletCollect.Keys)
            {
                DataTable myTable = myDataSet.Tables[tableName];
                if (myTable == null) continue;

                Model.TempletNode nodeTemplet = tableTempletCollect[tableName];
                foreach (Model.TempletNode fNode in nodeTemplet.Items)
                {
                    switch (fNode.DataType)
                    {
                        case Model.DataPropertyType.Binary:
                            SubSwitchFieldType(myTable, fNode);
                            break;
                        case Model.DataPropertyType.Date:
                            SubSetEmptyDateValue(myTable, fNode);
                            break;
                    }
                }
            }
        }

        #endregion

        #region 取字段值的调用方法

        /// <summary>
        /// 根据当前数据，取其实际对应的数值
        /// GetFieldValue(myNode, myNode, myRow)
        /// </summary>
        /// <param name="myNode">字段节点</param>
        /// <returns></returns>
        public object GetFieldValue(Model.TempletNode myNode, object values)
        {
            object fieldValue = string.Empty;

            // 关键字，要从多个集合中查找
            if (myNode.DataProperty.IndexOf('@') >= 0)
            {
                // A '@' anywhere in DataProperty marks a settled value; the current row or object
                // is not consulted.
                fieldValue = GetSettledFieldValue(myNode);
            }
            else
            {
                fieldValue = SubGetFieldValue(myNode, values);
            }

            // Null, DBNull and values with empty text all become null here, so FormatFieldValue
            // only receives values with non-empty text.
            if (fieldValue == null || fieldValue == DBNull.Value || string.IsNullOrEmpty(fieldValue.ToString())) return null;
            // 对需要特殊处理的类型，分开单独处理
            fieldValue = FormatFieldValue(myNode, fieldValue);
            return fieldValue;
        }
        #endregion


    }
}
