/*
 * Records one upgrade run as a flow log in a SQLite-backed log operator and reads past runs back.
 * InitLogModel, called directly or through BeginRequest, creates LogId and m_LogKeyword and starts
 * the flow. AddProccessLogContent then appends steps, and success, completion or exception entries
 * close the flow. Messages that are not Debug are also raised through OnCreateLogText, and
 * AddProgressValue forwards progress values to OnChangedProgress. GetLogInfo, GetLogContent and
 * ClearExpireLog list, read and prune stored logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.Log;
using System.Diagnostics;
using BRIRITOR.Log.Model;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Log.ClientProvideLib;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll
{
  /// <summary>
  /// 升级日志
  /// </summary>
  class BUpgradeLogManage
  {
    /// <summary>
    /// 日志内容改变
    /// </summary>
    public event LogTextEventHandle OnCreateLogText;

    /// <summary>
    /// 进度改变
    /// </summary>
    public event ProgressValueEventHandle OnChangedProgress;

    /// <summary>
    /// 日志管理器
    /// </summary>
    private BLogOperatorOfDB m_LogManager;

    /// <summary>
    /// 关键特征
    /// </summary>
    private string m_LogKeyword;

    /// <summary>
    /// 日志编号
    /// </summary>
    public string LogId { get; private set; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public BUpgradeLogManage()
    {
      string myLogFile = BConfigInfo.RunDirectory + Resources.N_12004;
      m_LogManager = new BLogOperatorOfDB();
      // The connection is opened once here, so every method of this instance reads and writes the
      // same database file in the run directory.
      m_LogManager.InitSqliteConection(myLogFile, "");
      // The same mark is passed again when expired logs are deleted.
      m_LogManager.BizMark = Resources.X_5000;//设置业务标志
    }

    /// <summary>
    /// 激发日志内容改变事件
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="state"></param>
    private void ShowLogContent(string msg, LogStates state)
    {
      // Debug entries are stored but never raised to listeners.
      if (state == LogStates.Debug)
        return;

      if (OnCreateLogText != null)
      {
        OnCreateLogText(msg);
      }
    }

    /// <summary>
    /// 初始化日志业务模型
    /// </summary>
    /// <param name="requestMode"></param>
    public void BeginRequest(StartModes requestMode)
    {
      InitLogModel(requestMode, Resources.H_302);
    }

    /// <summary>
    /// 添加普通日志
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="logState"></param>
    public void AddProccessLogContent(string msg, LogStates logState = LogStates.Info)
    {
      // A Success state closes the flow, using the message as both summary and detail. Any other
      // state only appends a step to the open flow.
      if (logState == LogStates.Success)
        m_LogManager.EndCustomFlowLog(LogId, msg, msg, m_LogKeyword, (int)logState);
      else
        m_LogManager.WriteCustomFlowLog(LogId, msg, (int)logState);

      ShowLogContent(msg, logState);
    }

    /// <summary>
    /// 结束日志流程
    /// </summary>
    /// <param name="msg"></param>
    public void AddComplateLog(string msg)
    {
      m_LogManager.EndCustomFlowLog(LogId, msg, msg, m_LogKeyword, (int)LogStates.Completed);
      ShowLogContent(msg, LogStates.Completed);
    }

    /// <summary>
    /// 添加异常级别日志
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="detail"></param>
    public void AddExceptionLogContent(string msg, string detail)
    {
      m_LogManager.EndCustomFlowLog(LogId, msg, detail, m_LogKeyword, (int)LogStates.Exception);
      ShowLogContent(msg, LogStates.Exception);
    }

    /// <summary>
    /// 初始化日志业务模型
    /// </summary>
    public void InitLogModel(string logId)
    {
      // Throws before LogId changes. This overload does not set m_LogKeyword, so that field keeps
      // the value from an earlier InitLogModel call, or null.
      if (String.IsNullOrEmpty(logId))
        throw new ClientUpdateException(ExceptionTypes.Argument, Resources.E_10011);

      LogId = logId;
    }

    /// <summary>
    /// 初始化日志业务模型
    /// </summary>
    /// <param name="requestMode"></param>
    public void InitLogModel(StartModes requestMode, string msg)
    {
      string myPostfix = string.Empty;
      // Any mode not listed here, including ones added to StartModes later, gets the default
      // postfix.
      switch (requestMode)
      {
        case StartModes.Background:
          myPostfix = Resources.H_301;
          break;
        case StartModes.Debug:
          myPostfix = Resources.H_325;
          break;
        case StartModes.CorrectionPage:
          myPostfix = Resources.H_326;
          break;
        case StartModes.VersionRegress:
          myPostfix = Resources.H_336;
          break;
        case StartModes.TargetCheck:
          myPostfix = Resources.H_338;
          break;
        default:
          myPostfix = Resources.H_319;
          break;
      }

      //初始化日志模型
      LogId = Guid.NewGuid().ToString(Resources.X_2004);
      // The keyword is the enum name, for example "Background". It is reused when flows end and
      // when details are looked up.
      m_LogKeyword = requestMode.ToString();

      //开始流程日志 
      m_LogManager.StartCustomFlowLog(LogId, myPostfix, m_LogKeyword);
      // The start message is stored as Debug but raised below as Info, so listeners see it while
      // the store marks it as debug.
      m_LogManager.WriteCustomFlowLog(LogId, msg, (int)LogStates.Debug);

      ShowLogContent(msg, LogStates.Info);
    }

    /// <summary>
    /// 添加进度值
    /// </summary>
    /// <param name="myValue"></param>
    /// <param name="myType"></param>
    public void AddProgressValue(float myValue, BlockTypes myType = BlockTypes.Total)
    {
      if (OnChangedProgress != null)
      {
        OnChangedProgress(myValue, myType);
      }
    }

    /// <summary>
    /// 获取流程日志清单
    /// </summary>
    public List<MLogInfo> GetLogInfo(DateTime startTime, DateTime endTime)
    {
      MLogQuery myQuery = new MLogQuery();
      myQuery.StartDate = startTime;
      myQuery.EndDate = endTime;
      myQuery.IsFlowLog = true;

      // Two MinValue bounds mean no date filter. If either bound is set, the query uses a custom
      // range.
      if (startTime == DateTime.MinValue && endTime == DateTime.MinValue)
        myQuery.DateRange = DateRanges.All;
      else
        myQuery.DateRange = DateRanges.Custom;

      List<MLogInfo> myInfoList = m_LogManager.GetNormalLog(myQuery);

      // A null result is passed through unchanged. Any other result is re-sorted so the newest
      // CreateDate comes first.
      if (myInfoList == null)
        return null;
      var myOrderData = myInfoList.OrderByDescending(myItem => myItem.CreateDate);
      myInfoList = myOrderData.ToList();
      return myInfoList;
    }

    /// <summary>
    /// 获取日志内容
    /// </summary>
    /// <param name="logId"></param>
    /// <returns></returns>
    public string GetLogContent(string logId)
    {
      // The lookup uses the keyword from the last InitLogModel call on this instance, not one
      // stored with the requested log.
      MLogDetail myDetail = m_LogManager.GetLogDetail(logId, m_LogKeyword);
      string myText = myDetail.GetLogDetailText();
      myText = myText.Replace(Resources.H_20215, string.Empty);

      return myText;
    }

    /// <summary>
    /// 是否需要删除日志
    /// </summary>
    /// <returns></returns>
    private bool IsNeedDeleteLog()
    {
      //判断日志是否超过了保存期限
      TimeSpan myTime = DateTime.Now - BConfigInfo.UserSetting.LogDeleteDate;
      bool myIsExpire = false;
      switch (BConfigInfo.UserSetting.LogSaveMode)
      {
        case LogSaveModes.Year:
          // Days counts whole days since the last clean-up. For example, 366 days in Year mode
          // expires the logs, while exactly 365 does not. Modes other than Year and Quarter leave
          // the result false, so nothing is deleted.
          myIsExpire = myTime.Days > 365;
          break;
        case LogSaveModes.Quarter:
          myIsExpire = myTime.Days > 90;
          break;
      }
      return myIsExpire;
    }

    /// <summary>
    /// 删除日志
    /// </summary>
    private void DeleteLog()
    {
      // Only Year and Quarter reach this method through ClearExpireLog, so the default of now is
      // not used on that path.
      DateTime myDate = DateTime.Now;
      switch (BConfigInfo.UserSetting.LogSaveMode)
      {
        case LogSaveModes.Year:
          myDate = DateTime.Now.AddYears(-1);
          break;
        case LogSaveModes.Quarter:
          myDate = DateTime.Now.AddMonths(-3);
          break;
      }
      // Passes the cutoff, for example one year before now in Year mode, together with this
      // instance's business mark.
      m_LogManager.DeleteLog(myDate, m_LogManager.BizMark);
    }

    /// <summary>
    /// 清理过期日志
    /// </summary>
    public void ClearExpireLog()
    {
      //判断是否存在过期日志
      bool myIsNeedClear = IsNeedDeleteLog();
      if (!myIsNeedClear)
        return;

      DeleteLog();
      // Saving the clean-up time resets the timer, so the next deletion waits another full period.
      BConfigInfo.UserSetting.LogDeleteDate = DateTime.Now;
      BConfigInfo.UpdateUserSetting();
    }
  }
}
