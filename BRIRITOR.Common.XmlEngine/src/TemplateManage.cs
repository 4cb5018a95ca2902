/*
 * Static cache of parsed templates, keyed by file name or by a caller-given name. TemplateTypes
 * picks one of two reader classes. A lock covers each check-and-add, so only one parse result is
 * stored per key. The key does not include the template type or the content, so a later call with
 * the same name returns the first cached template.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.Common.XmlEngine.TemplateBll;

namespace BRIRITOR.Common.XmlEngine
{
    /// <summary>
    /// 模版管理类
    /// </summary>
    public static class TemplateManage
    {
        /// <summary>
        /// 已加载的模板集合
        /// </summary>
        static Dictionary<string, TempleteConfig> m_XmlTempletCollect = new Dictionary<string, TempleteConfig>();

        #region 私有方法
        /// <summary>
        /// 初始化模板读取对象
        /// </summary>
        static ReaderAbstract GetTemplateReader(TemplateTypes myType)
        {
            // Types other than the two listed leave the reader null.
            ReaderAbstract myReader = null;
            switch (myType)
            {
                case TemplateTypes.RJEasyTempalate:
                    myReader = new BReadTemplate();
                    break;
                case TemplateTypes.RalnevexObject:
                    myReader = new BReadRalnevexTemplate();
                    break;
            }

            return myReader;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 读取报表模板方法
        /// EasyXml模板
        /// 1.1 根据模板文件名
        /// 判断文件内容是否已读取
        /// 若已读取则优先读取集合里的文件，未读取则重新读取文件
        /// </summary>
        public static TempleteConfig ReadXmlTempletFile(string fileName, TemplateTypes myType = TemplateTypes.RJEasyTempalate)
        {
            //1.0 程序安全性控制
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ReportEngineException(ExceptionType.DataTransferError,"fileName");
            }
            // The ".xml" check ignores case and matches anywhere in the name, for example
            // "a.XML.bak".
            if (fileName.IndexOf(".xml",StringComparison.CurrentCultureIgnoreCase) < 0)
            {
                throw new ReportEngineException(Properties.Resources.ERR002, ExceptionType.Logic);
            }

            TempleteConfig myResult = null;

            //1.1
            lock (m_XmlTempletCollect)
            {
                // The file is parsed while the lock is held, so other callers wait during a first
                // read. A parse that throws adds nothing to the cache.
                if (m_XmlTempletCollect.ContainsKey(fileName))
                    myResult = m_XmlTempletCollect[fileName];
                else
                {
                    //读取文件
                    ReaderAbstract reader = GetTemplateReader(myType);
                    myResult = reader.ReadTemplet(fileName);
                    m_XmlTempletCollect.Add(fileName, myResult);
                } //end else
            }

            //返回
            return myResult;
        }
        /// <summary>
        /// 读取字节流读取报表模板方法
        /// EasyXml模板
        /// </summary>
        public static TempleteConfig ReadXmlTempletFile(string templeteName, Byte[] content, TemplateTypes myType = TemplateTypes.RJEasyTempalate)
        {
            if (content == null)
            {
                throw new ReportEngineException(ExceptionType.DataTransferError, "content");
            }

            TempleteConfig myResult = null;
            lock (m_XmlTempletCollect)
            {
                // If the name is already cached, the given content is ignored and the stored
                // template is returned.
                if (m_XmlTempletCollect.ContainsKey(templeteName))
                    myResult = m_XmlTempletCollect[templeteName];
                else
                {
                    ReaderAbstract reader = GetTemplateReader(myType);
                    myResult = reader.ReadTemplet(content);
                    m_XmlTempletCollect.Add(templeteName, myResult);
                }
            }

            return myResult;
        }
        /// <summary>
        /// 读取报表模板方法
        /// 仅支持xml格式的模板文件
        /// </summary>
        public static IReportTemplate ReadReportTemplet(string fileName, TemplateTypes myType = TemplateTypes.RJEasyTempalate)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ReportEngineException(ExceptionType.DataTransferError,"fileName");
            }

            IReportTemplate myResult = null;

            //根据扩展名读取文件
            if (fileName.IndexOf(".xml") > 0)
                myResult = ReadXmlTempletFile(fileName, myType);
            else
                throw new ReportEngineException(Properties.Resources.ERR002, ExceptionType.Logic);

            return myResult;
        }

        #endregion

    } //end class

}
