/*
 * Converts template attribute text into enum values and flags without throwing. Each method
 * returns a default for empty text and a fallback when parsing fails, so a template with missing
 * or malformed attributes still loads.
 */
using System;

namespace BRIRITOR.Common.XmlEngine.TemplateBll
{
    /// <summary>
    /// 类型转换
    /// </summary>
    internal static class SwitchType
    {
        /// <summary>
        /// 返回节点枚举类型
        /// </summary>
        /// <param name="sign"></param>
        /// <returns></returns>
        public static Model.NodeSignType GetNodeSignType(string sign)
        {
            // Enum.Parse is case-sensitive here, so Sign="table" is unknown and falls back to
            // Field, the same as a missing Sign.
            if (string.IsNullOrEmpty(sign)) return Model.NodeSignType.Field;
            try
            {
                Model.NodeSignType returnSignType = (Model.NodeSignType)Enum.Parse(typeof(Model.NodeSignType), sign);
                return returnSignType;
            }
            catch
            {
                return Model.NodeSignType.Field;
            }

        }

        /// <summary>
        /// 返回节点的枚举值
        /// </summary>
        /// <param name="sign"></param>
        /// <returns></returns>
        public static Model.DataPropertyType GetNodeDataType(string sign)
        {
            // Empty text means String but unparseable text gives None, so a misspelt Type differs
            // from a missing one.
            if (string.IsNullOrEmpty(sign)) return Model.DataPropertyType.String;
            try
            {
                Model.DataPropertyType retType = (Model.DataPropertyType)Enum.Parse(typeof(Model.DataPropertyType), sign);
                return retType;
            }
            catch
            {
                return Model.DataPropertyType.None;
            }
        }

        /// <summary>
        /// 设为是可以显示的
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool JudgeNodeVisible(string message)
        {
            // 如果没有此项属性，则默认为显示
            if (string.IsNullOrEmpty(message)) return true;

            // bool.Parse accepts true or false in any letter case with surrounding spaces; text
            // such as 1 or yes throws and leaves the element visible.
            try
            {
                bool isVisible = bool.Parse(message);
                return isVisible;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// 设置是主键
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool JudgeNodePrimary(string message)
        {
            // Missing or unparseable text means not primary; only text that parses as true yields
            // true.
            if (string.IsNullOrEmpty(message)) return false;
            try
            {
                bool IsPrimary = bool.Parse(message);
                return IsPrimary;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取是否要导出为固定字段值
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool JudgeNodeIsImportSettedField(string message)
        {
            // Same rule as JudgeNodePrimary: empty or unparseable text gives false.
            if (string.IsNullOrEmpty(message)) return false;
            try
            {
                bool IsPrimary = bool.Parse(message);
                return IsPrimary;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取导入时是否忽略此字段
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool JudgeNodeIsImportIgnoreField(string message)
        {
            // Empty or unparseable text gives false, so fields are imported unless the attribute
            // parses as true.
            if (string.IsNullOrEmpty(message)) return false;
            try
            {
                bool isOk = bool.Parse(message);
                return isOk;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取节点是否有自定义属性
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool JudgeNodeHasCustomAttribute(string message)
        {
            // Defaults to false, so ReadCustomAttribute skips the attribute scan unless the
            // element sets HasCustomAttribute to true.
            if (string.IsNullOrEmpty(message)) return false;
            try
            {
                bool isOk = bool.Parse(message);
                return isOk;
            }
            catch
            {
                return false;
            }
        }
    }
}
