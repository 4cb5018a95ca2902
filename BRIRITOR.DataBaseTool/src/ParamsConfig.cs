/*
 * Holds startup values set once by Main and reads named parameters and images from the
 * configuration database. The typed getters all go through GetParameterValue, so a missing row or
 * unparsable text falls back to an empty string, false or 0 instead of throwing.
 */
using System.Collections.Generic;
using System.Drawing;

using BRIRITOR.DataBaseTool.Model;

namespace BRIRITOR.DataBaseTool
{
    /// <summary>
    /// 启动参数与配置库(T_System_Parameter、T_System_Image)中的参数
    /// </summary>
    internal static class ParamsConfig
    {
        /// <summary>
        /// 程序目录(以目录分隔符结尾)
        /// </summary>
        public static string AppPath { get; set; }

        /// <summary>
        /// 配置库文件路径
        /// </summary>
        public static string ConfigFilePath { get; set; }

        /// <summary>
        /// 保存完成后生成的标记文件名
        /// </summary>
        public static string FlagFileName { get; set; }

        /// <summary>
        /// 启动模式:1 时不允许修改运行模式
        /// </summary>
        public static int StartMode { get; set; }

        /// <summary>
        /// 启动参数
        /// </summary>
        public static string StartParams { get; set; }

        /// <summary>
        /// 是否服务端
        /// </summary>
        public static bool IsServer { get; set; }

        /// <summary>
        /// 读取参数值,没有时为空串
        /// </summary>
        public static string GetParameterValue(ParameterNames myName)
        {
            // The enum member's name is the key, so renaming a ParameterNames member changes which
            // row is read.
            MParameter myModel = DataAccess.ConfigEntityHelper.GetModel<MParameter>(myName.ToString());
            return myModel == null ? string.Empty : myModel.ParameterValue;
        }

        /// <summary>
        /// 读取布尔参数,没有或不是布尔值时为 false
        /// </summary>
        public static bool GetParameterValueOfBool(ParameterNames myName)
        {
            bool value;
            // The TryParse result is ignored because failure leaves false: "True" or "false" in
            // any case parse, while "1" or "yes" give false.
            bool.TryParse(GetParameterValue(myName), out value);
            return value;
        }

        /// <summary>
        /// 读取整数参数,没有或不是整数时为 0
        /// </summary>
        public static int GetParameterValueOfInt(ParameterNames myName)
        {
            int value;
            // E.g. "12" gives 12, while "12.5", an empty string or a number beyond int range give
            // 0.
            int.TryParse(GetParameterValue(myName), out value);
            return value;
        }

        /// <summary>
        /// 读取图片,没有时为空
        /// </summary>
        public static Image GetImage(ImageNames myName)
        {
            // Loads every image row with an empty condition and searches in memory, so each call
            // reloads the whole list.
            List<MImage> myList = DataAccess.ConfigEntityHelper.GetList<MImage>(string.Empty);
            // Find matches the exact, case-sensitive name and returns the first hit, so with
            // duplicate names the earliest in list order wins.
            MImage myModel = myList == null ? null : myList.Find(item => item.ImageName == myName.ToString());
            return myModel == null ? null : myModel.ImageBody;
        }
    }
}
