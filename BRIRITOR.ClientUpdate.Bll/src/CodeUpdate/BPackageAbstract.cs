/*
 * Base for handlers that apply one mapped table of a code package to the business database.
 * Derived classes implement BeginUpdate and use these helpers to load a package file from the
 * temporary directory and decompress it when its name contains .zip. They then decode it as UTF-8
 * text and add the resulting objects in one transaction. AppConfig and IsCodeFile must be set
 * before the helpers run, since they choose the directory and the database helper.
 */
using BRIRITOR.ClientUpdate.Bll;
using BRIRITOR.ClientUpdate.IBLL;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common;
using BRIRITOR.Common.Compress;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.IO;
using BRIRITOR.Log;
using BRIRITOR.NetLibrary;
using System;
using System.IO;
using System.Text;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate
{
    abstract class BPackageAbstract
    {
        protected const string SPLIT_KEY_WORD = "===SPLIT====";//自定义分隔符

        private BRIRITOR.Common.Compress.ICompressor m_Compressor = null;
        public BRIRITOR.ClientUpdate.Bll.Model.MAppConfig AppConfig
        {
            get;
            set; 
        }

        public bool IsCodeFile
        {
            get;
            set;
        }

        public abstract void BeginUpdate(MCodeTable myTable);

        public BPackageAbstract()
        {
            // One SharpZip compressor is created per instance and reused for every file it reads.
            this.m_Compressor = BRIRITOR.Common.Compress.CompressorFactory.GetCompressor(BRIRITOR.Common.Compress.CompressorType.SharpZip);
        }

        /// <summary>
        /// The package directory has no trailing separator, so one is added before fileName;
        /// CodeTempDir already ends with one. Decompression happens only when ".zip" appears after
        /// the first character of the name.
        /// </summary>
        protected byte[] ReadCodePackageBody(string fileName)
        {
            string codeFile = string.Empty;
            //导入基础代码包会作此判断 导入领导人的时候 不需要这么繁琐
            if(IsCodeFile)
                codeFile= BConfigInfo.PackageTempDir + "\\" + fileName;
            else
                codeFile = AppConfig.CodeTempDir + fileName;

            // A missing package file throws with the bare file name rather than the full path.
            if (!File.Exists(codeFile)) throw new ClientUpdateException(string.Format(Properties.Resources.H_463, fileName),0);

            byte[] myPackageBody = File.ReadAllBytes(codeFile);
            if (fileName.IndexOf(".zip", StringComparison.InvariantCultureIgnoreCase) > 0)
                myPackageBody = this.m_Compressor.DeCompress(myPackageBody);
            return myPackageBody;
        }

        protected string ReadScriptContent(MCodeFile myFile)
        {
            byte[] myTableBody = ReadCodePackageBody(myFile.FileName);
            string xmlContent = System.Text.Encoding.UTF8.GetString(myTableBody); //转化
            return xmlContent;
        }

        /// <summary>
        /// Adds mySqlList in a single transaction on the current BizDBHelper. Any failure is
        /// rethrown as a BizDeal exception naming the table and file, with the original as the
        /// inner exception. tableName and fileName serve only that message.
        /// </summary>
        protected void UpdateCodeFile(string tableName,string fileName, object mySqlList)
        {
            try
            {
                AppConfig.BizDBHelper.ExecuteInTransaction(delegate(EntityExecute myEntity)
                {
                    myEntity.AddObject(mySqlList); 
                });
            }
            catch (Exception ex)
            {
                string error = string.Format(Properties.Resources.H_460, tableName, fileName);
                throw new ClientUpdateException(error, ex,ExceptionTypes.BizDeal);
            }
        }
    }
}
