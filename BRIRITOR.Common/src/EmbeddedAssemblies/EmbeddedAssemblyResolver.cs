/*
 * Resolves assemblies that the runtime cannot find by itself, using assemblies stored as manifest
 * resources of this assembly. Register hooks OnAssemblyResolve into the current AppDomain. Each
 * request is then handled under a lock on the shared cache. The handler first matches an
 * already-loaded assembly by short name, then reads the named resource into memory and loads it.
 * Assemblies loaded from resources are cached, keyed by the trimmed full name.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using StringTable = ObfuscatorStrings.StringTable;

namespace EmbeddedAssemblies
{
	internal class EmbeddedAssemblyResolver
	{
		/// <summary>
		/// Maps trimmed full assembly names to assemblies loaded from resources; it is also the
		/// lock object for every resolve.
		/// </summary>
		private static Hashtable loadedAssemblies = new Hashtable();

		private static bool registered = false;

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Register()
		{
			// Repeated calls add the handler only once.
			if (!registered)
			{
				registered = true;
				AppDomain domain = AppDomain.CurrentDomain;
				domain.AssemblyResolve += 
					new ResolveEventHandler(OnAssemblyResolve);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			Hashtable cache = loadedAssemblies;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(cache, ref lockTaken);
				string fullName = args.Name.Trim();
				object cached = loadedAssemblies[fullName];
				if (cached == null)
				{
					try
					{
						string shortName = 
							GetShortName(fullName);
						Assembly[] loaded = 
							AppDomain.CurrentDomain.GetAssemblies();
						// Version, culture and key are ignored: a request for "Foo, Version=2.0"
						// is answered by any loaded Foo, compared case-insensitively through
						// ToUpper. A match found here is returned without being cached.
						foreach (Assembly assembly 
							in loaded)
							if (assembly.GetName().Name.ToUpper() 
								== shortName.ToUpper())
								return assembly;
					}
					catch { }
				}
				if (cached == null)
				{
					try
					{
						System.Security.Cryptography.RSACryptoServiceProvider
							.UseMachineKeyStore = true;
						string name = 
							GetShortName(fullName);
						byte[] nameBytes = 
							System.Text.Encoding.Unicode.GetBytes(name);
						// The resource name is a fixed prefix plus the Base64 of a transform over
						// the UTF-16 bytes of the short name, so it depends only on the short
						// name.
						string resourceName = StringTable
							.Get(26886) + Convert.ToBase64String(
							StringTable.Transform(nameBytes));
						Stream stream = typeof(
							EmbeddedAssemblyResolver).Assembly
							.GetManifestResourceStream(resourceName);
						if (stream != null)
						{
							try
							{
								BinaryReader reader = 
									new BinaryReader(stream);
								reader.BaseStream.Position = 0L;
								byte[] data = 
									new byte[stream.Length];
								reader.Read(data, 0, 
									data.Length);
								reader.Close();
								bool loadFailed = false;
								Assembly result = null;
								try
								{
									result = 
										Assembly.Load(data);
								}
								catch (FileLoadException)
								{
									loadFailed = true;
								}
								catch (BadImageFormatException)
								{
									loadFailed = true;
								}
								// Images that cannot load from a byte array are written under a
								// temp folder and loaded from disk; an existing file there is
								// reused only when its contents match.
								if (loadFailed)
								{
									string tempDirectory = Path.Combine(
										Path.GetTempPath(), 
										resourceName);
									string tempFile = Path.Combine(
										tempDirectory, 
										name + StringTable
									.Get(26918));
									// The two byte arrays are compared through their Base64
									// strings; a missing or differing file is rewritten, since
									// FileMode.Create truncates.
									if (!File.Exists(tempFile) || Convert.ToBase64String(File.ReadAllBytes(tempFile)) != Convert.ToBase64String(data))
									{
										Directory.CreateDirectory(
											Path.GetDirectoryName(
											tempFile));
										FileStream file = 
											new FileStream(
											tempFile, 
											FileMode.Create, 
											FileAccess.Write);
										file.Write(
											data, 0, 
											data.Length);
										file.Close();
									}
									result = Assembly.LoadFile(
										tempFile);
									loadedAssemblies.Add(fullName, 
										result);
								}
								else
									loadedAssemblies.Add(fullName, 
										result);
								return result;
							}
							catch { }
						}
						// Reached when no resource has that name; returning null, here or from the
						// catch below, tells the runtime the assembly was not found.
						return null;
					}
					catch
					{
						return null;
					}
				}
				return (Assembly)cached;
			}
			finally
			{
				// Exit runs only if Enter actually took the lock, including when an exception
				// leaves the try.
				if (lockTaken)
					Monitor.Exit(cache);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string GetShortName(string name)
		{
			string result = name.Trim();
			int index = result.IndexOf(',');
			if (index >= 0) result = result.Substring(0, index);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EmbeddedAssemblyResolver()
		{
		}
	}
}
