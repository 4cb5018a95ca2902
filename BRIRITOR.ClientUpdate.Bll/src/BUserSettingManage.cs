/*
 * Loads and saves the updater's per-user settings and a set of shared upgrade parameters. User
 * settings live in an XML file under the run directory's Common folder. When that file is absent,
 * an older serialized file is converted, and if neither exists, defaults are built. Whatever was
 * loaded is then written back as XML. The enterprise and control-centre parameters instead go
 * through a database helper one key at a time, keyed by the name of an UpdateParams value, with
 * stored strings converted to and from the model's types.
 */
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BRIRITOR.ClientUpdate.Bll
{
    public class BUserSettingManage
    {
        private string m_OldConfigFilePath;
        private string m_UpgradeConfigFilePath;

        /// <summary>
        /// Both paths are built by plain concatenation with a forward slash, so a trailing
        /// separator on runDirtecort gives a doubled slash; neither file has to exist yet.
        /// </summary>
        public BUserSettingManage(string runDirtecort)
        {
            m_OldConfigFilePath = runDirtecort + @"/Common/UserSetting.ini";
            m_UpgradeConfigFilePath = runDirtecort + @"/Common/UpgradeConfig.xml";
        }

        /// <summary>
        /// 获取当前用户配置信息
        /// </summary>
        /// <returns></returns>
        public MUserSetting ReadUserSetting()
        {
            MUserSetting model = null;
            #region 读取升级配置数据

            // The XML file takes precedence over the old file. Any exception from a reader, such
            // as Enum.Parse failing on an empty or unknown mode value, falls back to defaults.
            try
            {
                if (File.Exists(m_UpgradeConfigFilePath))
                    model = ReadUpgradeConfigInfo();
                else if (File.Exists(m_OldConfigFilePath))
                    model = ConvertOldConfigInfo();
                else
                    model = CreateDefaultConfigInfo();
            }
            catch (Exception)
            {
                model = CreateDefaultConfigInfo();
            }
            // Writing back on every read migrates the old file to XML on first use, but it also
            // means an unreadable XML file is overwritten with defaults.
            UpdateUserSetting(model);
            #endregion
            return model;
        }

        /// <summary>
        /// 更新用户配置信息
        /// </summary>
        /// <param name="model"></param>
        public void UpdateUserSetting(MUserSetting model)
        {
            if (model == null)
                throw new ClientUpdateException(NetLibrary.ExceptionTypes.ArgumentNull, "用户配置设置实体类不能为空");

            #region 生成XML数据
            var newByte = new byte[] { };
            using (var ostream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte-order mark. Closing the writer also closes
                // the MemoryStream, which is why ToArray is called afterwards: it still works on a
                // closed MemoryStream.
                using (var writer = new XmlTextWriter(ostream, new System.Text.UTF8Encoding(false)))
                {
                    writer.Namespaces = true;
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("配置列表");
                    writer.WriteElementString("自动升级", model.AutoUpgrade ? "1" : "0");
                    // Enums are stored as the number GetHashCode gives; the reader turns them back
                    // with Enum.Parse, which accepts numeric strings.
                    writer.WriteElementString("日志保留方式", model.LogSaveMode.GetHashCode().ToString());
                    // This fixed 24-hour format is read back on load with DateTime.TryParse.
                    writer.WriteElementString("日志清理起始日期", model.LogDeleteDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    if (model.AppSetting != null && model.AppSetting.Count > 0)
                    {
                        writer.WriteStartElement("不升级题名设置");
                        foreach (var item in model.AppSetting)
                        {
                            // This blanks Version on the caller's own item objects, not only in
                            // the file, so a version survives only for the Version mode.
                            if (item.NoUpgradeMode != NoUpgradeModes.Version)
                                item.Version = string.Empty;
                            writer.WriteStartElement("配置项");
                            writer.WriteElementString("系统名称", item.AppType);
                            writer.WriteElementString("不升级模式", item.NoUpgradeMode.GetHashCode().ToString());
                            writer.WriteElementString("题名版本", item.Version);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();
                    writer.Close();
                }
                newByte = ostream.ToArray();
                ostream.Close();
            }
            #endregion
            // Overwrites the whole file. Write errors propagate to the caller, including through
            // ReadUserSetting.
            File.WriteAllBytes(m_UpgradeConfigFilePath, newByte);
        }

        #region 企业版和控制中心参数读写
        /// <summary>
        /// 读取系统升级相关参数信息[企业版,监控中心]
        /// </summary>
        /// <returns></returns>
        public MUnifiedSetting ReadUnifiedSetting()
        {
            // Each missing parameter falls back to the given default string, e.g. an unset port
            // yields 0 and an unset polling time 1. Convert.ToInt32 throws on a stored value that
            // is not an integer.
            MUnifiedSetting model = new MUnifiedSetting();
            var isEnterprise = ReadUpgradeParams(UpdateParams.IsEnterprise, "0");
            model.EnterpriseEditon = isEnterprise.ParamsValue == "1";
            var controlIP = ReadUpgradeParams(UpdateParams.ControlIP, "");
            model.ControlIP = controlIP.ParamsValue;
            var controlPort = ReadUpgradeParams(UpdateParams.ControlPort, "0");
            model.ControlPort = Convert.ToInt32(controlPort.ParamsValue);
            var pollingTime = ReadUpgradeParams(UpdateParams.PollingTime, "1");
            model.PollingTime = Convert.ToInt32(pollingTime.ParamsValue);

            return model;
        }
        /// <summary>
        /// 更新系统升级相关参数信息[企业版,监控中心]
        /// </summary>
        /// <param name="model"></param>
        public void UpdateUnifiedSetting(MUnifiedSetting model)
        {
            // Each value is saved through its own SaveUpgradeParams call; port and polling time
            // are stored as their ToString text.
            SaveUpgradeParams(UpdateParams.IsEnterprise, model.EnterpriseEditon ? "1" : "0");
            SaveUpgradeParams(UpdateParams.ControlIP, model.ControlIP);
            SaveUpgradeParams(UpdateParams.ControlPort, model.ControlPort);
            SaveUpgradeParams(UpdateParams.PollingTime, model.PollingTime);
        }
        #endregion

        #region 私有函数

        /// <summary>
        /// 获取当前用户配置信息[Xml]
        /// </summary>
        /// <returns></returns>
        private MUserSetting ReadUpgradeConfigInfo()
        {
            #region 读取XML数据

            var xmlDoc = new XmlDocument();
            var xmlSettings = new XmlReaderSettings();
            xmlSettings.IgnoreComments = true;
            using (var xmlReader = XmlReader.Create(m_UpgradeConfigFilePath, xmlSettings))
            {
                xmlDoc.Load(xmlReader);
                xmlReader.Close();
            }

            // A document whose root is not 配置列表 is treated like a missing file and yields
            // defaults.
            var _configNode = xmlDoc.SelectSingleNode("配置列表");
            if (_configNode == null) return CreateDefaultConfigInfo();

            var model = new MUserSetting();
            // Only the exact text 1 enables auto-upgrade; a missing element means off.
            model.AutoUpgrade = ReadNodeToString(_configNode, "自动升级", "") == "1";
            // The true argument makes name matching case-insensitive. A missing element defaults
            // to 1.
            model.LogSaveMode = (LogSaveModes)Enum.Parse(typeof(LogSaveModes), ReadNodeToString(_configNode, "日志保留方式", "1"), true);
            DateTime _ValTime = DateTime.MinValue;
            // On a failed parse, TryParse leaves _ValTime at DateTime.MinValue, which then becomes
            // the delete date.
            var success = DateTime.TryParse(ReadNodeToString(_configNode, "日志清理起始日期", ""), out _ValTime);
            model.LogDeleteDate = _ValTime;
            // The path starts from the document, so items are found only under the 配置列表 root.
            var noUpdateNodeList = xmlDoc.SelectNodes("配置列表/不升级题名设置/配置项");
            if (noUpdateNodeList != null && noUpdateNodeList.Count > 0)
            {
                foreach (XmlNode item in noUpdateNodeList)
                {
                    var itemModel = new MAppSetting();
                    itemModel.AppType = ReadNodeToString(item, "系统名称", "");
                    itemModel.NoUpgradeMode = (NoUpgradeModes)Enum.Parse(typeof(NoUpgradeModes), ReadNodeToString(item, "不升级模式", "0"), true);
                    itemModel.Version = ReadNodeToString(item, "题名版本", "");
                    model.AppSetting.Add(itemModel);
                }
            }
            #endregion
            return model;
        }
        /// <summary>
        /// 获取当前用户配置信息[二进制]
        /// </summary>
        /// <returns></returns>
        private MUserSetting ConvertOldConfigInfo()
        {
            var bytes = File.ReadAllBytes(m_OldConfigFilePath);
            // A result that is not an MUserSetting also becomes null through the as cast and is
            // replaced with defaults.
            var model = BRIRITOR.Common.IO.Serializer.DeserializeObject(bytes, 0) as MUserSetting;
            if (model == null) model = CreateDefaultConfigInfo();
            if (model.AppSetting == null) model.AppSetting = new List<MAppSetting>();
            return model;
        }

        private MUserSetting CreateDefaultConfigInfo()
        {
            var model = new MUserSetting();
            model.AutoUpgrade = false;
            model.LogSaveMode = LogSaveModes.Year;
            return model;
        }

        private string ReadNodeToString(XmlNode parentNode, string nodeName, string defaultValue = "")
        {
            // Returns defaultValue only when the child element is missing. An empty element yields
            // an empty string, not the default.
            var _node = parentNode.SelectSingleNode(nodeName);
            if (_node == null) return defaultValue;
            return _node.InnerText;
        }
        /// <summary>
        /// 读取升级参数设置Model
        /// </summary>
        /// <param name="myParam">参数类型</param>
        /// <param name="myDefault">默认值</param>
        /// <returns></returns>
        private MUpgradeParams ReadUpgradeParams(UpdateParams myParam, string myDefault = "")
        {
            var _keyStr = myParam.ToString();
            // The database key is the enum member's name.
            var _Entity = BConfigInfo.MainAppConfig.BizDBHelper.GetModel<MUpgradeParams>(_keyStr);
            if (_Entity == null)
            {
                _Entity = new MUpgradeParams();
                _Entity.ParamsId = _keyStr;
                _Entity.ParamsValue = myDefault;
                _Entity.ModifyTime = DateTime.Now;
                // A parameter not yet stored comes back as a new entity flagged through SetAdd, so
                // SaveUpgradeParams passes UpdateModel a new record rather than an existing one.
                _Entity.ModelInstance.SetAdd();
            }

            return _Entity;
        }
        private void SaveUpgradeParams(UpdateParams myParam, object myValue)
        {
            var _keyStr = myParam.ToString();
            var _Entity = ReadUpgradeParams(myParam);
            // The value is stored as text, e.g. a port of 8080 is saved as the string 8080.
            _Entity.ParamsValue = myValue.ToString();
            BConfigInfo.MainAppConfig.BizDBHelper.UpdateModel(_Entity);
        }
        #endregion
    }
}
