/*
 * Turns the fields that select a file for download into a run of XML elements, one per field in
 * fixed order, through GetCommConfig.
 */
using System.Text;

namespace BRIRITOR.NetLibrary.Center2.Model.Storage {
    public class MStorageDownloadParam:IBizCondition {
        /// <summary>
        /// 获取或设置下载方式
        /// </summary>
        public StorageQueryTypes QueryType { get; set; }

        /// <summary>
        /// 源节点代码
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// 原业务应用代码
        /// </summary>
        public string SourceApp { get; set; }

        /// <summary>
        /// 文件授权码
        /// </summary>
        public string AuthCode { get; set; }

        /// <summary>
        /// 文件物理ID
        /// </summary>
        public string PhysicsId { get; set; }        

        /// <summary>
        /// 获取或设置附加数据
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 获取通讯配置参数
        /// </summary>
        /// <returns></returns>
        public virtual string GetCommConfig() {
            // A null property is written as an empty attribute, since AppendFormat formats null
            // arguments as empty strings.
            var sb = new StringBuilder();
            // The enum is written by name, so a value with no named member appears as its number.
            sb.AppendFormat("<queryType type=\"{0}\"/>", QueryType.ToString());
            sb.AppendFormat("<ip srcId=\"{0}\"/>", SourceId);
            // SourceApp fills the exeND attribute of an authcode element, while the AuthCode
            // property goes into the next element.
            sb.AppendFormat("<authcode exeND=\"{0}\"/>", SourceApp);
            sb.AppendFormat("<e authcode=\"{0}\"/>", AuthCode);
            sb.AppendFormat("<m filePath=\"{0}\"/>", PhysicsId);
            return sb.ToString();
        }
    }
}
