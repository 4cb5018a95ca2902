/*
 * Turns objects into bytes and back, either with BinaryFormatter (raw bytes, or those bytes as
 * Base64 text) or with XmlSerializer for type T. Each call has its own MemoryStream and
 * serializer, so calls share no state. Text from SerializeObjectOfString is read back by the
 * string overload of DeserializeObject, which decodes the Base64 and deserializes from offset 0.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 对象序列化：二进制（字节或Base64文本）与XML。
    /// </summary>
    public static class Serializer
    {
        public static byte[] SerializeObject(object sender)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, sender);
                return stream.ToArray();
            }
        }

        public static string SerializeObjectOfString(object sender)
        {
            return Convert.ToBase64String(SerializeObject(sender));
        }

        public static object DeserializeObject(byte[] data)
        {
            return DeserializeObject(data, 0);
        }

        /// <summary>
        /// Reads from index to the end of the array. For example, a 10-byte array with index 3
        /// gives a 7-byte stream. An index past data.Length makes the count negative, and the
        /// MemoryStream constructor throws.
        /// </summary>
        public static object DeserializeObject(byte[] data, int index)
        {
            using (MemoryStream stream = new MemoryStream(data, index, data.Length - index))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// 由 SerializeObjectOfString 的文本还原对象。
        /// </summary>
        public static object DeserializeObject(string data)
        {
            return DeserializeObject(Convert.FromBase64String(data), 0);
        }

        public static byte[] SerializeObjectToXml<T>(T sender)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The serializer is built for the static type T, not for the runtime type of
                // sender.
                new XmlSerializer(typeof(T)).Serialize(stream, sender);
                return stream.ToArray();
            }
        }

        public static T DeserializeObjectFromXml<T>(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
