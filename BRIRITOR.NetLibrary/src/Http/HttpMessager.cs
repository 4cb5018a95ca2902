/*
 * Sends the bytes of an MHttpMessage over HttpWebRequest and returns the response as text, either
 * as a blocking call or through a callback. StartRequest moves State from None to Init to Start,
 * builds the request in CreateRequestObject, writes the chosen byte range in BeginSendReport, and
 * reads and decodes the reply through GetResponseBody and ReadResponseStream. It then reports
 * either SetCommComplete or SetExceptionState. StartRequestAsync puts the request and message into
 * an MHttpAsync, and BeginSendReportAsync finishes the same write-and-read sequence on the
 * callback. Send and Receive both go through StartRequest, and CheckHttpServicePoint trims
 * connections after every synchronous call.
 */
namespace BRIRITOR.NetLibrary.Http {
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Http的消息传送器.
  /// </summary>
  public sealed class HttpMessager : MessagerAbstract {
    /// <summary>
    /// 构造函数.
    /// </summary>
    public HttpMessager()
      : base() {
      // These are defaults. Callers may change Method and ContentType before a request is built.
      this.Method = HtttpMethods.POST;
      this.ContentType = "application/x-www-form-urlencoded";
    }

    /// <summary>
    /// 支持的通讯类型.
    /// </summary>
    public override int CommType {
      get { return 1; }
    }

    /// <summary>
    /// 获取或设定Request的 Header值.
    /// </summary>
    public List<string> Headers { get; set; }

    /// <summary>
    /// 获取或设定请求的方法.
    /// </summary>
    public HtttpMethods Method { get; set; }

    /// <summary>
    /// Backing field for URL. Its getter refuses a null or empty value, so CreateRequestObject
    /// fails before any request exists.
    /// </summary>
    private string m_URL;
    /// <summary>
    /// 获取或设定URL.
    /// </summary>
    public string URL {
      get {
        if (string.IsNullOrEmpty(this.m_URL)) {
          // Thrown from the getter, so any read of URL without a value set raises CommException.
          throw new CommException("{E002}", "URL 为空");
        }

        return this.m_URL;
      }
      set { this.m_URL = value; }
    }

    /// <summary>
    /// 获取或设定Content-Type.
    /// </summary>
    public string ContentType { get; set; }

    /// <summary>
    /// 获取或设定是否支持对Response返回信息进行URLDecode解码.
    /// </summary>
    public bool IsUrlDecode { get; set; }

    /// <summary>
    /// 生成通讯连接异常对象.
    /// </summary>
    /// <param name="ex">系统异常.</param>
    /// <returns>通讯连接异常.</returns>
    private CommException CreateCommException(System.Net.WebException ex) {
      CommException codeException =
        new CommException(ex, ExceptionTypes.Comm);

      // ConnectFailure and ProtocolError (a non-success HTTP status) get one suggestion text.
      // Every other status gets the other one.
      var statusCode = ex.Status;
      if (statusCode == System.Net.WebExceptionStatus.ConnectFailure ||
        statusCode == System.Net.WebExceptionStatus.ProtocolError) {
        codeException.Suggest = Properties.Resources.H003;
      } else {
        codeException.Suggest = Properties.Resources.H005;
      }

      return codeException;
    }

    /// <summary>
    /// 监控Http请求，释放空闲链接.
    /// </summary>
    /// <param name="myRequestObject">Request对象.</param>
    private void CheckHttpServicePoint(System.Net.HttpWebRequest myRequestObject) {
      if (myRequestObject == null) {
        return;
      }

      try {
        var servicePoint = myRequestObject.ServicePoint;
        var connectName = myRequestObject.ConnectionGroupName;

        // Once the service point holds more than 15 connections, the request's connection group is
        // closed. The catch below swallows any failure, so this cleanup, which runs from
        // StartRequest's finally block, never replaces its result.
        if (servicePoint != null && servicePoint.CurrentConnections > 15) {
          servicePoint.CloseConnectionGroup(connectName);
        }
      } catch {
      }
    }

    /// <summary>
    /// 生成Request对象.
    /// </summary>
    /// <returns>Http请求.</returns>
    private System.Net.HttpWebRequest CreateRequestObject() {
      Uri myUri = new Uri(this.URL);
      System.Net.HttpWebRequest myRequest = null;

      // For https the certificate callback is set on ServicePointManager. That affects every later
      // request in the process, not only this one.
      if (this.URL.StartsWith("https", StringComparison.OrdinalIgnoreCase)) {
        System.Net.ServicePointManager.ServerCertificateValidationCallback
          = new System.Net.Security.RemoteCertificateValidationCallback(
            CheckValidationResult);
        myRequest = (System.Net.WebRequest.Create(myUri)
          as System.Net.HttpWebRequest);
        myRequest.ProtocolVersion = System.Net.HttpVersion.Version10;
      } else {
        myRequest = (System.Net.WebRequest.Create(myUri)
          as System.Net.HttpWebRequest);
      }

      // The as-cast yields null when the URI scheme produces a non-HTTP WebRequest, for example
      // ftp or file.
      if (myRequest == null) {
        throw new CommException(Properties.Resources.H101,
          ExceptionTypes.TypeLoadException);
      }

      // Each Headers entry must be in "Name: value" form. Headers.Add throws on malformed or
      // restricted headers.
      myRequest.Headers.Clear();
      if (this.Headers != null) {
        foreach (string s in this.Headers) {
          myRequest.Headers.Add(s);
        }
      }

      // The enum name becomes the HTTP verb, so HtttpMethods.POST sends "POST".
      myRequest.Method = this.Method.ToString();
      // Without keep-alive, the connection is closed after each request.
      myRequest.KeepAlive = false;
      myRequest.ContentType = this.ContentType;

      if (this.Proxy != null) {
        myRequest.Proxy = this.Proxy.GetWebProxy();
      }

      return myRequest;
    }

    /// <summary>
    /// 读应答流数据.
    /// </summary>
    /// <param name="myResponseObject">Response对象.</param>
    /// <returns>byte串.</returns>
    private byte[] ReadResponseStream(System.Net.WebResponse myResponseObject) {
      List<byte> result = new List<byte>();

      // The stream is read in chunks of up to BUFFER_SIZE bytes. The loop ends when Read returns
      // 0, which means the end of the response.
      const int BUFFER_SIZE = 16348;
      int recvLen = 0;
      using (System.IO.Stream myReceiveStream
        = myResponseObject.GetResponseStream()) {
        do {
          byte[] bytes = new byte[BUFFER_SIZE];
          recvLen = myReceiveStream.Read(bytes, 0, BUFFER_SIZE);

          if (recvLen > 0) {
            for (int i = 0; i < recvLen; i++) {
              result.Add(bytes[i]);
            }
          }

          myReceiveStream.Flush();
        } while (recvLen > 0);

        myReceiveStream.Close();
      }

      return result.ToArray();
    }

    /// <summary>
    /// 检查验证结果.
    /// </summary>
    /// <param name="sender"> The sender. 请求的一端. </param>
    /// <param name="certificate">证书.</param>
    /// <param name="chain">证书链.</param>
    /// <param name="errors">错误信息.</param>
    /// <returns>结果.</returns>
    private static bool CheckValidationResult(object sender,
      System.Security.Cryptography.X509Certificates.X509Certificate certificate,
      System.Security.Cryptography.X509Certificates.X509Chain chain,
      System.Net.Security.SslPolicyErrors errors) {
      // The server certificate is accepted only when the SSL policy check reports no errors.
      return errors == System.Net.Security.SslPolicyErrors.None;
    }

    /// <summary>
    /// 向Http写发送数据.
    /// </summary>
    /// <param name="myRequestObject">Http请求.</param>
    /// <param name="model">http消息.</param>
    private void BeginSendReport(System.Net.HttpWebRequest myRequestObject,
      MHttpMessage model) {
      // With IsWholeBody the whole array is sent. Otherwise the range is inclusive: StartIndex 2
      // and EndIndex 5 give offset 2 and length 4, which are bytes 2 to 5.
      int iOffset = model.IsWholeBody ? 0 : model.StartIndex;
      int iSendLen = model.IsWholeBody ?
        model.Body.Length : model.EndIndex - model.StartIndex + 1;

      using (System.IO.Stream myRequestStream
        = myRequestObject.GetRequestStream()) {
        myRequestStream.Write(model.Body, iOffset, iSendLen);
        myRequestStream.Close();
      }
    }

    /// <summary>
    /// 从Http流中读取应答数据.
    /// </summary>
    /// <param name="myRequestObject">Http请求.</param>
    /// <returns>http反馈的值.</returns>
    private string GetResponseBody(System.Net.HttpWebRequest myRequestObject) {
      System.Net.WebResponse myResponseObject = null;
      try {
        // GetResponse throws WebException for non-success HTTP status codes. That exception
        // reaches the caller's WebException handler.
        myResponseObject = myRequestObject.GetResponse();
        byte[] bytes = this.ReadResponseStream(myResponseObject);

        string sResult = string.Empty;
        // With IsUrlDecode, percent-escapes are decoded using the inherited Encoding. For example,
        // "a%20b" becomes "a b".
        if (this.IsUrlDecode) {
          sResult = System.Web.HttpUtility.UrlDecode(bytes, this.Encoding);
        } else {
          sResult = this.Encoding.GetString(bytes);
        }

        return sResult;
      } finally {
        if (myResponseObject != null) {
          myResponseObject.Close();
        }
      }
    }

    /// <summary>
    /// 异步写发送数据.
    /// </summary>
    /// <param name="asyncResult">异步传入数据.</param>
    private void BeginSendReportAsync(IAsyncResult asyncResult) {
      try {
        // This runs on the callback thread, so no exception can reach the caller of
        // StartRequestAsync. Every failure is reported through SetExceptionState instead.
        MHttpAsync myAsync = asyncResult.AsyncState as MHttpAsync;
        using (System.IO.Stream myRequestStream
          = myAsync.RequestObject.EndGetRequestStream(asyncResult)) {
          MHttpMessage model = myAsync.BizMsg;
          int iOffset = model.IsWholeBody ? 0 : model.StartIndex;
          int iSendLen = model.IsWholeBody ?
            model.Body.Length : model.EndIndex - model.StartIndex + 1;
          myRequestStream.Write(model.Body, iOffset, iSendLen);
        }
        // The response is fetched synchronously and blocks this callback thread until the server
        // answers.
        string sResult = this.GetResponseBody(myAsync.RequestObject);

        this.WriteCommDebugLog(StepTypes.SendResponse, sResult, "");
        this.SetCommComplete(sResult);
      } catch (System.Net.WebException ex) {
        CommException codeException = this.CreateCommException(ex);
        this.SetExceptionState(codeException, false);
      } catch (Exception ex) {
        CommException codeException = new CommException(ex,
            ExceptionTypes.Comm);
        this.SetExceptionState(codeException, false);
      }
    }

    /// <summary>
    /// 开始请求.
    /// </summary>
    /// <param name="model">通讯协议.</param>
    /// <returns>返回反馈的值.</returns>
    public string StartRequest(MHttpMessage model) {
      System.Net.HttpWebRequest myRequestObject = null;

      try {
        // State is reset before the null check, so a null model leaves State at None when the
        // exception is raised.
        this.State = CommStates.None;
        // Send and Receive pass null here when given a non-MHttpMessage, because their as-cast
        // fails. This path is then caught by the CommException handler below.
        if (model == null) {
          throw new CommException(Properties.Resources.H012,
              ExceptionTypes.ArgumentNull);
        }

        this.State = CommStates.Init;
        myRequestObject = this.CreateRequestObject();

        this.State = CommStates.Start;
        this.WriteCommDebugLog(StepTypes.SendRequest, model.Body, "");

        this.BeginSendReport(myRequestObject, model);
        string sResult = this.GetResponseBody(myRequestObject);

        this.WriteCommDebugLog(StepTypes.SendResponse, sResult, "");
        this.SetCommComplete(sResult);

        return sResult;
      } catch (System.Net.WebException ex) {
        CommException codeException = this.CreateCommException(ex);
        // The synchronous path passes true to SetExceptionState, while both async paths pass
        // false.
        this.SetExceptionState(codeException, true);
      } catch (CommException ex) {
        this.SetExceptionState(ex, true);
      } catch (Exception ex) {
        CommException codeException = new CommException(ex,
          ExceptionTypes.BizDeal);
        this.SetExceptionState(codeException, true);
      } finally {
        // Runs even when creating the request failed. CheckHttpServicePoint returns at once for a
        // null request.
        this.CheckHttpServicePoint(myRequestObject);
      }

      // Reached after any caught failure, and indistinguishable by return value from an empty
      // response body.
      return string.Empty;
    }

    /// <summary>
    /// 异步开始请求.
    /// </summary>
    /// <param name="model">Http消息.</param>
    public void StartRequestAsync(MHttpMessage model) {
      // There is no null check on model. A null model throws NullReferenceException at model.Body,
      // which is reported as BizDeal.
      try {
        this.State = CommStates.Init;
        var myRequestObject = this.CreateRequestObject();

        this.State = CommStates.Start;
        this.WriteCommDebugLog(StepTypes.SendRequest, model.Body, "");

        MHttpAsync myAsync = new MHttpAsync();
        myAsync.BizMsg = model;
        myAsync.RequestObject = myRequestObject;

        // Returns immediately. Writing the body and reading the reply continue in
        // BeginSendReportAsync.
        myRequestObject.BeginGetRequestStream(
          new AsyncCallback(this.BeginSendReportAsync), myAsync);
      } catch (System.Net.WebException ex) {
        CommException codeException = this.CreateCommException(ex);
        this.SetExceptionState(codeException, false);
      } catch (CommException ex) {
        this.SetExceptionState(ex, false);
      } catch (Exception ex) {
        CommException codeException = new CommException(ex,
          ExceptionTypes.BizDeal);
        this.SetExceptionState(codeException, false);
      }
    }

    /// <summary>
    /// 测试此Url是否可以工作.
    /// </summary>
    /// <param name="url">网址.</param>
    /// <param name="result">错误信息.</param>
    /// <returns><c>true</c> if [is test URL work] [the specified URL]; otherwise, <c>false</c>.</returns>
    public bool TestUrl(string url, out string result) {
      result = string.Empty;
      try {
        // The direct cast throws InvalidCastException for non-HTTP schemes, which is caught below.
        // The request uses the default GET method and none of this instance's headers.
        System.Net.HttpWebRequest myRequestObject =
          (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
        if (this.Proxy != null) {
          myRequestObject.Proxy = this.Proxy.GetWebProxy();
        }
        using (System.Net.WebResponse resObj = myRequestObject.GetResponse()) {
          ((System.Net.HttpWebResponse)resObj).Close();
        }

        return true;
      } catch (System.Net.WebException ex) {
        // For ProtocolError the server's status code and description are formatted into the
        // resource template.
        if (ex.Status == System.Net.WebExceptionStatus.ProtocolError) {
          result = string.Format(Properties.Resources.H004, ex.Message,
            ((System.Net.HttpWebResponse)ex.Response).StatusCode,
            ((System.Net.HttpWebResponse)ex.Response).StatusDescription);
        } else {
          result = ex.Message;
        }
      } catch (Exception ex) {
        result = ex.Message;
      }

      return false;
    }

    /// <summary>
    /// 发送请求.
    /// </summary>
    /// <param name="model">通用通讯消息.</param>
    /// <returns>请示的返回值.</returns>
    public override object Send(IBizMessage model) {
      // A message of any other type becomes null and goes down StartRequest's null-model path.
      MHttpMessage httpMessage = model as MHttpMessage;
      return this.StartRequest(httpMessage);
    }

    /// <summary>
    /// 接收请示.
    /// </summary>
    /// <param name="sender">请求消息.</param>
    /// <returns>接收数据.</returns>
    public override object Receive(IBizCondition sender) {
      // Receive sends the same request as Send, so the condition object is treated as a message to
      // post.
      MHttpMessage httpMessage = sender as MHttpMessage;
      return this.StartRequest(httpMessage);
    }
  }

  /// <summary>
  /// Http异步对象.
  /// </summary>
  internal class MHttpAsync {
    /// <summary>
    /// 获取或设定请求对象.
    /// </summary>
    public System.Net.HttpWebRequest RequestObject { get; set; }

    /// <summary>
    /// 获取或设定信息交换对象.
    /// </summary>
    public MHttpMessage BizMsg { get; set; }
  }
}
