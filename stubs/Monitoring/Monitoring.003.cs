// Stand-in for BRIRITOR.Monitoring (see Monitoring.cs): the rest of what part 003 calls. Certificate
// activation and clearing this client's registration are requests to the licence server: refused.
using System;

namespace BRIRITOR.Monitoring
{
    public delegate void CancelLogoutEventHandler(LogoutEventArgs e);

    public delegate void LogoutEventHandler(LogoutResultEventArgs e);

    /// <summary>Certificate activation at the licence server: refused.</summary>
    public class CertActivateManage
    {
        public void ImportCurrentClient()
        {
            throw new UnauthorizedAccessException(ClientConstant.RefusedDesc);
        }

        public void ImportActivateInfo(System.Data.DataSet activateInfo)
        {
            throw new UnauthorizedAccessException(ClientConstant.RefusedDesc);
        }
    }
}

namespace BRIRITOR.Monitoring.Bll
{
    /// <summary>This client's registration at the licence server: clearing it is refused.</summary>
    public class BRegisterManage
    {
        public void Clear()
        {
            throw new UnauthorizedAccessException(ClientConstant.RefusedDesc);
        }
    }
}
