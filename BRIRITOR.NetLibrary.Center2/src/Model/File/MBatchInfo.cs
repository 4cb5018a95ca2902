/*
 * MBatchInfo gathers the attachments of one upload batch: each Add method turns a disk file or a
 * byte array into an MFileInfo with state None and appends it to Items. EndInit then walks the
 * items in file-name order, compresses each body unless its path ends in .zip or .rar, and fills
 * in size and MD5 per item. It also derives BatchMd5 from the joined item hashes. EndInit must
 * therefore run after the last Add call and before FileSize, FileMd5 or BatchMd5 are read. The
 * payload lives only in Items; Body is a stub that reads as null and rejects writes.
 */
using System;
using BRIRITOR.NetLibrary.Center2;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using BRIRITOR.NetLibrary.Center2.FileTransfer;
using BRIRITOR.Common.Security;

namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 批次操作类
    /// 提供批次的封装
    /// </summary>
    public class MBatchInfo : IBizMessage
    {
        #region 构造方法
        /// <summary>
        /// 构造函数
        /// 创建新的批次编写
        /// </summary>
        public MBatchInfo()
        {
            // A new batch overwrites by default (Cover). Items starts as an empty, non-null list,
            // so the Add methods can append at once.
            this.ActionType = BatchActionTypes.Cover;
            this.Items = new List<MFileInfo>();
            // With compression on, EndInit compresses every item whose path does not end in .zip
            // or .rar. That includes every byte-array item, because its path is empty.
            this.AutoCompresss = true;
        }
        #endregion

        #region 属性

        /// <summary>
        /// 报文标识
        /// </summary>
        public string MessageId { get; set; }

        /// <summary>
        /// 来源ID
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// 来源应用名称
        /// </summary>
        public string SourceApp { get; set; }

        /// <summary>
        /// 目的ID
        /// </summary>
        public string DestinationId { get; set; }

        /// <summary>
        /// 目的应用名称
        /// </summary>
        public string DestinationApp { get; set; }

        /// <summary>
        /// 直接发送指定
        /// </summary>
        public string DirectLicense { get; set; }

        /// <summary>
        /// 批次操作类型
        /// 默认为覆盖
        /// </summary>
        public BatchActionTypes ActionType { get; set; }

        /// <summary>
        /// 记录在央中心的物理文件ID
        /// </summary>
        public string PhysicsId { get; set; }

        /// <summary>
        /// 每个业务标识码
        /// YD1002：终端发起的附件操作
        /// RJ1001：息壤发生产生的附件操作
        /// RJ1002：调度单发起的附件操作
        /// RJ1003：订票链接发生的附件操作
        /// </summary>
        public string BizCode { get; set; }

        /// <summary>
        /// 发送的模块ID
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 自动压缩
        /// </summary>
        public bool AutoCompresss { get; set; }

        /// <summary>
        /// 业务字段1
        /// </summary>
        public string BizField1 { get; set; }

        /// <summary>
        /// 业务字段2
        /// </summary>
        public string BizField2 { get; set; }

        /// <summary>
        /// 业务字段3
        /// </summary>
        public string BizField3 { get; set; }

        /// <summary>
        /// 作为附件发送时, 不需要传递该值, 改以Items列表表示, 恒为null
        /// </summary>
        public byte[] Body
        {
            get
            {
                // The getter always yields null, whatever was attempted on the setter.
                return null;
            }
            set
            {
                // Any assignment throws, even of null, so an object initializer that sets Body
                // fails at construction.
                throw new CenterException(string.Format(global::BRIRITOR.NetLibrary.Center2.Properties.Resources.H115,
                       "作为附件发送时, 不需要传递body属性, 改以Items列表表示"), ExceptionTypes.Argument);
            }
        }
        /// <summary>
        /// 自定义的数据，一般用于其它方式的扩展
        /// </summary>
        public object Tag { get; set; }

        #region Items

        /// <summary>
        /// 存放需要上传的附件列表
        /// </summary>
        public List<MFileInfo> Items { get; internal set; }
        #endregion Items

        #region  App Config

        /// <summary>
        /// 批次的MD5值
        /// 利用Items内的附件MD5，按文件名升序，以下划线分隔拼接成字符串后，再取MD5
        /// 否则服物端无法校验
        /// </summary>
        internal string BatchMd5 { get; set; }

        /// <summary>
        /// 在服务端产生的批次ID
        /// </summary>
        internal string BatchId { get; set; }

        /// <summary>
        /// 文件传输的地址
        /// </summary>
        internal string Url { get; set; }

        /// <summary>
        /// 操作状态
        /// </summary>
        internal TransferStates State { get; set; }

        /// <summary>
        /// 文件传输的模式：每次新增: URL地址变化    追加上传: URL地址不改变即启用断点续传    续传：URL地址和系统生成的期望批次号不变
        /// </summary>
        internal TransferModes TransferMode { get; set; }

        /// <summary>
        /// 作为下载的区域：同时小于1G 作为上传的区域：同时小于200M
        /// 若超过此限制, 则只截取前200M或1G. 超出的需要分批次上传
        /// </summary>
        internal string DownloadCode { get; set; }

        /// <summary>
        /// 存储模式
        /// </summary>
        internal StorageModes StorageMode { get; set; }
        #endregion  App Config

        #endregion  属性

        #region 新增批次
        /// <summary>
        /// 新增附件
        /// </summary>
        /// <param name="filePath">新增附件的路径</param>
        /// <param name="fileBizId">附件的业务ID, 发送成功后回调函数OnUploadCallBack会回传给申请方, 便于申请方找回业务对象</param>
        public void AddNormalFile(string filePath, string fileBizId = "")
        {
            // A missing path raises a CenterException of type Argument, with the path formatted
            // into resource H105, before any read is attempted.
            if (!System.IO.File.Exists(filePath))
                throw new CenterException(string.Format(global::BRIRITOR.NetLibrary.Center2.Properties.Resources.H105, filePath), ExceptionTypes.Argument);
            // The whole file is read into memory now, so changes made on disk after this call do
            // not reach the upload.
            var mFile = CreateUploadFile(filePath);
            // The default is "" rather than null, so an item added without a business ID carries
            // an empty string.
            mFile.FileBizId = fileBizId;
            mFile.FileType = FileTypes.Normal;
            this.Items.Add(mFile);
        }

        /// <summary>
        /// 新增附件
        /// </summary>
        /// <param name="fileName">新增附件的名称</param>
        /// <param name="fileBody">新增附件的内容</param>
        /// <param name="fileBizId">附件的业务ID, 发送成功后回调函数OnUploadCallBack会回传给申请方, 便于申请方找回业务对象</param>
        public void AddNormalFile(string fileName, byte[] fileBody, string fileBizId = "")
        {
            // A null or empty name is rejected, since the name is the key EndInit sorts by.
            if (string.IsNullOrEmpty(fileName))
                throw new CenterException(ExceptionTypes.Argument, "附件名称不能为空");

            // Only null is rejected; an empty array is accepted and ends up with FileSize "0" if
            // it is not compressed.
            if (fileBody == null)
                throw new CenterException(global::BRIRITOR.NetLibrary.Center2.Properties.Resources.H116, ExceptionTypes.Argument);
            // The array is stored by reference, so edits the caller makes to it before EndInit are
            // included in the upload.
            var mFile = CreateUploadFile(fileName, fileBody);
            mFile.FileBizId = fileBizId;
            mFile.FileType = FileTypes.Normal;
            this.Items.Add(mFile);
        }

        /// <summary>
        /// 新增业务附件
        /// </summary>
        /// <param name="filePath">XML的存放路径</param>
        /// <param name="reportType">业务报文类型</param>
        /// <param name="fileBizId">附件的业务ID, 发送成功后回调函数OnUploadCallBack会回传给申请方, 便于申请方找回业务对象</param>
        /// <param name="fileAttributes">附件的属性：同上</param>
        public void AddXmlFile(string filePath, string reportType, string fileBizId = "",string fileAttributes="")
        {
            // The existence check and error are the same as in the path overload of AddNormalFile.
            if (!System.IO.File.Exists(filePath))
                throw new CenterException(string.Format(global::BRIRITOR.NetLibrary.Center2.Properties.Resources.H105, filePath), ExceptionTypes.Argument);
            var mFile = CreateUploadFile(filePath);
            mFile.FileBizId = fileBizId;
            mFile.FileType= FileTypes.Xml;
            // Only XML items get Attributes and ReportType; Normal items leave them at the
            // MFileInfo defaults.
            mFile.Attributes = fileAttributes;
            mFile.ReportType = reportType;
            this.Items.Add(mFile);
        }

        /// <summary>
        /// 新增业务附件
        /// </summary>
        /// <param name="fileName">XML的文件名称</param>
        /// <param name="fileBody">XML的内容</param>
        /// <param name="reportType">业务报文类型</param>
        /// <param name="fileBizId">附件的业务ID, 发送成功后回调函数OnUploadCallBack会回传给申请方, 便于申请方找回业务对象</param>
        /// <param name="fileAttributes">附件的属性：目前XSL使用</param>
        public void AddXmlFile(string fileName, byte[] fileBody, string reportType, string fileBizId = "", string fileAttributes = "")
        {
            if (string.IsNullOrEmpty(fileName))
                throw new CenterException(ExceptionTypes.Argument, "附件名称不能为空");

            // A null body raises resource H116 as an Argument error; a zero-length body passes.
            if (fileBody == null)
                throw new CenterException(global::BRIRITOR.NetLibrary.Center2.Properties.Resources.H116, ExceptionTypes.Argument);
            var mFile = CreateUploadFile(fileName, fileBody);
            mFile.FileBizId = fileBizId;
            mFile.FileType = FileTypes.Xml;
            mFile.Attributes = fileAttributes;
            mFile.ReportType = reportType;
            this.Items.Add(mFile);
        }

        /// <summary>
        /// 批次添加完成后的处理
        /// 统一写入成功文件前的处理，批量附件的压缩，同时获取附件的MD5值，文件大小
        /// </summary>
        internal void EndInit()
        {
            // With no list there is nothing to hash, and BatchMd5 keeps its previous value.
            if (this.Items == null) return;

            // Sorting by FileName makes BatchMd5 independent of the order files were added.
            // OrderBy is stable, so items with the same name keep their add order. Items itself is
            // not reordered.
            var myItems = this.Items.OrderBy(myItem => myItem.FileName);

            //记录批次的MD5
            StringBuilder myBatch = new StringBuilder(100);

            //是否压缩,服务端目录内的文件不压缩
            BCommonDeal bCommonDeal = new BCommonDeal();

            foreach (var myItem in myItems)
            {
                bool IsCompressTranfer = false;
                // The decision is made on FilePath, not FileName. A disk file "a.ZIP" is sent
                // uncompressed, while an in-memory item named "b.zip" has an empty path and is
                // compressed.
                if (this.AutoCompresss)
                    IsCompressTranfer = !JudgeIsCompressFile(myItem.FilePath);

                // Body is replaced in place, so each further call to EndInit compresses the
                // current body again and changes the sizes and hashes.
                if (IsCompressTranfer)
                    myItem.Body = bCommonDeal.CompressBody(myItem.Body);

                // Size and MD5 describe the bytes actually sent, after compression. Size is stored
                // as a decimal string, e.g. "1024".
                myItem.FileSize = myItem.Body.Length.ToString();
                myItem.FileMd5 = Irreversible.GetMd5(myItem.Body);
                myItem.IsCompressTranfer = IsCompressTranfer;
                // Each hash is followed by an underscore, giving "h1_h2_" for two items.
                myBatch.AppendFormat("{0}_", myItem.FileMd5);
            }

            //给批次的MD5赋值
            string lBatch = myBatch.ToString().TrimEnd('_');
            // After the trailing underscore is trimmed, the hash is taken over "h1_h2". Any change
            // to one item's bytes, or to the sort order of the names, changes BatchMd5.
            this.BatchMd5 = Irreversible.GetMd5(lBatch);
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 通讯配置信息
        /// </summary>
        /// <returns></returns>
        public string GetCommConfig()
        {
            // The output is comma-separated "Name：value" pairs with a full-width colon and no
            // comma after the last pair. Null properties render as empty values. DirectLicense,
            // ModuleId and Items are not included.
            StringBuilder s = new StringBuilder();
            s.AppendFormat("MessageId：{0},", this.MessageId);
            s.AppendFormat("SourceId：{0},", this.SourceId);
            s.AppendFormat("SourceApp：{0},", this.SourceApp);
            s.AppendFormat("DestinationId：{0},", this.DestinationId);
            s.AppendFormat("DestinationApp：{0},", this.DestinationApp);
            s.AppendFormat("ActionType：{0},", this.ActionType.ToString());
            s.AppendFormat("PhysicsId：{0},", this.PhysicsId);
            s.AppendFormat("BizCode：{0},", this.BizCode);
            s.AppendFormat("AutoCompresss：{0},", this.AutoCompresss);
            s.AppendFormat("BizField1：{0},", this.BizField1);
            s.AppendFormat("BizField2：{0},", this.BizField2);
            s.AppendFormat("BizField3：{0}", this.BizField3);
            return s.ToString();
        }

        /// <summary>
        /// 业务新增附件的方法
        /// </summary>
        /// <param name="filePath">待创建附件的名称</param>
        /// <returns></returns>
        private MFileInfo CreateUploadFile(string filePath)
        {
            MFileInfo myMFile = new MFileInfo();
            myMFile.FilePath = filePath;
            // The name is the last path segment, e.g. "C:\in\r.xml" gives "r.xml". Two files with
            // the same name from different folders sort as equals.
            myMFile.FileName = Path.GetFileName(filePath);
            myMFile.Body = System.IO.File.ReadAllBytes(filePath);
            // Every new item starts as None, before any transfer.
            myMFile.State = TransferStates.None;

            return myMFile;
        }

        /// <summary>
        /// 业务新增附件的方法
        /// </summary>
        /// <param name="fileName">待创建的附件名称</param>
        /// <param name="myBody">待创建的附件内容</param>
        /// <returns></returns>
        private MFileInfo CreateUploadFile(string fileName, byte[] myBody)
        {
            MFileInfo myMFile = new MFileInfo();
            // An empty path rather than null marks an in-memory item, and keeps the EndsWith calls
            // in JudgeIsCompressFile from receiving null for items built here.
            myMFile.FilePath = string.Empty;
            myMFile.FileName = fileName;
            myMFile.Body = myBody;
            myMFile.State = TransferStates.None;

            return myMFile;
        }

        /// <summary>
        /// 判断指定文件是否已是压缩文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool JudgeIsCompressFile(string fileName)
        {
            // Only the name is checked, ignoring case under the current culture, e.g. "DATA.RAR"
            // counts and "x.7z" does not. File content is never inspected.
            if (fileName.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".rar", StringComparison.CurrentCultureIgnoreCase))
                return true;
            return false;
        }
        #endregion
    }

}
