/*
 * Extracts a file name from a backslash-separated path, optionally without its extension, and
 * round-trips objects through BinaryFormatter bytes encoded as Base64 text. A string from
 * SerializeObjectToString can be passed to DeserializeObject to rebuild the object graph.
 */
using System;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace BRIRITOR.NetLibrary.Download.Bll
{
    class BFileFormat
    {
        //new FileInfo(downloadFilePath)无法取扩展名(http://localhost/web/Temp_Excel/someone.ExcelData.xls)
        public static string GetFileName(string filePath, bool isExt)
        {
            string fileName = string.Empty;
            // A backslash at position 0, or none at all, leaves the whole input as the name.
            if (filePath.IndexOf('\\') > 0)
            {
                // Matches the last backslash and everything after it, so C:\a\b.tar.gz gives
                // \b.tar.gz and Substring(1) drops the backslash.
                Regex regLocaltion = new Regex(@"\\[^\\]+$");
                Match match = regLocaltion.Match(filePath);
                if (match.Success)
                    fileName = match.Value.Substring(1);
                else
                    fileName = string.Empty;
            }
            else
                fileName = filePath;
            if (!isExt)
            {
                int pos = fileName.LastIndexOf(".");
                // Only the last dot counts, so b.tar.gz becomes b.tar; pos > 0 keeps a name whose
                // only dot is its first character, such as .config.
                if (pos > 0)
                    fileName = fileName.Substring(0, pos);
            }
            return fileName;
        }
        /// <summary>
        /// 将object序列化为字符串
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string SerializeObjectToString(Object obj)
        {
            IFormatter formatter = new BinaryFormatter();
            byte[] bytes = null;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, obj);
                bytes = stream.ToArray();
                stream.Flush();
            }
            //将byte[]转为string  
            //（1）采用Convert.ToBase64String 或 Convert.ToBase64CharArray方法  
            //（2）采用通常的Encoding.UTF8/ASCII.GetString方法会出现乱码，(这种方法不推荐)  
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// 将字符串转换object类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static object DeserializeObject(string str)
        {
            IFormatter formatter = new BinaryFormatter();
            // Expects Base64 as produced by SerializeObjectToString; other text throws
            // FormatException here before deserialization starts.
            byte[] bytes = Convert.FromBase64String(str);
            object obj = null;
            using (Stream stream = new MemoryStream(bytes, 0, bytes.Length))
            {
                obj = formatter.Deserialize(stream);
            }
            return obj;
        }
    }
}
