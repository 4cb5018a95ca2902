/*
 * Reads, filters, orders and updates locally stored notices through LocalConfigHelper, and adds
 * the NoticeText column to SYS_Notice when it is missing. The parameterless list method drops
 * expired notices and builds a display order, while the overload turns type and state codes into a
 * condition string for the helper. SetNoticeRead chooses the new state by grade and saves through
 * UpdateSystemNotice, which rejects null. ShowNotice passes a list and start index to the browser
 * form and waits until it closes.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.UStyle;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Notice
{
    /// <summary>
    /// 公告
    /// </summary>
    public class BNoticeManage
    {
        /// <summary>
        /// 获取公告列表
        /// 排序：系统推送有效公告、系统推送已读消息、系统警告未读公告、系统警告已读消息、系统紧急有效公告、系统紧急未读公告、已读消息
        /// </summary>
        /// <returns></returns>
        public List<MNotice> GetNoticeList()
        {
            string sqlWhere = string.Empty;
            // Loads every notice with no condition; a null result from the helper becomes an empty
            // list.
            List<MNotice> list = LocalConfigHelper.GetList<MNotice>(sqlWhere, false, true);
            if (list == null)
                return new List<MNotice>();
            // Keeps only notices whose expiry is strictly later than now, so a notice expiring at
            // this instant is dropped.
            list = list.FindAll(myItem => (myItem.ExpirationDate > DateTime.Now));
            List<MNotice> _ret = new List<MNotice>();
            // First group: every Push notice, read or not, in stored order.
            List<MNotice> _temp = list.FindAll(mySub => (mySub.NoticeGrade == (int)ENoticeType.Push));
            if (_temp != null)
                _ret.AddRange(_temp);
            // Second group: unread notices of any grade except Push, with the highest grade value
            // first; OrderByDescending is stable, so equal grades keep stored order.
            _temp = list.FindAll(mySub => (mySub.NoticeGrade != (int)ENoticeType.Push && mySub.State == (int)ENoticeState.UnRead));
            if (_temp != null)
            {
                _temp = _temp.OrderByDescending(mySub => mySub.NoticeGrade).ToList();
                _ret.AddRange(_temp);
            }
            // Third group: read Warning notices. Read notices of other non-Push grades match no
            // group and are left out.
            _temp = list.FindAll(mySub => (mySub.NoticeGrade == (int)ENoticeType.Warning && mySub.State == (int)ENoticeState.Read));
            if (_temp != null)
                _ret.AddRange(_temp);
            return _ret;
        }

        /// <summary>
        /// 获取公告列表
        /// </summary>
        /// <param name="noticeType">公告类型：1自动设置、2人工设置，3服务器，0不限</param>
        /// <param name="noticeState">状态：0不限，1未读，2已读</param>
        /// <param name="isExpire">是否包含过期公告，true：包含过期公告，false：仅获取未过期公告</param>
        /// <returns></returns>
        public List<MNotice> GetNoticeList(int noticeType, int noticeState, bool isExpire)
        {
            string sqlWhere = string.Empty;
            if (noticeType != 0)
                sqlWhere = string.Format(" NoticeType={0}", noticeType);

            if (noticeState != 0)
            {
                string subString = string.Empty;
                // State code 1 selects State=1, and any other nonzero code selects State>1, so
                // noticeType 0 with noticeState 2 gives " WHERE State>1".
                if (noticeState == 1)
                    subString = string.Format(" State=1");
                else
                    subString = string.Format(" State>1");
                if (sqlWhere != string.Empty)
                    sqlWhere = sqlWhere + " AND" + subString;
                else
                    sqlWhere = " WHERE" + subString;
            }

            List<MNotice> list = LocalConfigHelper.GetList<MNotice>(sqlWhere, false, true);
            if (list == null)
                return new List<MNotice>();
            // Expiry filtering happens in memory after the query, and only when isExpire is false.
            if (!isExpire)
                list = list.FindAll((myItem) => (myItem.ExpirationDate > System.DateTime.Now));  //未过期
            return list;
        }

        /// <summary>
        /// 是否存在该公告
        /// <remarks>
        /// 根据公告编号
        /// </remarks>
        /// </summary>
        /// <param name="noticeId">公告编号</param>
        /// <returns></returns>
        public bool IsExistNotice(string noticeId)
        {
            // Single quotes are doubled before the id goes inside the quoted literal, so a'b
            // becomes 'a''b' in the condition.
            string _safeId = noticeId == null ? null : noticeId.Replace("'", "''");
            string _strWhere = string.Format(" WHERE NoticeId='{0}'", _safeId);
            int _count = LocalConfigHelper.GetCount<MNotice>(_strWhere);
            if (_count > 0) return true;
            return false;
        }

        /// <summary>
        /// 更新公告
        /// </summary>
        /// <param name="model"></param>
        public void UpdateSystemNotice(MNotice model)
        {
            if (model == null) throw new CysaRelException(ExceptionType.PARAMETERNULL, "要修改的公告");
            LocalConfigHelper.UpdateModel(model);
        }

        /// <summary>
        /// 显示公告
        /// </summary>
        /// <param name="mySource"></param>
        /// <param name="index"></param>
        public void ShowNotice(List<MNotice> mySource, int index)
        {
            //mySource: 公告集合，index: 要显示公告的索引
            FrmNoticeBrowser _frmNoticeBrowser = new FrmNoticeBrowser();
            // LoadData must run before ShowDialog, because the form's Shown handler reads the list
            // and index that LoadData stores.
            _frmNoticeBrowser.LoadData(mySource, index);
            _frmNoticeBrowser.ShowDialog();
        }

        /// <summary>
        /// 阅读后设置为已读
        /// </summary>
        /// <param name="model">公告对象</param>
        public void SetNoticeRead(MNotice model)
        {
            if (model == null) throw new CysaRelException(ExceptionType.PARAMETERNULL, "要修改的实体");
            // Urgent notices become Done instead of Read, and every other grade becomes Read; the
            // passed object is changed and then saved.
            if (model.NoticeGrade == (int)ENoticeType.Urgent)
            {
                model.State = (int)ENoticeState.Done;
            }
            else
            {
                model.State = (int)ENoticeState.Read;
            }
            UpdateSystemNotice(model);
        }

        /// <summary>
        /// 清除所有公告
        /// </summary>
        public void ClearNotice()
        {
            LocalConfigHelper.Delete<MNotice>("");
        }

        /// <summary>
        /// 自动更新本地 SYS_Notice 数据实体
        /// </summary>
        public void AutoUpdateNoticeTable()
        {
            string sql = "SELECT * FROM SYS_Notice ";
            System.Data.DataTable dt = LocalConfigHelper.DbHelper.GetDataTable(sql);
            // The query is only used to inspect column names, so repeated calls add NoticeText at
            // most once.
            if (dt.Columns.Contains("NoticeText"))
                return;
            sql = "ALTER TABLE SYS_Notice ADD NoticeText nvarchar(500) COLLATE Chinese_PRC_CI_AS NULL";
            LocalConfigHelper.DbHelper.ExecuteCommand(sql);
        }
    }
}
