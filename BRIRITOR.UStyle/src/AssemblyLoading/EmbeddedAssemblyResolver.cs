/*
 * Resolves assemblies the runtime cannot find by handling AppDomain.AssemblyResolve, attached once
 * through Register. For a requested name, it first returns any already-loaded assembly whose
 * simple name matches, ignoring case. Failing that, it looks in this assembly for a manifest
 * resource whose name is derived from the simple name and loads its bytes in memory. If that load
 * throws, it writes the bytes to a temp file and loads the assembly from that file instead.
 * Assemblies loaded from resources are cached by full name, and all lookups run under one lock.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using System.Reflection;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.CompilerServices;
namespace AssemblyLoading {
    internal class EmbeddedAssemblyResolver {
        /// <summary>
        /// Maps trimmed full assembly names to assemblies loaded from resources, and also serves as
        /// the lock object, so concurrent resolve events run one at a time.
        /// </summary>
        private static Hashtable loadedAssemblies = new Hashtable();
        private static bool registered = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Register() {
            // Makes repeated Register calls attach the handler only once; the flag itself is
            // checked without a lock.
            if (registered) return;
            registered = true;
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args) {
            lock (loadedAssemblies) {
                // The trimmed full name is the cache key, so requests differing only by
                // surrounding spaces share one entry.
                string fullName = args.Name.Trim();
                object cached = loadedAssemblies[fullName];
                if (cached == null) {
                    try {
                        string shortName = GetShortName(fullName);
                        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                        foreach (Assembly assembly in assemblies) if (assembly.GetName().Name.ToUpper() == shortName.ToUpper()) return assembly;
                    } catch { }
                }
                if (cached == null) {
                    try {
                        System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = true;
                        string resourceBaseName = GetShortName(fullName);
                        byte[] nameBytes = System.Text.Encoding.Unicode.GetBytes(resourceBaseName);
                        // A fixed prefix from the string table plus Base64 of the scrambled UTF-16
                        // bytes of the simple name; this must match the names the resources were
                        // embedded under.
                        string resourceName = StringResources.Table.Get(6296) + Convert.ToBase64String(StringResources.Table.Scramble(nameBytes));
                        Stream resourceStream = typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(resourceName);
                        // A missing resource falls through to return null, so the runtime reports
                        // the load failure.
                        if (resourceStream != null) {
                            try {
                                BinaryReader reader = new BinaryReader(resourceStream);
                                reader.BaseStream.Position = 0;
                                byte[] rawAssembly = new byte[resourceStream.Length];
                                reader.Read(rawAssembly, 0, rawAssembly.Length);
                                reader.Close();
                                bool loadFailed = false;
                                Assembly loaded = null;
                                try {
                                    loaded = Assembly.Load(rawAssembly);
                                } catch (FileLoadException) {
                                    loadFailed = true;
                                } catch (BadImageFormatException) {
                                    loadFailed = true;
                                }
                                // Only FileLoadException and BadImageFormatException reach this
                                // disk fallback, which uses a temp folder named after the resource
                                // name; any other exception is swallowed by the outer catch and
                                // yields null.
                                if (loadFailed) {
                                    string tempFolder = Path.Combine(Path.GetTempPath(), resourceName);
                                    string tempFile = Path.Combine(tempFolder, resourceBaseName + StringResources.Table.Get(6328));
                                    // An existing temp file is reused only when its contents match.
                                    if (!File.Exists(tempFile) || Convert.ToBase64String(File.ReadAllBytes(tempFile)) != Convert.ToBase64String(rawAssembly)) {
                                        Directory.CreateDirectory(Path.GetDirectoryName(tempFile));
                                        FileStream fileStream = new FileStream(tempFile, FileMode.Create, FileAccess.Write);
                                        fileStream.Write(rawAssembly, 0, rawAssembly.Length);
                                        fileStream.Close();
                                    }
                                    loaded = Assembly.LoadFile(tempFile);
                                    loadedAssemblies.Add(fullName, loaded);
                                } else loadedAssemblies.Add(fullName, loaded);
                                return loaded;
                            } catch {
                            }
                        }
                    } catch {
                    }
                } else return (Assembly)cached;
                // Reached when nothing matched or a step threw; null tells the runtime the
                // assembly was not resolved here.
                return null;
            }
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetShortName(string name) {
            string b = name.Trim();
            int e = b.IndexOf(',');
            if (e >= 0) b = b.Substring(0, e);
            return b;
        }
    }
}
