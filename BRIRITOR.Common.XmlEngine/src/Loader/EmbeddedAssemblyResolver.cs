/*
 * Resolves assemblies the runtime cannot find by serving them from resources embedded in the
 * executing assembly. Register hooks OnAssemblyResolve into the current AppDomain once. Each
 * resolve request then checks a cache keyed by full name, then assemblies already loaded in the
 * domain by simple name, then a manifest resource whose name is built from the simple name.
 * Resource bytes are loaded from memory, or, when that throws FileLoadException or
 * BadImageFormatException, written to a temp file and loaded from disk. The whole lookup runs
 * under a lock on the shared cache, and any failure yields null.
 */
namespace BRIRITOR.Common.XmlEngine.Loader
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Threading;

    internal class EmbeddedAssemblyResolver
    {
        /// <summary>
        /// Maps the trimmed full assembly name to the loaded Assembly, and is also the lock object,
        /// so every cache read and write in OnAssemblyResolve is serialized.
        /// </summary>
        private static Hashtable loadedAssemblies = new Hashtable();
        /// <summary>
        /// Set before subscribing, so later calls to Register add no second handler.
        /// </summary>
        private static bool registered = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Register()
        {
            if (!registered)
            {
                registered = true;
                AppDomain currentDomain = AppDomain.CurrentDomain;
                currentDomain.AssemblyResolve += new ResolveEventHandler(EmbeddedAssemblyResolver.OnAssemblyResolve);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly OnAssemblyResolve(object o, ResolveEventArgs args)
        {
            Hashtable syncRoot;
            // The finally block releases the lock on every path, including the early returns
            // inside the try.
            Monitor.Enter(syncRoot = loadedAssemblies);
            try
            {
                Assembly assemblyByName;
                string fullName = args.Name.Trim();
                object cached = loadedAssemblies[fullName];
                if (cached == null)
                {
                    try
                    {
                        string simpleName = GetSimpleName(fullName);
                        foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                        {
                            if (loaded.GetName().Name.ToUpper() == simpleName.ToUpper())
                            {
                                return loaded;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // The embedded-resource stage also runs only on a cache miss, and the else branch
                // returns the cached Assembly.
                if (cached == null)
                {
                    try
                    {
                        // This static flag makes every RSACryptoServiceProvider created afterwards
                        // in the process use the machine key store.
                        System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = true;
                        string simpleName = GetSimpleName(fullName);
                        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(simpleName);
                        // The resource name is StringTable.Get(2340) followed by the Base64 of
                        // StringTable.Transform applied to the UTF-16 bytes of the simple name, so
                        // it depends only on the simple name, not on version or culture.
                        string name = ObfuscatorStrings.StringTable.Get(2340) + Convert.ToBase64String(ObfuscatorStrings.StringTable.Transform(bytes));
                        // A null stream means no resource exists for this name, and control falls
                        // through to return null.
                        Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                        if (manifestResourceStream != null)
                        {
                            try
                            {
                                BinaryReader reader = new BinaryReader(manifestResourceStream);
                                // Reads the resource from position zero into a buffer sized to the
                                // stream length.
                                reader.BaseStream.Position = 0L;
                                byte[] buffer = new byte[manifestResourceStream.Length];
                                reader.Read(buffer, 0, buffer.Length);
                                reader.Close();
                                bool loadFailed = false;
                                Assembly self = null;
                                try
                                {
                                    // Loads from the byte array first. Only FileLoadException and
                                    // BadImageFormatException switch to the temp-file path; any
                                    // other exception is swallowed by an outer catch and the
                                    // method returns null.
                                    self = System.Reflection.Assembly.Load(buffer);
                                }
                                catch (FileLoadException)
                                {
                                    loadFailed = true;
                                }
                                catch (BadImageFormatException)
                                {
                                    loadFailed = true;
                                }
                                if (loadFailed)
                                {
                                    // The temp folder is named after the resource name. An
                                    // existing file is reused only when its contents match.
                                    string tempFolder = Path.Combine(Path.GetTempPath(), name);
                                    // The file name is the simple name plus the suffix returned by
                                    // StringTable.Get(2372).
                                    string tempFile = Path.Combine(tempFolder, simpleName + ObfuscatorStrings.StringTable.Get(2372));
                                    // The Base64 strings of both byte arrays are compared, so a
                                    // change in any byte or in length causes the file to be
                                    // rewritten.
                                    if (!File.Exists(tempFile) || Convert.ToBase64String(File.ReadAllBytes(tempFile)) != Convert.ToBase64String(buffer))
                                    {
                                        // CreateDirectory does nothing when the folder already
                                        // exists.
                                        Directory.CreateDirectory(Path.GetDirectoryName(tempFile));
                                        // FileMode.Create truncates an existing file before the
                                        // buffer is written.
                                        FileStream fileStream = new FileStream(tempFile, FileMode.Create, FileAccess.Write);
                                        fileStream.Write(buffer, 0, buffer.Length);
                                        fileStream.Close();
                                    }
                                    self = System.Reflection.Assembly.LoadFile(tempFile);
                                    loadedAssemblies.Add(fullName, self);
                                    return self;
                                }
                                // Only assemblies loaded from resources are cached; matches found
                                // in the domain by the first stage are returned without caching.
                                loadedAssemblies.Add(fullName, self);
                                return self;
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
                    assemblyByName = (Assembly)cached;
                    return assemblyByName;
                }
                // Reached when the resource is missing or any step threw.
                return null;
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetSimpleName(string fullName)
        {
            int commaIndex;
            string name = fullName.Trim();
            if ((commaIndex = name.IndexOf(',')) >= 0)
            {
                name = name.Substring(0, commaIndex);
            }
            return name;
        }
    }
}
