/*
 * Contract for a settings control that loads, validates and returns connection info, and executes
 * its function.
 */
using BRIRITOR.DataBaseTool.Model;

namespace BRIRITOR.DataBaseTool
{
    interface ISettingControl
    {
        void InitConnectInfo(MConnectInfo myModel);
        bool ExecuteFunction();
        MConnectInfo GetConnectInfo(bool isTest);
        bool ValidateBeforeConnect();
    }
}
