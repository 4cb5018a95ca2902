/*
 * Passes login data between processes as text in a named shared-memory block. SetLoginInfo
 * serializes an MStartCache and writes it, and GetLoginInfo reads the text back and deserializes
 * it. Each call opens its own ShareMemory on the name fixed at construction.
 */
using System;
using System.Windows.Forms;

using BRIRITOR.Common;
using BRIRITOR.Common.Log;
using BRIRITOR.Common.IO;

using BRIRITOR.CysaRel.Manage.UserLogin;

namespace BRIRITOR.CysaRel.Manage
{
    public sealed class BProcessComm
    {
        #region 变量定义

        private string m_ShareName;
        #endregion

        #region 构造函数

        public BProcessComm(string myShareName = "@CysaRelShare")
        {
            // A null or empty name becomes empty, fails the "@" prefix check below and throws.
            if (string.IsNullOrEmpty(myShareName)) myShareName = string.Empty;
            if (!myShareName.StartsWith("@")) throw new CysaRelException(Properties.Resources.H_372,  ExceptionType.Group);
            m_ShareName = myShareName;
        }

        #endregion

        #region 内部方法

        internal MStartCache GetLoginInfo()
        {
            ShareMemory share = new ShareMemory(m_ShareName);
            string value = share.Read(false);
            // The as-cast gives null when the stored text deserializes to some other type.
            MStartCache model = Serializer.DeserializeObject(value) as MStartCache;
            return model;
        }

        #endregion

        #region 公开方法

        public void SetLoginInfo(MStartCache model)
        {
            if (model == null) throw new CysaRelException(ExceptionType.Error,Elements.EmptyOfFillinString);
            string value = Serializer.SerializeObjectOfString(model);
            ShareMemory share = new ShareMemory(m_ShareName);
            share.Write(value);
        }

        #endregion
    }
}
