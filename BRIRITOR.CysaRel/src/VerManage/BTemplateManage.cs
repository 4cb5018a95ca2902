/*
 * Reads report template metadata and bodies from two stores: definitions and version history
 * through DefineHelper, and bodies through BodyHelper, which by default is an Access file named
 * TemplateCache.mdb. ReadTemplateBody asks ReadTemplateVersion for the newest usable version. That
 * version is picked by ReadTemplateByCondition from the enabled rows that GetStartTemplateList
 * loads, and it is cached per name. The body bytes are then stored on that cached object, so later
 * calls skip both databases. ReadTemplateBase reads the definition table directly, with no cache.
 * The table names come from the constructor and can be changed before the first read, but entries
 * already cached are not refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.CysaRel.Properties;

namespace BRIRITOR.CysaRel.VerManage
{
    /// <summary>
    /// 管理模板库中的模板文件信息
    /// </summary>
    public sealed class BTemplateManage  
    {
        #region  私有变量

        /// <summary>
        /// 模板缓存，防止重复从数据库中读取相同的文件
        /// </summary>
        private Dictionary<string,MTemplateVersion> m_TemplateCollection;
        /// <summary>
        /// Both stay null until their property is first read; the getters then fill in defaults
        /// unless a helper was assigned.
        /// </summary>
        private EntityExecute m_DefineHelper;
        private EntityExecute m_BodyHelper;
        private string m_DefineTableName;
        private string m_VersionTableName;
        private string m_BodyTableName;

        #endregion

        #region  属性
        
        /// <summary>
        /// 存储模板定义的表
        /// </summary>
        public string DefineTableName { get=>m_DefineTableName; set => m_DefineTableName = value; }
        /// <summary>
        /// 存储模板历史记录的表
        /// </summary>
        public string VersionTableName { get=> m_VersionTableName; set=>m_VersionTableName = value; }
        /// <summary>
        /// 存储模板内容的表，通常存在临时库中
        /// </summary>
        public string BodyTableName { get=> m_BodyTableName; set => m_BodyTableName = value; }

        /// <summary>
        /// 模板元数据库操作句柄
        /// </summary>
        public EntityExecute DefineHelper
        {
            get
            {
                if (m_DefineHelper == null)
                {
                    m_DefineHelper = DataAccess.BizEntityHelper;
                }
                return m_DefineHelper;
            }
            set
            {
                m_DefineHelper = value;
            }
        }

        /// <summary>
        /// 模板正文库操作句柄
        /// </summary>
        public EntityExecute BodyHelper
        {
            get
            {
                if (m_BodyHelper == null)
                {
                    // The path is AssistDirectroy joined with m_AssistBinFolder, followed by
                    // "/TemplateCache.mdb".
                    string myTmpFile = String.Format("{0}/TemplateCache.mdb", FrameRunConfig.SoftwareDefine.AssistDirectroy + FrameConfigXmlMgr.m_AssistBinFolder);
                    m_BodyHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.Access, myTmpFile);
                }
                return m_BodyHelper;
            }
            set
            {
                m_BodyHelper = value;
            }
        }

        #endregion

        #region  构造函数
        /// <summary>
        /// 初始化
        /// </summary>
        public BTemplateManage()
        {
            // Cache keyed by template name; entries live as long as this instance and never
            // expire.
            m_TemplateCollection = new Dictionary<string, MTemplateVersion>();
            this.DefineTableName = "CysaRelTemplateDefine";
            this.VersionTableName = "CysaRelTemplateVersion";
            this.BodyTableName = "CysaRelTemplateBody";
        }
        #endregion


        #region  内部处理函数
        /// <summary>
        /// 读模板的版本信息
        /// </summary>
        private MTemplateVersion ReadTemplateVersion(string templateName)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                throw new CysaRelException(ExceptionType.NullReference, "读取自定义报表模板时，指定的模板名称为空！");
            }

            MTemplateVersion myRetVal = null;
            // A cache hit returns the same object every time, so the version chosen first is kept
            // even after its validity window passes. A lookup that throws is never added, so it is
            // retried on the next call.
            if (m_TemplateCollection.ContainsKey(templateName))
            {
                myRetVal = m_TemplateCollection[templateName];
            }
            else
            {
                myRetVal = ReadTemplateByCondition(templateName);
                m_TemplateCollection.Add(templateName, myRetVal);
            }
            return myRetVal;
        }

        /// <summary>
        /// 从数据库中按指定条件查询最新的版本
        /// </summary>
        private MTemplateVersion ReadTemplateByCondition(string templateName)
        {
            List<MTemplateVersion> myTempCollect = GetStartTemplateList(templateName);
            // A row is kept only when EffectOfTime is strictly before now, FailureTime is strictly
            // after now, and RelyLeastVersion is no higher than the client version. Example:
            // effective yesterday, failing next year, needing 2.1 on client 2.3 is kept; needing
            // 2.4 is dropped.
            myTempCollect = myTempCollect.FindAll(mySub =>
            {
                //第一步：是否生效或已失效
                if (mySub.EffectOfTime.CompareTo(System.DateTime.Now) < 0)
                {
                    if (mySub.FailureTime.CompareTo(DateTime.Now) > 0)
                    {
                        //第二步：是否能用当前框架版本
                        return mySub.RelyLeastVersion.CompareTo(FrameRunConfig.SoftwareDefine.ClientVerion) <= 0;
                    }
                }
                return false;
            });
            // Sorts by CreateTime, newest first, so index 0 is the most recently created
            // qualifying version.
            ObjectComparer<MTemplateVersion> myComp = new ObjectComparer<MTemplateVersion>(typeof(MTemplateVersion), "CreateTime", Direction.DESC);
            myTempCollect.Sort(myComp);
            // FindAll never returns null, so only the count matters; an empty result throws
            // DataNoExist with the H_022 message.
            if (myTempCollect == null || myTempCollect.Count == 0)
            {
                throw new CysaRelException(String.Format(Resources.H_022, templateName), ExceptionType.DataNoExist);
            }
            return myTempCollect[0];
        }
        /// <summary>
        /// 读取模板的启用版本集合
        /// </summary>
        private List<MTemplateVersion> GetStartTemplateList(string templateName)
        {
            #region  1. 生成SQL语句
            StringBuilder mySqlClause = new StringBuilder();
            mySqlClause.AppendFormat("select TemplateId,TemplateName,TemplateVersion,RelyLeastVersion,EffectOfTime,FailureTime,");
            mySqlClause.AppendFormat("CreateTime,BatchId,IsEnable,Remark,TemplateTitle from {0} where IsEnable = '1' ", this.VersionTableName);
            // Single quotes in the name are doubled so that it stays inside the SQL string
            // literal; only rows flagged '1' are read.
            mySqlClause.AppendFormat("and TemplateName = '{0}'", templateName.Replace("'", "''"));
            #endregion

            #region  2. 取出数据集
            List<MTemplateVersion> myCollect = new List<MTemplateVersion>();
            // The callback runs once per row, and setting isContinue to true keeps the reader
            // going through every row.
            this.DefineHelper.DbHelper.ExecuteDataReader((IDataReader dataReader, ref bool isContinue) =>
                {
                    MTemplateVersion myModel = ReadTemplateDefine(dataReader);
                    myCollect.Add(myModel);
                    isContinue = true;
                }, mySqlClause.ToString());
            #endregion

            return myCollect;
        }

        /// <summary>
        /// 读一行数据
        /// </summary>
        private MTemplateVersion ReadTemplateDefine(IDataReader myReader)
        {
            // Every column must be present. RelyLeastVersion must parse as a Version, such as
            // "2.1.0", so an empty value throws, and a null date column makes Convert.ToDateTime
            // throw.
            MTemplateVersion myInfo = new MTemplateVersion()
            {
                TemplateId = myReader["TemplateId"].ToString(),
                TemplateName = myReader["TemplateName"].ToString(),
                TemplateVersion = myReader["TemplateVersion"].ToString(),
                RelyLeastVersion = new Version(myReader["RelyLeastVersion"].ToString()),
                CreateTime = Convert.ToDateTime(myReader["CreateTime"]),
                EffectOfTime = Convert.ToDateTime(myReader["EffectOfTime"]),
                FailureTime = Convert.ToDateTime(myReader["FailureTime"]),
                BatchId = myReader["BatchId"].ToString(),
                IsEnable = (myReader["IsEnable"].ToString() == "1"),
                Remark = myReader["Remark"].ToString(),
                TemplateTitle = myReader["TemplateTitle"].ToString(),
            };
            return myInfo;
        }
        #endregion

        #region  公共方法

        /// <summary>
        /// 读一个模板的信息
        /// </summary>
        public MTemplateBase ReadTemplateBase(string templateName)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                throw new CysaRelException(ExceptionType.NullReference, "读取自定义报表模板时，指定的模板名称为空！");
            }

            // Remains null when no definition row matches, and that null is returned.
            MTemplateBase myModel = null;
            string mySql = String.Format("select * from {0} where TemplateName = '{1}'", this.DefineTableName, templateName.Replace("'", "''"));

            this.DefineHelper.DbHelper.ExecuteDataReader((IDataReader myReader, ref bool isContinue) =>
            {
                myModel = new MTemplateBase();
                myModel.TemplateName = myReader["TemplateName"].ToString();
                myModel.TemplateTitle = myReader["TemplateTitle"].ToString();
                myModel.TemplateSort = myReader["TemplateSort"].ToString();
                myModel.Remark = myReader["Remark"].ToString();
                // Setting isContinue to false stops after the first row, so with duplicate names
                // only the first returned row is used.
                isContinue = false;
            }, mySql);

            return myModel;
        }
        /// <summary>
        /// 读一个模板的内容
        /// </summary>
        public byte[] ReadTemplateBody(string templateName)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                throw new CysaRelException(ExceptionType.NullReference, "读取自定义报表模板时，指定的模板名称为空！");
            }
            MTemplateVersion myInfo = ReadTemplateVersion(templateName);
            // A body already loaded for this cached version is returned without a query.
            if (myInfo.Body != null)
            {
                return myInfo.Body;
            }
            // The body row is found by the TemplateId of the chosen version. Because of the "as"
            // cast, a DBNull or non-byte result becomes null and throws H_023.
            string mySql = String.Format("select Body from {0} where TemplateId = '{1}'", this.BodyTableName, myInfo.TemplateId);
            Byte[] myBytes = this.BodyHelper.DbHelper.GetObject(mySql) as byte[];
            if (myBytes == null)
            {
                string myInfoStr = String.Format(Resources.H_023, templateName);
                throw new CysaRelException(ExceptionType.NullReference, myInfoStr);
            }
            // Stored on the cached version so the next read for this name returns it directly.
            myInfo.Body = myBytes;
            return myInfo.Body;
        }
        #endregion
    }

}
