using System;
using System.Collections.Generic;
using System.Net;
using BRIRITOR.NetLibrary.Download.Model;
using System.IO;
namespace BRIRITOR.NetLibrary.Download.HttpWeb
{
	/// <summary>
	/// Downloads one block per call into its own temp file. Pausing works by clearing IsEnable,
	/// which is polled between reads.
	/// </summary>
	class FileDownload
	{
		/// <summary>
		///文件下载状态： true 下载   false  暂停下载
		/// </summary>
		private bool isEnable;

		/// <summary>
		/// 文件下载状态： true 下载   false  暂停下载
		/// </summary>
		public bool IsEnable
		{
			get { return isEnable; }
			set { isEnable = value; }
		}

		private MNetProxy proxy;

		public MNetProxy Proxy
		{
			get { return proxy; }
			set { proxy = value; }
		}
		/// <summary>
		/// 获取文件的本地存储流Stream
		/// </summary>
		/// <param name="saveFilePath">文件存储本地路径 c:\testbk</param>
		/// <param name="lStartPos">返回文件开始索引</param>
		/// <returns>返回一个文件流对象</returns>
		private FileStream GetFileStream(string saveFilePath, out int lStartPos)
		{
			// An existing temp file holds a partly downloaded block. Its length is the resume
			// offset, and writing continues after it.
			lStartPos = 0;
			FileStream fs;
			if (File.Exists(saveFilePath) == true)
			{
				fs = File.OpenWrite(saveFilePath);
				lStartPos = (int)fs.Length;
				fs.Seek(lStartPos, SeekOrigin.Current);
			}
			else
			{
				fs = new FileStream(saveFilePath, FileMode.Create);
				lStartPos = 0;
			}
			return fs;
		}
		/// <summary>
		/// 获取网络中的响应对象
		/// </summary>
		/// <param name="strUrl"></param>
		/// <param name="myBlock"></param>
		/// <returns></returns>
		private WebResponse GetWebResponse(string strUrl, MBlock myBlock)
		{
			HttpWebRequest hwr = (HttpWebRequest)HttpWebRequest.Create(strUrl);
			hwr.Method = "GET";
			hwr.KeepAlive = false;
			hwr.ContentType = "*/*";
			if (Proxy != null)
			{
				hwr.Proxy = Proxy.GetWebProxy();
			}
			// The Range header is sent only when the server supports ranges. Otherwise the whole
			// resource is requested.
			if (myBlock.Owner.IsBreakpoint)
			{
				hwr.AddRange(myBlock.CurrentPos, myBlock.EndIndex);
			}
			return hwr.GetResponse();
		}
		/// <summary>
		/// 创建一个文件块的下载
		/// </summary>
		/// <param name="myLocalFileStream"></param>
		/// <param name="myNetStream"></param>
		/// <param name="myBlock"></param>
		private void SubFileDownlaod(FileStream myLocalFileStream, Stream myNetStream, MBlock myBlock)
		{
			byte[] nbytes = new byte[1024];
			int nReadSize = 0;
			nReadSize = myNetStream.Read(nbytes, 0, 1024);
			while (nReadSize > 0)
			{
				myLocalFileStream.Write(nbytes, 0, nReadSize);
				myBlock.AddDownloadDataLength(nReadSize);
				// Pause is checked only after a 1 KB chunk is written and counted, so the file and
				// the counted length stay equal.
				if (this.IsEnable == false)
				{
					myBlock.SetBlockState(DownloadState.Suspend);
					return;
				}
				nReadSize = myNetStream.Read(nbytes, 0, 1024);
			}
		}
		/// <summary>
		/// 开始下载文件块
		/// </summary>
		/// <param name="sender"></param>
		public void BeginDownload(object sender)
		{
			MBlock myBlock = sender as MBlock;
			if (myBlock == null)
			{
				return;
			}
			WebResponse myWebResponse = null;
			Stream myNetStream = null;
			FileStream myLocalFileStream = null;

			int x = 0;
			try
			{
				myBlock.SetBlockState(DownloadState.Create);
				myLocalFileStream = GetFileStream(myBlock.BlockTempPath, out x);
				if (!myBlock.Owner.IsBreakpoint && x > 0)
				{
					myLocalFileStream.SetLength(0);
					x = 0;
				}
				// reSet is true only when RetryCount is exactly 1.
				bool reSet = myBlock.RetryCount == 1 ? true : false;
				myBlock.ReSetStartPost(x, reSet);
				// If the temp file already reaches EndIndex, no request is made and the block is
				// marked Success.
				if (myBlock.CurrentPos < myBlock.EndIndex)
				{
					myWebResponse = GetWebResponse(myBlock.Owner.Url, myBlock);
					myNetStream = myWebResponse.GetResponseStream();
					myBlock.SetBlockState(DownloadState.Process);
					SubFileDownlaod(myLocalFileStream, myNetStream, myBlock);
				}
				if (myBlock.State != DownloadState.Suspend)
				{
					myBlock.SetBlockState(DownloadState.Success);
				}
			}
			catch (Exception err)
			{
				myBlock.SetException(err);
			}
			finally
			{
				if (myLocalFileStream != null)
				{
					myLocalFileStream.Close();
				}
				if (myNetStream != null)
				{
					myNetStream.Close();
				}
				if (myWebResponse != null)
				{
					myWebResponse.Close();
				}
			}
			// Runs after all streams are closed, whatever the outcome.
			myBlock.DownloadComplete();
			if (myBlock.State == DownloadState.Exception)
			{
				// Retries recursively on the same thread while RetryCount is below 5. Each retry
				// reopens the temp file and resumes from its length, or starts the file over when the
				// server does not support ranges. After that the block is
				// marked failed.
				if (myBlock.RetryCount < 5)
				{
					myBlock.RetryCount++;
					this.BeginDownload(myBlock);
				}
				else
				{
					myBlock.SetDownloadFail();
				}
			}
		}
	}
}
