/*
 * Builds an XML report of pending deletion records and, once that report has been sent, marks the
 * same records as deleted. CreateDeleteReport reads the delete_temp rows with is_upload=0, keeps
 * them in m_CurrentTable, serialises them through CreatReport and WriteRecord, and writes
 * DeleteReport.xml into the backup temp directory. DeleteUploadData works only on that stored
 * table, so it must follow CreateDeleteReport on the same instance; called before it, it does
 * nothing.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using BRIRITOR.DataManage.Model;

namespace BRIRITOR.DataManage.Bll.Backup
{
    /// <summary>
    /// 删除操作的管理类
    /// </summary>
    class BDeleteManage
    {
        #region 声明变量
        /// <summary>
        /// 应用的配置信息
        /// </summary>
        private MBizConfig m_BizConfig;
        /// <summary>
        /// 删除表中的记录
        /// </summary>
        private DataTable m_CurrentTable;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myConfig">应用的配置信息</param>
        public BDeleteManage(MBizConfig myConfig)
        {
            this.m_BizConfig = myConfig;
        }
        #endregion

        #region 保存删除报表
        /// <summary>
        /// 读取行程数据中被删除的记录
        /// </summary>
        /// <returns>返回被删除记录的表</returns>
        private DataTable ReadDeleteData()
        {
            // Only rows not yet uploaded are taken, oldest first, so the report lists deletions in
            // the order they happened.
            string sql = @"
                SELECT temp_id, data_table, data_id, delete_date FROM delete_temp WHERE is_upload=0 ORDER BY delete_date ASC";
            DataTable existTable = m_BizConfig.DbHelper.GetDataTable(sql);
            // GetDataTable may return null; the name is set only on a real table, and the caller
            // treats null like an empty result.
            if (existTable != null) existTable.TableName = "delete_temp";
            return existTable;
        }
        /// <summary>
        /// 创建删除操作的报表
        /// </summary>
        /// <param name="myTable">需要备份的表</param>
        /// <returns>返回当前序列化后的备份对象</returns>
        private byte[] CreatReport(DataTable myTable)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The writer is disposed before ToArray is read so that its buffered output
                // reaches the stream; MemoryStream.ToArray still works after the writer has closed
                // the stream.
                using (XmlTextWriter xmlWrite = new XmlTextWriter(stream, RunConfig.MyEncoding))
                {
                    xmlWrite.Namespaces = true;
                    xmlWrite.Formatting = Formatting.Indented;
                    xmlWrite.WriteStartDocument();

                    // The layout is DataSet, then DeleteReport, then one Dr0 element per row.
                    xmlWrite.WriteStartElement("DataSet");
                    xmlWrite.WriteStartElement("DeleteReport");

                    this.WriteRecord(xmlWrite, myTable);

                    xmlWrite.WriteEndElement();
                    xmlWrite.WriteEndElement();
                }

                byte[] buffer = stream.ToArray();
                return buffer;
            }
        }
        /// <summary>
        /// 写入记录到XmlTextWriter对象中
        /// </summary>
        /// <param name="myXmlWrite">XmlTextWriter对象</param>
        /// <param name="myTable">需要备份的数据集</param>
        private void WriteRecord(XmlTextWriter myXmlWrite, DataTable myTable)
        {
            //写入记录
            foreach (DataRow myRow in myTable.Rows)
            {
                //创建一个存储对象
                myXmlWrite.WriteStartElement("Dr0");
                // Only temp_id, data_table and delete_date go into the report, and data_id is not
                // written. Each value is written as its ToString text, so delete_date follows the
                // current culture's date format.
                myXmlWrite.WriteElementString("DeleteID", myRow["temp_id"].ToString());
                myXmlWrite.WriteElementString("DataTable", myRow["data_table"].ToString());
                myXmlWrite.WriteElementString("DeleteDate", myRow["delete_date"].ToString());
                myXmlWrite.WriteEndElement();
            }
        }
        #endregion

        #region 前台调用方法
        /// <summary>
        /// 生成删除操作的报表
        /// </summary>
        /// <returns>返回报表中包含的记录数</returns>
        public int CreateDeleteReport()
        {
            this.m_CurrentTable = this.ReadDeleteData();
            // When nothing is pending, no file is written and any earlier DeleteReport.xml is left
            // as it was.
            if (m_CurrentTable == null || m_CurrentTable.Rows.Count == 0) return 0;

            byte[] buffer = this.CreatReport(this.m_CurrentTable);
            if (!Directory.Exists(this.m_BizConfig.BackupTempDirectory))
            {
                Directory.CreateDirectory(this.m_BizConfig.BackupTempDirectory);
            }
            string fileName = this.m_BizConfig.BackupTempDirectory + @"\DeleteReport.xml";
            // The file name is fixed, so each call overwrites the previous report.
            File.WriteAllBytes(fileName, buffer);
            return m_CurrentTable.Rows.Count;
        }
        /// <summary>
        /// 删除上传的数据
        /// </summary>
        public void DeleteUploadData()
        {
            if (m_CurrentTable == null || m_CurrentTable.Rows.Count == 0) return;

            // Walking backwards keeps the indexes valid. Delete removes a row outright if it was
            // in the Added state, while rows loaded from the query are only marked Deleted and
            // stay in place.
            for (int index = m_CurrentTable.Rows.Count - 1; index >= 0; index--)
            {
                m_CurrentTable.Rows[index].Delete();
            }

            // The whole table, with every row now in the Deleted state, is passed to
            // DbHelper.AddObject in one call.
            m_BizConfig.DbHelper.AddObject(m_CurrentTable);
        }
        #endregion
    }
}
