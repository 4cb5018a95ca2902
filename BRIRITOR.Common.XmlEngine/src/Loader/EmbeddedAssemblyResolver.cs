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

    /// <summary>
    /// Lets the runtime find assemblies bundled as manifest resources of this assembly. Results are
    /// cached by the requested full name.
    /// </summary>
    internal class EmbeddedAssemblyResolver
    {
        /// <summary>
        /// This holds the requested full name mapped to the loaded Assembly. It is also the lock
        /// object for OnAssemblyResolve, so all resolves run one at a time.
        /// </summary>
        private static Hashtable loadedAssemblies = new Hashtable();
        private static bool registered = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Register()
        {
            // This flag makes repeated calls no-ops, so the handler is subscribed only once.
            if (!registered)
            {
                registered = true;
                AppDomain currentDomain = AppDomain.CurrentDomain;
                currentDomain.AssemblyResolve += new ResolveEventHandler(EmbeddedAssemblyResolver.OnAssemblyResolve);
            }
        }

        /// <summary>
        /// This handler returns null when nothing matches. The runtime then reports its normal load
        /// failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly OnAssemblyResolve(object o, ResolveEventArgs args)
        {
            Hashtable syncRoot;
            Monitor.Enter(syncRoot = loadedAssemblies);
            try
            {
                Assembly assemblyByName;
                // The cache key is the full requested name, trimmed.
                string str = args.Name.Trim();
                object obj2 = loadedAssemblies[str];
                if (obj2 == null)
                {
                    try
                    {
                        // Match an assembly already in the AppDomain by simple name, ignoring
                        // case. This avoids loading a second copy. A hit here is returned without
                        // being cached.
                        string str2 = GetSimpleName(str);
                        foreach (Assembly assembly2 in AppDomain.CurrentDomain.GetAssemblies())
                        {
                            if (assembly2.GetName().Name.ToUpper() == str2.ToUpper())
                            {
                                return assembly2;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (obj2 == null)
                {
                    try
                    {
                        // This is a process-wide static. It affects every RSACryptoServiceProvider
                        // in the AppDomain, not just this lookup.
                        System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = true;
                        string str3 = GetSimpleName(str);
                        // The resource name is built from the UTF-16 bytes of the simple name.
                        // Those bytes go through the two helpers and Base64, after a fixed prefix.
                        // A renamed or differently cased request will not find the resource.
                        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str3);
                        string name = ObfuscatorStrings.StringTable.Get(2340) + Convert.ToBase64String(ObfuscatorStrings.StringTable.Transform(bytes));
                        Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                        if (manifestResourceStream != null)
                        {
                            try
                            {
                                BinaryReader reader = new BinaryReader(manifestResourceStream);
                                // Read from the start of the resource stream.
                                reader.BaseStream.Position = 0L;
                                byte[] buffer = new byte[manifestResourceStream.Length];
                                reader.Read(buffer, 0, buffer.Length);
                                reader.Close();
                                // Load from bytes first. If the image cannot be loaded from
                                // memory, the code falls back to a copy on disk.
                                bool flag = false;
                                Assembly self = null;
                                try
                                {
                                    self = System.Reflection.Assembly.Load(buffer);
                                }
                                catch (FileLoadException)
                                {
                                    flag = true;
                                }
                                catch (BadImageFormatException)
                                {
                                    flag = true;
                                }
                                if (flag)
                                {
                                    // The temp folder is named after the resource name. An
                                    // existing file is reused only when its contents match.
                                    string str5 = Path.Combine(Path.GetTempPath(), name);
                                    string str6 = Path.Combine(str5, str3 + ObfuscatorStrings.StringTable.Get(2372));
                                    if (!File.Exists(str6) || Convert.ToBase64String(File.ReadAllBytes(str6)) != Convert.ToBase64String(buffer))
                                    {
                                        Directory.CreateDirectory(Path.GetDirectoryName(str6));
                                        FileStream stream2 = new FileStream(str6, FileMode.Create, FileAccess.Write);
                                        stream2.Write(buffer, 0, buffer.Length);
                                        stream2.Close();
                                    }
                                    self = System.Reflection.Assembly.LoadFile(str6);
                                    loadedAssemblies.Add(str, self);
                                    return self;
                                }
                                loadedAssemblies.Add(str, self);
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
                    assemblyByName = (Assembly)obj2;
                    return assemblyByName;
                }
                // Reached when no resource matched or any step threw, since all errors are
                // swallowed.
                return null;
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetSimpleName(string o)
        {
            int num2;
            string str = o.Trim();
            if ((num2 = str.IndexOf(',')) >= 0)
            {
                str = str.Substring(0, num2);
            }
            return str;
        }
    }
}
