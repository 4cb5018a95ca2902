/*
 * Base class for messengers that send and receive data; derived classes implement Send, Receive
 * and CommType, and report progress through the protected helpers. Every state change goes through
 * the State setter, which raises AfterStateChanged. SetCommComplete moves the state to Complete
 * and raises AfterCompleted. SetExceptionState stores the exception in Exception, moves the state
 * to Exception and logs it through OnCommDebugging. It then hands the exception to AfterException,
 * or throws it when there is no handler and isThrow is true.
 */
using System.Text;

namespace BRIRITOR.NetLibrary
{
    /// <summary>
    /// 通讯对象的基类
    /// </summary>
    public abstract class MessagerAbstract : INetMessager
    {
        /// <summary>
        /// Starts as None and is changed only through the State setter, so each change is announced
        /// to AfterStateChanged.
        /// </summary>
        private CommStates m_State;

        /// <summary>
        /// 构造函数
        /// </summary>
        protected MessagerAbstract()
        {
            this.Encoding = Encoding.UTF8;
            m_State = CommStates.None;
        }

        /// <summary>
        /// 通讯完成后触发
        /// </summary>
        public event EndCommEventHandle AfterCompleted;
        /// <summary>
        /// 通讯异常时触发
        /// </summary>
        public event CommExceptionEventHandle AfterException;
        /// <summary>
        /// 通讯状态变更后触发
        /// </summary>
        public event CommStateEventHandle AfterStateChanged;

        /// <summary>
        /// 记录通讯过程
        /// </summary>
        public CommDebugEventHandler OnCommDebugging { get; set; }

        /// <summary>
        /// 通讯方式
        /// </summary>
        public abstract int CommType { get; }
        /// <summary>
        /// 通讯消息的编码方式，默认为UTF-8
        /// </summary>
        public Encoding Encoding { get; set; }
        /// <summary>
        /// 代理设置
        /// </summary>
        public MNetProxy Proxy { get; set; }
        /// <summary>
        /// 通讯当前状态
        /// </summary>
        public CommStates State
        {
            get { return m_State; }
            protected set
            {
                m_State = value;
                // The event fires on every assignment, even when the new state equals the old one.
                if (AfterStateChanged != null)
                {
                    AfterStateChanged(this, value);
                }
            }
        }
        /// <summary>
        /// 异常信息
        /// </summary>
        public CommException Exception { get; private set; }
        /// <summary>
        /// 引用的用户数值
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 根据指定地址上传数据
        /// </summary>
        public abstract object Send(IBizMessage model);
        /// <summary>
        /// 根据指定地址下载数据
        /// </summary>
        public abstract object Receive(IBizCondition sender);

        /// <summary>
        /// 记录通讯过程
        /// </summary>
        protected void WriteCommDebugLog(StepTypes stepType, object msg, string stepKeyword)
        {
            if (OnCommDebugging != null)
            {
                OnCommDebugging(this, stepType, stepKeyword, msg);
            }
        }

        /// <summary>
        /// 设置通讯完成
        /// </summary>
        protected void SetCommComplete(object result)
        {
            // State is set first, so AfterStateChanged handlers run before AfterCompleted
            // handlers.
            this.State = CommStates.Complete;
            if (AfterCompleted != null)
            {
                AfterCompleted(this, result);
            }
        }

        /// <summary>
        /// 设置异常状态：有异常处理时交其处理，否则按isThrow抛出
        /// </summary>
        protected void SetExceptionState(CommException ex, bool isThrow)
        {
            this.SetExceptionState(ex, isThrow, string.Empty);
        }

        /// <summary>
        /// 设置异常状态：有异常处理时交其处理，否则按isThrow抛出
        /// </summary>
        protected void SetExceptionState(CommException ex, bool isThrow, string stepKeyword)
        {
            // Exception is stored before the state change, so AfterStateChanged handlers can
            // already read it.
            this.Exception = ex;
            this.State = CommStates.Exception;
            this.WriteCommDebugLog(StepTypes.Exception, ex, stepKeyword);
            if (AfterException != null)
            {
                // A subscribed handler suppresses the throw whatever isThrow is. With no handler
                // and isThrow false, the error is only recorded and logged.
                AfterException(ex);
            }
            else if (isThrow)
            {
                throw ex;
            }
        }
    }
}
