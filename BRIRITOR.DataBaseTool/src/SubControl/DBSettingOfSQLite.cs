/*
 * Lets the user set up a SQLite connection from a database file path plus optional password, or
 * from a custom connection string, and converts between those inputs and an MConnectInfo. Loading
 * prefills the path from configuration, InitConnectInfo overwrites it from a saved model,
 * GetConnectInfo builds a model through FormatConnectString, and ValidateBeforeConnect checks the
 * inputs and that the file exists. The path box is read-only, so the path comes only from
 * configuration or a saved model and is held relative to the application base directory.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using BRIRITOR.Common.DBUtility;
using BRIRITOR.DataBaseTool.Model;
using BRIRITOR.UStyle;

namespace BRIRITOR.DataBaseTool.SubControl
{
    /// <summary>
	/// SQLITE 数据库连接参数控制
	/// </summary>
	internal partial class DBSettingOfSQLite : UStyle.UUserControl, ISettingControl
	{
		#region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
		public DBSettingOfSQLite()
		{
            InitializeComponent();
		}

		#endregion


        #region 事件

        /// <summary>
        /// 页面加载处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DBSettingOfSQLite_Load(object sender, EventArgs e)
        {
            // Any failure while reading the configuration is shown through UMessageBox.Exception
            // instead of leaving the load handler.
            try
            {
                bool allowCustomConnect = ParamsConfig.GetParameterValueOfBool(ParameterNames.AllowUserCustomConnect);
                if (!allowCustomConnect)
                {
                    this.t_chk_UserConnect.Visible = false;
                    this.t_txt_UserConnect.Visible = false;
                }

                //获取默认数据库相关信息
                string dbPath = ParamsConfig.GetParameterValue(ParameterNames.DatabaseRelativePath);
                string dataBaseName = ParamsConfig.GetParameterValue(ParameterNames.DatabaseName);
                // Joins folder and file name with a backslash, e.g. "Data" and "app.db" give
                // "Data\app.db", relative to the application directory.
                string path = string.Format(@"{0}\{1}", dbPath, dataBaseName);
                this.t_txt_DbPath.Text = path;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }


        /// <summary>
        /// 使用自定义连接方式处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_chk_UserConnect_CheckedChanged(object sender, EventArgs e)
        {
            // The path box is left alone because it is always read-only; only the password is
            // locked while the custom string is in use.
            t_txt_UserConnect.MustInput = t_chk_UserConnect.Checked;
            t_txt_UserConnect.ReadOnly = !t_chk_UserConnect.Checked;
            t_txt_Password.ReadOnly = t_chk_UserConnect.Checked;
        }

        #endregion


        #region 方法

        /// <summary>
        /// 初始化连接信息
        /// </summary>
        /// <param name="myModel"></param>
        public void InitConnectInfo(MConnectInfo myModel)
        {
            if (myModel.DbType != DatabaseTypes.SQLite) { return; }
            if (myModel.IsCustom)
            {
                this.t_chk_UserConnect.Checked = true;
                // Set explicitly so the custom box is editable even if assigning Checked did not
                // raise CheckedChanged.
                t_txt_UserConnect.ReadOnly = false;
                this.t_txt_UserConnect.Text = myModel.ConnectString;
            }
            else
            {
                // Splits on ';' and then '=', skips segments without '=', and matches trimmed,
                // upper-cased keys; only DATA SOURCE and PASSWORD are used.
                string[] strArr = myModel.ConnectString.Split(';');
                foreach (string strTemp in strArr)
                {
                    string[] tempArr = strTemp.Split('=');
                    if (tempArr.Length < 2) { continue; }
                    string assignField = tempArr[0].Trim().ToUpper();
                    switch (assignField)
                    {
                        case "DATA SOURCE":
                            // Strips the |DataDirectory|\ prefix that FormatConnectString adds, so
                            // "|DataDirectory|\Data\app.db" shows as "Data\app.db" and rebuilds to
                            // the same string.
                            this.t_txt_DbPath.Text = tempArr[1].Replace(@"|DataDirectory|\", "");
                            break;
                        case "PASSWORD":
                            this.t_txt_Password.Text = tempArr[1];
                            break;
                    }
                }
            }
        }


		/// <summary>
		/// 功能执行
		/// </summary>
		/// <returns></returns>
		public bool ExecuteFunction()
		{
			return true;
		}

        /// <summary>
        /// 根据界面信息获取连接信息对象
        /// </summary>
        /// <param name="isTest"></param>
        /// <returns></returns>
        public MConnectInfo GetConnectInfo(bool isTest)
        {
            MConnectInfo myModel = new MConnectInfo();
            myModel.DbType = DatabaseTypes.SQLite;
            myModel.IsCustom = this.t_chk_UserConnect.Checked;
            // isTest is passed on so a test connection gets an absolute path while a saved one
            // gets the |DataDirectory| form.
            if (myModel.IsCustom)
                myModel.ConnectString = this.t_txt_UserConnect.Text;
            else
                myModel.ConnectString = FormatConnectString(isTest);

            return myModel;
        }

        /// <summary>
        /// 连接数据库前的验证处理
        /// </summary>
        /// <returns></returns>
        public bool ValidateBeforeConnect()
        {
            // True means the check failed. In standard mode the path is checked for emptiness,
            // then the file is looked up under the base directory.
            bool emptyValue = false;
            if (this.t_chk_UserConnect.Checked)
            {
                emptyValue = this.t_txt_UserConnect.IsEmptyValue();
            }
            else
            {
                //数据库路径
                emptyValue = this.t_txt_DbPath.IsEmptyValue();

                //验证数据库文件是否存在
                string filePath = AppDomain.CurrentDomain.BaseDirectory + this.t_txt_DbPath.Text;
                // A missing file shows a warning and returns true at once; an empty path also ends
                // here, because the base directory alone is not a file.
                if (!System.IO.File.Exists(filePath))
                {
                    UMessageBox.Waring(Properties.Resources.HeaderText007);
                    return true;
                }
            }

            return emptyValue;
        }
        
        /// <summary>
        /// 使用配置数据格式化连接参数
        /// </summary>
        /// <param name="isTest"></param>
        /// <returns></returns>
        private string FormatConnectString(bool isTest)
        {
            string strResult = string.Empty;
            string dbUrl = null;
            // For a test the path is appended directly to the application base directory with no
            // separator added; otherwise it is prefixed with |DataDirectory|\.
            if (isTest)
                dbUrl = AppDomain.CurrentDomain.BaseDirectory + this.t_txt_DbPath.Text;
            else
                dbUrl = @"|DataDirectory|\" + this.t_txt_DbPath.Text;
            // An empty password selects the format with only the path as argument 0; otherwise
            // path and password fill arguments 0 and 1 of the other format.
            if (string.IsNullOrEmpty(this.t_txt_Password.Text))
                strResult = string.Format(Properties.Resources.SecondaryText003, dbUrl);
            else
                strResult = string.Format(Properties.Resources.SecondaryText002, dbUrl, this.t_txt_Password.Text);
            return strResult;
        }

        #endregion


	}
}
