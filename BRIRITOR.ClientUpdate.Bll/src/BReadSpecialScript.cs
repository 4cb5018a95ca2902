/*
 * Filters a SQL script that mixes statements for several database types, returning only the lines
 * for myType. A line containing "#ORM#" names the type of the lines that follow; "*" or the
 * numeric value of myType keeps them, and any other value drops them until a "#Junction#" line.
 * Marker lines themselves never reach the output.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// 读取资源脚本
    /// </summary>
    static class BReadSpecialScript
    {
        /// <summary>
        /// 特殊语句的分隔标记:两个标记之间的语句单独执行,出错不影响其余脚本
        /// </summary>
        public const string SPLIT_SPECIAL = "#SPECIAL#";

        /// <summary>
        /// 策略：读取脚本中所有可操作内容，这部分内容的有如下策略：
        ///   1：如果是配置指定的标签，根据数据库类型先匹配类型，匹配类型不成功继续查找，匹配数据库成功，则获取内容添加
        ///   2：如果不是指定的内容，则直接读取其中的内容
        /// </summary>
        /// <param name="myMsg">读取的内容</param>
        /// <param name="myType">数据库类型</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
        public static string FormatExecuteSql(string myMsg, DatabaseTypes myType)
        {
            // Null, empty or whitespace-only input gives an empty string.
            if (string.IsNullOrWhiteSpace(myMsg)) return string.Empty;

            //判断数据库类型，并获取所有脚本
            StringReader reader = new StringReader(myMsg);
            StringBuilder builder = new StringBuilder();
            
            //默认可写
            bool writeEnable = true;
            while(true)
            {
                //读取一行数据
                string readLine = reader.ReadLine();
                if (readLine == null) break;

                if (readLine.Contains("#ORM#"))
                {
                    // The line must split into exactly two non-empty parts: "-- #ORM# 2" gives "--
                    // " and " 2", so the expression is "2". A line that starts with "#ORM#" leaves
                    // one part and throws.
                    string[] moduelSplit = readLine.Split(new string[] { "#ORM#" }, StringSplitOptions.RemoveEmptyEntries);
                    if (moduelSplit == null || moduelSplit.Length != 2) throw new ClientUpdateException(Properties.Resources.H_483, BRIRITOR.NetLibrary.ExceptionTypes.BizDeal);

                    //判断当前行是否在模块中
                    string moduelExpression = moduelSplit[1].Trim();

                    // A matching marker does not switch output back on; only "#Junction#" does.
                    // With myType valued 2, "#ORM# 3" drops every line until the next
                    // "#Junction#".
                    if (moduelExpression != "*" && moduelExpression != ((int)myType).ToString()) writeEnable = false;
                    continue;
                }

                //判断是否结束指定编译段落的条件
                if (readLine.Contains("#Junction#"))
                {
                    writeEnable = true;
                    continue;
                }

                //单行记录
                if (!writeEnable)
                {
                    continue;
                }

                //保存可写数据
                builder.AppendLine(readLine);
            }

            reader.Dispose();
            // Kept lines are rejoined with AppendLine, so non-empty output always ends with a
            // newline.
            return builder.ToString();
        }
    }
}
