/*
 * Lets the user enter Oracle connection settings either as user name, password and service, or as
 * one custom connection string, and converts between those inputs and an MConnectInfo.
 * InitConnectInfo fills the controls from a saved model, GetConnectInfo builds a model back from
 * them, and ValidateBeforeConnect checks the inputs. The custom-connection checkbox decides which
 * inputs are editable, which are validated and which form the connection string.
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
    /// ORACLE 数据库连接参数控制
    /// </summary>
    internal partial class DBSettingOfOracle : UStyle.UUserControl, ISettingControl
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public DBSettingOfOracle()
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
        private void DBSettingOfOracle_Load(object sender, EventArgs e)
        {
            // When the AllowUserCustomConnect parameter reads false, the checkbox and custom text
            // box are hidden, leaving only the three separate fields.
            bool allowCustomConnect = ParamsConfig.GetParameterValueOfBool(ParameterNames.AllowUserCustomConnect);
            if (!allowCustomConnect)
            {
                this.t_chk_UserConnect.Visible = false;
                this.t_txt_UserConnect.Visible = false;
            }
        }


        /// <summary>
        /// 使用自定义连接方式处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_chk_UserConnect_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the two modes apart: checking makes the custom string required and editable
            // and locks name, password and service; unchecking reverses each setting.
            t_txt_UserConnect.MustInput = t_chk_UserConnect.Checked;
            t_txt_UserConnect.ReadOnly = !t_chk_UserConnect.Checked;
            t_txt_Name.ReadOnly = t_chk_UserConnect.Checked;
            t_txt_Password.ReadOnly = t_chk_UserConnect.Checked;
            t_txt_Server.ReadOnly = t_chk_UserConnect.Checked;
        }

        #endregion


        #region 方法

        /// <summary>
        /// 初始化连接信息
        /// </summary>
        /// <param name="myModel"></param>
        public void InitConnectInfo(MConnectInfo myModel)
        {
            // A model for another database type is ignored and the controls keep their values.
            if (myModel.DbType != DatabaseTypes.Oracle) { return; }
            if (myModel.IsCustom)
            {
                this.t_chk_UserConnect.Checked = true;
                // Set explicitly so the custom box is editable whether or not assigning Checked
                // raised CheckedChanged, which fires only when the value changes.
                t_txt_UserConnect.ReadOnly = false;
                this.t_txt_UserConnect.Text = myModel.ConnectString;
            }
            else
            {
                // Parses pairs such as "Data Source=orcl;User Id=u1;Password=p": segments without
                // '=' are skipped, keys are trimmed and upper-cased so "user id" matches, values
                // are kept untrimmed, and only the text between the first and second '=' is used.
                // Other keys are ignored.
                string[] strArr = myModel.ConnectString.Split(';');
                foreach (string strTemp in strArr)
                {
                    string[] tempArr = strTemp.Split('=');
                    if (tempArr.Length < 2) { continue; }
                    string assignField = tempArr[0].Trim().ToUpper();
                    switch (assignField)
                    {
                        case "DATA SOURCE":
                            this.t_txt_Server.Text = tempArr[1];
                            break;
                        case "USER ID":
                            this.t_txt_Name.Text = tempArr[1];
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
            // Does no work of its own and reports success.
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
            myModel.DbType = DatabaseTypes.Oracle;
            // In standard mode the resource format string receives service, user name and password
            // as arguments 0, 1 and 2.
            myModel.IsCustom = this.t_chk_UserConnect.Checked;
            if (myModel.IsCustom)
                myModel.ConnectString = this.t_txt_UserConnect.Text;
            else
                myModel.ConnectString = string.Format(
                    Properties.Resources.SecondaryText001, this.t_txt_Server.Text,
                    this.t_txt_Name.Text, this.t_txt_Password.Text);

            return myModel;
        }

        /// <summary>
        /// 连接数据库前的验证处理
        /// </summary>
        /// <returns></returns>
        public bool ValidateBeforeConnect()
        {
            // Returns true when a required input is empty, so true means the check failed; in
            // standard mode any one empty field is enough.
            bool emptyValue = false;
            if (this.t_chk_UserConnect.Checked)
            {
                emptyValue = this.t_txt_UserConnect.IsEmptyValue();
            }
            else
            {
                if ((this.t_txt_Name.IsEmptyValue()
                    || this.t_txt_Password.IsEmptyValue())
                    || this.t_txt_Server.IsEmptyValue()) { emptyValue = true; }
            }

            return emptyValue;
        }

        #endregion


    }
}
