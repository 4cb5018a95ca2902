/*
 * Once an hour, with the first run 10 seconds after ExecuteMsg, it reads the stored
 * MSoftwareActivity records, writes them into an XML report and sends it through
 * ControlFactory.CustomRequest under the name "SoftwareActivity". AfterSoftwareActivity receives
 * the reply and deletes the stored records only when the result code is "2000"; on any other reply
 * they stay stored, so the next tick sends them again. ExecuteMsg must run before the timer fires,
 * because it sets QueueName and m_UploadManager, which the callbacks use. Every error is passed to
 * FormManage.SetBizException under QueueName.
 */
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model.FlowControl;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.CysaRel.Manage.MainForm;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.Manage.SoftwareAuth;
using BRIRITOR.CysaRel.SysQueue;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;

namespace BRIRITOR.CysaRel.Manage.BizQueue
{
    internal class TaskOfActivityUpload : QueueMsgAbstract
    {
        /// <summary>
        /// Created in ExecuteMsg and shared by every timer tick; its CustomRequest calls back into
        /// AfterSoftwareActivity.
        /// </summary>
        private ControlFactory m_UploadManager;
        private Timer m_Timer;

        public override void ExecuteMsg()
        {
            QueueName = Properties.Resources.H_399;
            m_UploadManager = new ControlFactory();
            // Although named dueTime, this value is passed as the timer period: 3,600,000 ms is
            // one hour. The first call comes after 10,000 ms.
            int dueTime = 3600000;
            m_Timer = new Timer(StartActivityUpload, this, 10000, dueTime); 
        }

        private void StartActivityUpload(object state)
        {
            try
            {
                List<MSoftwareActivity> collect = BizEntityHelper.GetList<MSoftwareActivity>("", false, false);

                // With nothing stored, no request is sent and no delete can follow.
                if (collect == null || collect.Count == 0) return;

                byte[] sendData = CreateSoftwareActivityReport(collect);

                m_UploadManager.CustomRequest("SoftwareActivity", sendData, AfterSoftwareActivity);
            }
            catch (Exception ex)
            {
                FormManage.SetBizException(QueueName, ex);
            }
        }

        /// <summary>
        /// Builds Root/SoftwareActivities/SoftwareActivity elements, each with BizId, BizType and
        /// UseNum as text. The encoding is UTF-8 without a byte-order mark, and the output is
        /// indented.
        /// </summary>
        private byte[] CreateSoftwareActivityReport(List<MSoftwareActivity> myCollect)
        {
            byte[] result = null;

            using (MemoryStream myStream = new MemoryStream())
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(myStream, new UTF8Encoding(false)))
                {
                    //写xml头部分
                    xmlWriter.Namespaces = true;
                    xmlWriter.Formatting = System.Xml.Formatting.Indented;
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("Root");

                    xmlWriter.WriteStartElement("SoftwareActivities");

                    foreach (MSoftwareActivity model in myCollect)
                    {
                        xmlWriter.WriteStartElement("SoftwareActivity");
                        xmlWriter.WriteElementString("BizId", model.BizId);
                        xmlWriter.WriteElementString("BizType", model.BizType.ToString()); 
                        xmlWriter.WriteElementString("UseNum", model.UseNum.ToString());
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndDocument();

                    // The writer is flushed and closed before ToArray, so every buffered byte is
                    // in the stream. ToArray still works after the MemoryStream has been closed.
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }

                result = myStream.ToArray();
                myStream.Close();
            }

            return result;
        }

        private void AfterSoftwareActivity(MCommResponse model)
        {
            try
            {
                // A transport exception and a result code other than "2000" are both reported and
                // keep the records.
                if (model.IsException)
                    FormManage.SetBizException(QueueName, model.ExceptionInfo);
                else if (model.ResultCode != "2000")
                    FormManage.SetBizException(QueueName, new Exception(model.ResultDesc));
                else
                    BizEntityHelper.Delete<MSoftwareActivity>("");
            }
            catch (Exception ex)
            {
                FormManage.SetBizException(QueueName, ex); 
            } 
        }

    }
}
