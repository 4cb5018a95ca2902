/*
 * Decides whether a file's download can resume from its saved per-block state. UpdateFileCacheFile
 * reads Config.cfg from the file's temp folder. When that file is absent it builds a fresh block
 * list. When it no longer matches the file (no resume support, a different length or a different
 * URL) it wipes the folder and rebuilds. Otherwise it keeps the stored blocks. In every case the
 * chosen config is written back and its blocks are returned.
 */
using System.Collections.Generic;
using BRIRITOR.NetLibrary.Download.Model;
using BRIRITOR.NetLibrary.Download.Bll;
using System.IO;

namespace BRIRITOR.NetLibrary.Download.HttpWeb
{
	/// <summary>
	/// 文件缓存管理
	/// </summary>
	class BFileCacheManage
	{
		/// <summary>
		/// 读取文件的配置文件，比较文件大小、url,判断是否需要重新下载文件
		/// </summary>
		/// <param name="fileConfig"></param>
		/// <param name="localConfig"></param>
		/// <returns>true:该文件块可以断点下载，false:文件块从0开始下载</returns>
		private bool CompareCacheConfigFile(MFileInfo fileConfig, MCacheConfig localConfig)
		{
			// A file without resume support never reuses saved state, so any existing config leads
			// to a wipe and a fresh layout.
			if (fileConfig.IsBreakpoint == false)
			{
				return false;
			}
			if (fileConfig.FileLength != localConfig.FileLength)
			{
				return false;
			}
			if (fileConfig.Url != localConfig.Url)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// 将文件块的配置信息赋给文件块
		/// </summary>
		/// <param name="myCollection"></param>
		private void SetBlockStartIndex(MFileInfo fileConfig, List<MBlock> myCollection)
		{
			if (myCollection == null)
			{
				return;
			}
			foreach (MBlock item in myCollection)
			{
				// FileDownload reads Owner.Url and Owner.IsBreakpoint from each block, so loaded
				// blocks must point at the current file object.
				item.Owner = fileConfig;
			}
		}
		/// <summary>
		/// 创建文件的下载配置信息
		/// </summary>
		/// <param name="fileConfig"></param>
		/// <returns></returns>
		private MCacheConfig CreateDownloadCache(MFileInfo fileConfig, bool isAsyncDownload)
		{
			MCacheConfig fileCache = new MCacheConfig();
			fileCache.FileLength = fileConfig.FileLength;
			fileCache.FilePath = fileConfig.LocalPath;
			fileCache.IsBreakpoint = fileConfig.IsBreakpoint;
			fileCache.Url = fileConfig.Url;
			BlockManage blockManage = new BlockManage();
			// BlockManage decides the block layout; each new block is then tied to fileConfig for
			// the same reason as in SetBlockStartIndex.
			fileCache.Items = blockManage.SplitFileBlocks(fileConfig, isAsyncDownload);
			foreach (MBlock myBlock in fileCache.Items)
			{
				myBlock.Owner = fileConfig;
			}
			return fileCache;
		}
		/// <summary>
		/// 尝试读取配置文件
		/// </summary>
		/// <param name="tempDir"></param>
		/// <returns></returns>
		private MCacheConfig ReadFileCacheConfig(string tempDir)
		{
			// This is the same path UpdateFileCacheFile writes to, so a missing file here means no
			// earlier run left state behind.
			string cachePath = tempDir + "\\Config.cfg";
			if (File.Exists(cachePath) == false)
			{
				return null;
			}
			return BFileFormat.DeserializeObject(File.ReadAllText(cachePath)) as MCacheConfig;
		}
		/// <summary>
		/// 更新文件块缓存文件  如果没有则创建，如果有则读取配置
		/// </summary>
		/// <param name="fileConfig"></param>
		public List<MBlock> UpdateFileCacheFile(MFileInfo fileConfig, bool isAsyncDownload)
		{
			MCacheConfig fileCache = ReadFileCacheConfig(fileConfig.TempDownloadDir);
			if (fileCache == null)
			{
				fileCache = CreateDownloadCache(fileConfig, isAsyncDownload);
			}
			else if (CompareCacheConfigFile(fileConfig, fileCache) == false)
			{
				// The recursive delete clears everything saved under the folder before a fresh
				// layout is built.
				Directory.Delete(fileConfig.TempDownloadDir, true);
				Directory.CreateDirectory(fileConfig.TempDownloadDir);
				fileCache = CreateDownloadCache(fileConfig, isAsyncDownload);
			}
			else
			{
				SetBlockStartIndex(fileConfig, fileCache.Items);
			}
			string str = BFileFormat.SerializeObjectToString(fileCache);
			File.WriteAllText(fileConfig.TempDownloadDir + "\\Config.cfg", str);
			return fileCache.Items;
		}
	}
}
