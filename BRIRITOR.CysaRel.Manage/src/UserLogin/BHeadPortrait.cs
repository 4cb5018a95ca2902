/*
 * Loads the current user's head portrait as a bitmap scaled to ManageConfig.UserHeadSize, taking
 * it either from the logged-in user's record or, for cloud and AutoChangeAdmin accounts, from a
 * local MUserHeadPortrait cache kept in step with the cloud account. ReadCloudHeadPortrait
 * compares the user's ModifySign with the account's to decide whether the cache can be reused. If
 * it cannot, AyncCloudHeadProtrait fetches the account, GetUserHeadPortrait merges its image into
 * the cache and stores it, and UpdateUserModifySign then records the new sign. When no picture is
 * found, the style image "UserHead" and then the DefaultUser resource are used before scaling. The
 * overload taking a HeadPortraitEventHandle runs the same read off the calling thread and hands
 * the image or the exception to the callback.
 */
using BRIRITOR.CysaRel.AuthInfo;

using BRIRITOR.CysaRel.UserLogin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom;
using BRIRITOR.UStyle;
using BRIRITOR.Monitoring;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Log;
using BRIRITOR.Common.DBUtility.RJEntity;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.Monitoring.Model.Account;
using BRIRITOR.Common.Drawing;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    /// <summary>
    /// 头像管理
    /// </summary>
    public sealed class BHeadPortrait
    {
        /// <summary>
        /// 从云端同步用户图像
        /// </summary>
        private MUserHeadPortrait ReadCloudHeadPortrait()
        {
            MUserHeadPortrait model = null;

            // When AutoChangeAdmin is set, the id loses its last character and gets "0" in its
            // place: for example "ab7" becomes "ab0". That id is then both the cache key and the
            // id used for the cloud fetch.
            string localUserId = ManageConfig.GetUserLoginId();
            if (InitMonitoring.AccountInfo.AutoChangeAdmin)
            {
                localUserId = localUserId.Remove(localUserId.Length - 1) + "0";
            }

            // A differing ModifySign means the account changed since the local user was last
            // saved, so the cloud is asked again. AutoChangeAdmin accounts skip this check and
            // always try the cache first.
            if (UserPersonalize.UserInfo.ModifySign != InitMonitoring.AccountInfo.ModifySign && !InitMonitoring.AccountInfo.AutoChangeAdmin)
            {
                model = AyncCloudHeadProtrait(localUserId);
            }
            else
            {
                // Otherwise the cached record is reused, and the cloud is asked only when no
                // record, or no image, is stored under the key.
                model = LocalConfigHelper.GetModel<MUserHeadPortrait>(localUserId);
                if (model == null || model.HeadPortrait == null)
                {
                    model = AyncCloudHeadProtrait(localUserId);
                }
            }
            return model;
        }

        private MUserHeadPortrait AyncCloudHeadProtrait(string userLoginId)
        {
            AccountFactory client = new AccountFactory();

            // A null account from the service is passed on: the cached or style image stays, and
            // only the sign is saved locally.
            MAccountInfo myAccount = client.GetAccountInfo(InitMonitoring.AccountInfo.AccountName,
                InitMonitoring.AccountInfo.AccountPassword, UserPersonalize.UserInfo.UserId);

            // The sign is updated only after the portrait has been stored. If building the image
            // throws, the old sign stays, so the next read asks the cloud again.
            MUserHeadPortrait portrait = this.GetUserHeadPortrait(userLoginId, myAccount);

            //更新本地用户信息
            UpdateUserModifySign(myAccount);

            return portrait;
        }



        /// <summary>
        /// 更新本地缓存的用户数据
        /// </summary>
        /// <param name="myAccount"></param>
        private void UpdateUserModifySign(MAccountInfo myAccount)
        {
            // Copying the account's sign makes later ReadCloudHeadPortrait calls use the cache
            // until the account's sign changes again.
            UserPersonalize.UserInfo.ModifySign = InitMonitoring.AccountInfo.ModifySign;

            BUserManage business = new BUserManage();
            // In AdminSpecific mode, or when no account came back, only the sign is saved. In other
            // modes the name and remark from the cloud also overwrite the local user.
            if (ParamsConfig.LoginControlMode != LoginControlModes.AdminSpecific && myAccount != null)
            {
                UserPersonalize.UserInfo.UserName = myAccount.UserName;
                UserPersonalize.UserInfo.Remark = myAccount.Remark;
                business.UpdateUser(UserPersonalize.UserInfo);
            }
            else
            {
                business.UpdateModifySign(UserPersonalize.UserInfo);
            }


        }


        /// <summary>
        /// 自动读取用户头像
        /// </summary>
        /// <param name="myAccount"></param>
        /// <returns></returns>
        private MUserHeadPortrait GetUserHeadPortrait(string userLoginId, MAccountInfo myAccount)
        {
            // Starting from the cached record keeps its other fields. A new record is created only
            // when none exists under this login id.
            MUserHeadPortrait portrait = LocalConfigHelper.GetModel<MUserHeadPortrait>(userLoginId);

            if (portrait == null)
            {
                portrait = new MUserHeadPortrait(true);
                portrait.UserId = userLoginId;
            }

            if (myAccount != null && myAccount.HeadPortrait != null)
            {
                using (MemoryStream stream = new MemoryStream(myAccount.HeadPortrait))
                {
                    using (Bitmap source = new Bitmap(stream))
                    {
                        // The picture is copied into a new Bitmap because a Bitmap read from a
                        // stream needs that stream to stay open. The copy stays valid after the
                        // stream and the source are disposed.
                        portrait.HeadPortrait = new Bitmap(source);
                    }
                }
            }


            // Without a cloud image, an image already in the cache is kept. Only when there is
            // none is the style image stored, so the cache is written on every call.
            if (portrait.HeadPortrait == null)
                portrait.HeadPortrait = StyleManage.GetImage("UserHead");
            LocalConfigHelper.UpdateModel(portrait);
            return portrait;
        }


        /// <summary>
        /// 读取头像信息
        /// </summary>
        /// <returns></returns>
        public Bitmap ReadHeadPortraitImage()
        {
            Bitmap bigImage = null;

            // With no account loaded, or one that is neither a cloud nor an AutoChangeAdmin
            // account, the image comes from the user record; UserInfo may be null here.
            if (InitMonitoring.AccountInfo == null ||
                (!InitMonitoring.AccountInfo.IsCloudAccount && !InitMonitoring.AccountInfo.AutoChangeAdmin))
            {
                bigImage = UserPersonalize.UserInfo?.HeadPortrait;
            }
            else
            {
                MUserHeadPortrait model = this.ReadCloudHeadPortrait();
                // ReadCloudHeadPortrait returns a record on every path that does not throw,
                // because GetUserHeadPortrait creates one when none is cached.
                bigImage = model.HeadPortrait;
            }



            if (bigImage == null)
                bigImage = StyleManage.GetImage("UserHead");

            if (bigImage == null)
                bigImage = Properties.Resources.DefaultUser;

            Bitmap image = FormatUserImage(bigImage);
            return image;
        }

        /// <summary>
        /// 格式化用户图像
        /// </summary>
        /// <param name="model">原始图像</param>
        /// <returns>格式化大小后的图像</returns>
        public Bitmap FormatUserImage(Bitmap model)
        {
            if (model == null) return null;

            // ImageZoom.ZoomAuto gets UserHeadSize as both width and height. The result is null if
            // ZoomAuto returns something that is not a Bitmap.
            Bitmap image = ImageZoom.ZoomAuto(model, ManageConfig.UserHeadSize, ManageConfig.UserHeadSize)
                    as Bitmap;

            return image;
        }

        /// <summary>
        /// 异步读取用户图像
        /// </summary>
        public void ReadHeadPortraitImage(HeadPortraitEventHandle afterReadUserImage)
        {
            // Exceptions are caught inside the delegate and passed as the second argument with a
            // null image, so the callback gets exactly one of the two.
            Action action = new Action(delegate ()
            {
                try
                {
                    Bitmap image = ReadHeadPortraitImage();
                    if (afterReadUserImage != null)
                        afterReadUserImage(image, null);
                }
                catch (Exception ex)
                {
                    if (afterReadUserImage != null)
                        afterReadUserImage(null, ex);
                }
            });
            // The delegate's BeginInvoke runs the read on a thread-pool thread, so the callback
            // runs on that thread; UI code must switch back to its own thread itself.
            action.BeginInvoke(null, null);
        }
    }
}
