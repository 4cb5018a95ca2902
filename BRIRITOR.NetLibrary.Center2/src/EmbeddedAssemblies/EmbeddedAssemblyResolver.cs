/*
 * Resolves assembly names the runtime cannot find by itself, once Initialize has hooked
 * ResolveAssembly onto the current AppDomain's AssemblyResolve event. Each request first returns a
 * cached result if there is one. Otherwise it returns an already loaded assembly with the same
 * short name. Failing that, it loads a manifest resource of this assembly, from memory or else
 * through a temp file. Resource results are cached in loadedAssemblies, and locking that table
 * serializes concurrent requests.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.IO;
using System.Collections;

namespace EmbeddedAssemblies
{
	internal class EmbeddedAssemblyResolver
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmbeddedAssemblyResolver()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			// The flag stops repeat calls from attaching the handler a second time.
			if (!EmbeddedAssemblyResolver.registered)
			{
				EmbeddedAssemblyResolver.registered = true;
				AppDomain currentDomain = AppDomain.CurrentDomain;
				currentDomain.AssemblyResolve += new ResolveEventHandler(EmbeddedAssemblyResolver.ResolveAssembly);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Assembly ResolveAssembly(object source, ResolveEventArgs e)
		{
			Hashtable table = EmbeddedAssemblyResolver.loadedAssemblies;
			lock (table)
			{
				string requestedName = e.Name.Trim();
				object cached = EmbeddedAssemblyResolver.loadedAssemblies[requestedName];
				if (cached == null)
				{
					try
					{
						string shortName = EmbeddedAssemblyResolver.GetShortName(requestedName);
						Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
						foreach (Assembly assembly in assemblies)
						{
							if (assembly.GetName().Name.ToUpper() == shortName.ToUpper())
							{
								return assembly;
							}
						}
					}
					catch
					{
					}
				}
				if (cached == null)
				{
					try
					{
						System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = true;
						string simpleName = EmbeddedAssemblyResolver.GetShortName(requestedName);
						byte[] bytes = System.Text.Encoding.Unicode.GetBytes(simpleName);
						// The resource name is this fixed prefix plus the Base64 of the short
						// name's UTF-16 bytes after Transform.
						string resourceName = "Ef1de99e9d6b455fb52a4b651bdfed18a4b9314d02696c7872b913a5c83cd17d2d0151a95673e9e5f2e6d90f29c6e38a3ba1fe5c9fd24f164a30faa1b164a2f30673f2d116b6c7f7432a07d876f6da21" + Convert.ToBase64String(ObfuscatorStrings.StringTable.Transform(bytes));
						Stream manifestResourceStream = typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(resourceName);
						if (manifestResourceStream != null)
						{
							try
							{
								BinaryReader binaryReader = new BinaryReader(manifestResourceStream);
								// The whole resource is read with one Read call into a buffer
								// sized from the stream length.
								binaryReader.BaseStream.Position = 0L;
								byte[] data = new byte[manifestResourceStream.Length];
								binaryReader.Read(data, 0, data.Length);
								binaryReader.Close();
								bool loadFailed = false;
								Assembly loaded = null;
								try
								{
									// Loading from memory is tried first; only FileLoadException
									// and BadImageFormatException lead to the temp file, while
									// other exceptions reach the outer catch and the method
									// returns null.
									loaded = Assembly.Load(data);
								}
								catch (FileLoadException)
								{
									loadFailed = true;
								}
								catch (BadImageFormatException)
								{
									loadFailed = true;
								}
								// If the bytes cannot be loaded from memory, they are written once
								// under the temp folder and loaded from that file; an existing
								// file is reused only when its contents match.
								if (loadFailed)
								{
									string tempFolder = Path.Combine(Path.GetTempPath(), resourceName);
									string path = Path.Combine(tempFolder, simpleName + "AecF5e6fdDe35bc4b6bfD0843cd448ac1a6a048c69ALecccF9D2ef9CE9aF3C24");
									if (!File.Exists(path) || Convert.ToBase64String(File.ReadAllBytes(path)) != Convert.ToBase64String(data))
									{
										Directory.CreateDirectory(Path.GetDirectoryName(path));
										FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
										fileStream.Write(data, 0, data.Length);
										fileStream.Close();
									}
									loaded = Assembly.LoadFile(path);
									EmbeddedAssemblyResolver.loadedAssemblies.Add(requestedName, loaded);
								}
								else
								{
									EmbeddedAssemblyResolver.loadedAssemblies.Add(requestedName, loaded);
								}
								return loaded;
							}
							catch
							{
							}
						}
					}
					catch
					{
					}
				}
				else
				{
					return (Assembly)cached;
				}
			}
			// Null tells the runtime the name was not resolved, which happens when no resource
			// matches or any step throws.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetShortName(string s)
		{
			string shortName = s.Trim();
			int commaIndex = shortName.IndexOf(',');
			if (commaIndex >= 0)
			{
				shortName = shortName.Substring(0, commaIndex);
			}
			return shortName;
		}

		/// <summary>
		/// Maps trimmed requested names to assemblies loaded from resources, and also serves as the
		/// lock for ResolveAssembly.
		/// </summary>
		private static Hashtable loadedAssemblies = new Hashtable();

		private static bool registered = false;
	}
}
