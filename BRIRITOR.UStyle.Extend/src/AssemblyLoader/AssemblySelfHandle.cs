/*
 * Resolves assemblies that the runtime cannot find by itself in the current application domain.
 * InitAssemblyResolve hooks AssemblyResolveHandler once. On each failed resolution the handler
 * locks the cache table and returns the cached result if there is one. Otherwise it returns an
 * already loaded assembly with the same simple name, or else loads one from a resource embedded in
 * this assembly. Embedded bytes are loaded from memory first; if that throws a load or
 * image-format error, they are written to a folder under the temp path and loaded from that file.
 * GetAssemblyName supplies the simple name used for both lookups.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
namespace AssemblyLoader
{
    class AssemblySelfHandle
    {
            /// <summary>
            /// Maps the trimmed full requested name to the assembly loaded from an embedded
            /// resource. The handler also uses this table as its lock object, so lookups and
            /// additions are serialized.
            /// </summary>
            private static Hashtable loadAssemblyHashtable = new Hashtable();  //用于存储已经加载的程序集
        [MethodImpl(MethodImplOptions.NoInlining)] 
        internal static void InitAssemblyResolve (){
           // The flag keeps the handler from being subscribed more than once; a second
           // subscription would make it run twice for each failed resolution.
           if (!AssemblySelfHandle.editionFlag){AssemblySelfHandle.editionFlag = true;AppDomain currentDomain = AppDomain.CurrentDomain;currentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolveHandler);}
                       
        }
        private static bool editionFlag = false;
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private static Assembly AssemblyResolveHandler (object sender, ResolveEventArgs args){
                  Hashtable lockTarget = null;
                  bool lockTaken = false;
                  try
                  {
                  // Monitor.Enter with lockTaken lets the finally block release the lock only when
                  // it was actually acquired.
                  System.Threading.Monitor.Enter ((Object) (lockTarget = AssemblySelfHandle.loadAssemblyHashtable), ref lockTaken);
                  string assemblyName = args.Name.Trim ();
                  object cached = loadAssemblyHashtable [assemblyName];
                    if (cached == null)
                    {
                        try
                        {
                            string name = AssemblySelfHandle.GetAssemblyName(assemblyName);  //在已加载的程序集中查找
                            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies ();
                                   foreach (Assembly loaded in loadedAssemblies)
                                       if (loaded.GetName ().Name.ToUpper () == name.ToUpper())
                                           return loaded;
                        }
                        catch
                        {
                        }
                    }

                    if (cached == null)
                    {
                        try
                        {
                            //允许对机器存储中的密钥进行属性设置
                            RSACryptoServiceProvider.UseMachineKeyStore = true;

                            // The resource name is a fixed prefix plus Base64 of the simple name's
                            // UTF-16 bytes passed through Transform. It must be built the same way
                            // the resources were named when embedded.
                            string shortName = AssemblySelfHandle.GetAssemblyName(assemblyName);
                            byte[] nameBytes = System.Text.Encoding.Unicode.GetBytes (shortName);
                            // The same short name always yields the same resource name, which also
                            // names the temp folder used below.
                            string resourceName = ObfuscatorStrings.StringTable.Get(17444) + Convert.ToBase64String(ObfuscatorStrings.StringTable.Transform(nameBytes));

                            // 引用内嵌资源文件
                            Stream stream = typeof(AssemblySelfHandle).Assembly.GetManifestResourceStream(resourceName);
                            // When no resource has this name, control reaches the null return, so
                            // this handler supplies nothing for the request.
                            if (stream != null)
                            {
                                try
                                {
                                    BinaryReader reader = new BinaryReader(stream);
                                    reader.BaseStream.Position = 0;
                                    // The whole resource is read into one buffer sized by the
                                    // stream length.
                                    byte[] buffer = new byte[stream.Length];
                                    reader.Read(buffer, 0, buffer.Length);
                                    reader.Close();

                                    bool loadFailed = false;
                                    Assembly assembly = null;
                                    try
                                    {
                                        // A FileLoadException or BadImageFormatException here sets
                                        // the loadFailed that switches to writing the bytes to disk and
                                        // loading that file.
                                        assembly = System.Reflection.Assembly.Load(buffer);
                                    }
                                    catch (System.IO.FileLoadException)
                                    {
                                        loadFailed = true;
                                    }
                                    catch (System.BadImageFormatException)
                                    {
                                        loadFailed = true;
                                    }

                                    //从磁盘加载程序集
                                    if (loadFailed)
                                    {
                                        // The resource name becomes a folder under the temp path,
                                        // and the file inside it is the short name plus a fixed
                                        // suffix from the string table.
                                        string tempFolder = Path.Combine (Path.GetTempPath (), resourceName);
                                        string targetFile = Path.Combine (tempFolder, shortName + ObfuscatorStrings.StringTable.Get(17476));
                                        // An existing file is reused as it is, so bytes written by
                                        // an earlier run are loaded again without being rewritten.
                                        if (!System.IO.File.Exists(targetFile))
                                        {
                                            System.IO.Directory.CreateDirectory (System.IO.Path.GetDirectoryName (targetFile));
                                            FileStream fileStream = new FileStream(targetFile,
                                                    FileMode.Create,
                                                    FileAccess.Write);
                                            fileStream.Write(buffer, 0, buffer.Length);
                                            fileStream.Close();
                                        }
                                        assembly = System.Reflection.Assembly.LoadFile(targetFile);
                                        // Both branches cache under the full requested name, so a
                                        // repeat request is answered from the table without
                                        // reading the resource again.
                                        loadAssemblyHashtable.Add(assemblyName, assembly);
                                    }
                                    else
                                        loadAssemblyHashtable.Add(assemblyName, assembly);

                                    // Any other exception from loading is caught by the empty
                                    // handlers below, and the method then returns null.
                                    return assembly;
                                }
                                catch { }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                        return (Assembly)cached;

                     return null;
                 }
             finally
             {
                  // Runs on every exit path, including the early returns inside the try.
                  if (lockTaken) System.Threading.Monitor.Exit ((Object) lockTarget);
             }
        }
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private static string GetAssemblyName (string name){
                   string assemblyName = name.Trim();
                   int commaIndex = assemblyName.IndexOf(',');
                   if (commaIndex >= 0) assemblyName = assemblyName.Substring(0, commaIndex);
                   return assemblyName;
        }
        #region 附加构造函数
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public AssemblySelfHandle (){ }
        #endregion
    }
}
