using System.Diagnostics;
using System.IO;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 文件操作：是否被占用、用“打开方式”打开
    /// </summary>
    public static class FileInfo
    {
        /// <summary>
        /// 文件是否被其他程序占用（不能独占打开）
        /// </summary>
        public static bool IsFileOpened(string filePath)
        {
            if (!File.Exists(filePath)) return false;
            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// 用系统的“打开方式”对话框打开文件
        /// </summary>
        public static void OpenFileWithOpenAs(string filePath)
        {
            Process.Start("rundll32.exe", "shell32.dll,OpenAs_RunDLL " + filePath);
        }
    }
}
