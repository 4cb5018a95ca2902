/*
 * Starts the data management client from its command-line arguments. The first argument picks a
 * start mode, and the second carries either login data or a validation code; both go to a flow
 * manager that drives the rest of startup. If an instance is already running, a new launch brings
 * that one forward and exits. GetBackupRunParam builds an argument pair in the same two-slot shape
 * that Main reads.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.Common.Security;
using BRIRITOR.NetLibrary;
using BRIRITOR.DataManage.Model;
using BRIRITOR.UStyle;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.CysaRel.Manage;

namespace BRIRITOR.DataManage
{
    static class Program
    {

        [STAThread]
        static void Main(params string[] argv)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Registered before any other step so that exceptions raised later on the UI thread go
            // to the same message box as the catch below.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            // The mode and its payload are both required, while a third argument is optional.
            if (argv == null || argv.Length < 2)
            {
                UMessageBox.Waring(Properties.Resources.H_261);
                return;
            }
            string loginArgument = string.Empty;
            // This default is kept if SetStartConfig throws before setting a mode, and an unknown
            // mode throws an exception that the catch below reports.
            RunConfig.StartMode = StartModes.Normal;
            try
            {
                Process runningInstance = StartProcess.GetSameProcessInstance();
                if (runningInstance != null)
                {
                    StartProcess.ShowCurrentInstance();
                    return;
                }
                // Makes relative paths resolve against the executable's folder, wherever the
                // program was launched from.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                loginArgument = SetStartConfig(argv);
                string loginValidateCode = string.Empty;
                // In the visit modes the second argument is a validation code, not login data, so
                // the flow starts with an empty login argument; only Normal mode sets the welcome
                // form flag.
                if (RunConfig.StartMode != StartModes.Normal)
                {
                    loginValidateCode = loginArgument;
                    loginArgument = string.Empty;
                }
                else { Program.DisplayWelComeForm = true; }

                ManageConfig.StartThemeDirectory = AppDomain.CurrentDomain.BaseDirectory + Constant.ThemeDirectory;
                BFlowManage flowManager = new BFlowManage();
                flowManager.LoginValidateCode = loginValidateCode;
                if (argv.Length > 2) flowManager.InitParams = argv[2];
                flowManager.Start(loginArgument);
            }
            catch (Exception exp)
            {
                UMessageBox.Exception(exp);
            }
        }

        static bool displayWelComeForm = false;
        /// <summary>
        /// 显示欢迎界面
        /// </summary>
        public static bool DisplayWelComeForm
        {
            get { return displayWelComeForm; }
            set { displayWelComeForm = value; }
        }

        /// <summary>
        /// Maps argv[0] to a StartModes value and returns argv[1], relying on Main having already
        /// checked that there are at least two entries.
        /// </summary>
        static string SetStartConfig(params string[] arsgv)
        {
            string startMode = arsgv[0];
            if (startMode == Constant.InnerSystemMode) RunConfig.StartMode = StartModes.Normal;
            else if (startMode == Constant.OutterCVDLMode) RunConfig.StartMode = StartModes.VisitCloud;
            else if (startMode == Constant.OutterTVDLMode) RunConfig.StartMode = StartModes.VisitInnerCompany;
            else if (startMode == Constant.OutterSVDLMode) RunConfig.StartMode = StartModes.VisitInnerSystem;
            else throw new DataManageException(Properties.Resources.H_261, ExceptionType.ParamsError);
            return arsgv[1];
        }
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            UMessageBox.Exception(e.Exception);
        }

        #region :+ 获取参数 +:
        public static string[] GetBackupRunParam(string myMode, string myAccount, string myPassword, bool isCloud = true)
        {
            // In the inner system mode the result is { mode, serialized MStartCache holding the
            // account, password and IsCloud }, and in any other mode it is { mode, MD5 of the
            // account }, which Main then reads as the validation code.
            if (myMode == Constant.InnerSystemMode)//正常模块
            {
                MStartCache startCache = new MStartCache();
                startCache.AccountName = myAccount;
                startCache.AccountPassword = myPassword;
                startCache.IsCloud = isCloud;
                string startCacheText = Serializer.SerializeObjectOfString(startCache);
                return new string[] { myMode, startCacheText };
            }
            else return new string[] { myMode, Irreversible.GetMd5(myAccount) };
        }
        #endregion

    }
}
