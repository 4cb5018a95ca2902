// Stand-in for BRIRITOR.Monitoring, the client of the licence and account servers (an outside assembly
// and servers that are not here). It reads only what is local (the machine code); every purchase,
// licence, activation or account request is refused, as a server that says no would.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.Monitoring.Model;

namespace BRIRITOR.Monitoring
{
    /// <summary>What the client knows of this machine and of the servers' answers.</summary>
    public static class InitMonitoring
    {
        private static string s_MachineCode;

        /// <summary>This machine's code (read from the machine, not from a server).</summary>
        public static string MachineCode
        {
            get
            {
                if (s_MachineCode == null)
                {
                    using (MD5 md5 = MD5.Create())
                    {
                        byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
                        s_MachineCode = BitConverter.ToString(hash).Replace("-", string.Empty);
                    }
                }
                return s_MachineCode;
            }
        }

        /// <summary>Reads the local information (the machine code).</summary>
        public static void InitInfo(bool isReload)
        {
            if (isReload) s_MachineCode = null;
            string code = MachineCode;
        }
    }

    /// <summary>The purchase records of the licence server: it grants none.</summary>
    public class BizDataManage
    {
        /// <summary>The purchase of one plug-in: refused (none).</summary>
        public MToolBuy GetBuyTool(string toolId)
        {
            return null;
        }

        /// <summary>The plug-ins bought: refused (none).</summary>
        public List<MToolBuy> GetBuyToolList()
        {
            return new List<MToolBuy>();
        }
    }
}

namespace BRIRITOR.Monitoring.Model
{
    /// <summary>How a bought plug-in is limited.</summary>
    public enum ToolControlModes
    {
        None = 0,
        /// <summary>Limited by an expiry date.</summary>
        Method1 = 1,
        DateTime = Method1
    }

    /// <summary>A plug-in's definition.</summary>
    [DBTable("Sys_L_Tool_Info")]
    public class MToolInfo : IModelOperate
    {
        private ModelManage m_ModelManage;

        public ModelManage ModelInstance
        {
            get
            {
                if (m_ModelManage == null)
                {
                    m_ModelManage = new ModelManage();
                    m_ModelManage.SetObject(this);
                }
                return m_ModelManage;
            }
        }

        [DBField("Tool_Id", DBFieldUsages.PrimaryKey)]
        public string ToolId { get; set; }

        [DBField("Tool_Name")]
        public string ToolName { get; set; }

        [DBField("Tool_Type")]
        public int ToolType { get; set; }

        [DBField("Module_Id")]
        public string ModuelId { get; set; }

        [DBField("Tool_Entrance")]
        public string ToolEntrance { get; set; }
    }

    /// <summary>The purchase of a plug-in.</summary>
    [DBTable("Sys_L_Tool_Buy")]
    public class MToolBuy : IModelOperate
    {
        private ModelManage m_ModelManage;

        public ModelManage ModelInstance
        {
            get
            {
                if (m_ModelManage == null)
                {
                    m_ModelManage = new ModelManage();
                    m_ModelManage.SetObject(this);
                }
                return m_ModelManage;
            }
        }

        [DBField("Tool_Id", DBFieldUsages.PrimaryKey)]
        public string ToolId { get; set; }

        [DBField("Control_Mode", IsEnum = true)]
        public ToolControlModes ControlMode { get; set; }

        [DBField("Expiration_Date")]
        public DateTime ExpirationDate { get; set; }
    }
}
