using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.IO;
namespace BRIRITOR.CysaRel.Forms.Assist
{
	/// <summary>
	/// Auto generated code.
	/// </summary>
	internal class EmbeddedAssemblyResolver 
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Register()
		{
			// The flag stops the handler from being attached to AssemblyResolve more than once.
			if (!isRegistered)
			{
				isRegistered = true;
			 AppDomain currentDomain=AppDomain.CurrentDomain; 
			 currentDomain.AssemblyResolve+=new ResolveEventHandler(OnAssemblyResolve);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Assembly OnAssemblyResolve(object sender,ResolveEventArgs args)
		{
			 // Holding the lock from cache lookup to Add keeps concurrent requests from adding a
			 // duplicate key.
			 Hashtable loadAssemblys=assemblyCache; 
			 lock(loadAssemblys)
			 {
			  string sName=args.Name.Trim(); 
			  string tmpAssName=null; 
			  object oAssId=loadAssemblys[sName]; 
			  if (oAssId==null) 
			  { try
 { tmpAssName=GetShortName(sName); 
// An already loaded assembly with the same short name, compared case-insensitively, is returned
// whatever its version or culture.
foreach (Assembly tmpAssembly in AppDomain.CurrentDomain.GetAssemblies()) if (tmpAssembly.GetName().Name.ToUpper()==tmpAssName.ToUpper()) return tmpAssembly; } 
			    catch{}
			  }
			  // Errors are swallowed and misses are not cached, so a later request for the same
			  // name searches again and may return null.
			  if (oAssId==null) 
			  { try 
			    { tmpAssName=GetShortName(sName);
			    // This sets a process-wide static used by every RSACryptoServiceProvider.
			    RSACryptoServiceProvider.UseMachineKeyStore=true; 
			    //1. resolve the assembly 
			    Byte[] buffRource=Encoding.Unicode.GetBytes(tmpAssName);
			    string resoureName=ObfuscatorStrings.StringTable.Get(20484)+Convert.ToBase64String(ObfuscatorStrings.StringTable.Transform(buffRource)); 
			    Stream srcStrem=typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(resoureName); 
			    if (srcStrem!=null) 
			    { try
			      { Byte[] _byteAssembly=null; 
			        //create a BinaryReader for reading the resource stream
			        BinaryReader sysBr=new BinaryReader(srcStrem);
			        //Seek the starting position in the stream to 0
			        sysBr.BaseStream.Position=0; 
			        //set the size of the binary's temporary variable to the length of the resource stream
			        _byteAssembly=new byte[srcStrem.Length]; 
			        //Read the contents from the stream starting at position 0 till the end of the stream and store them in the byte[] _byteAssembly.
			        sysBr.Read(_byteAssembly,0,_byteAssembly.Length); 
			        sysBr.Close(); 
			        //2. load
			        bool loaderror=false; 
			        Assembly loadAssembly=null; 
			        try{ loadAssembly=Assembly.Load(_byteAssembly);} 
			        catch (System.IO.FileLoadException){loaderror=true;}
			        catch (System.BadImageFormatException){loaderror=true;}
			        // Bytes that fail to load from memory are written under a temp folder named
			        // after the resource, then loaded from that path.
			        if (loaderror) 
			        { string tempSavePath=Path.Combine(Path.GetTempPath(), resoureName);
			        string fileSaver=Path.Combine(tempSavePath, tmpAssName+ObfuscatorStrings.StringTable.Get(20516));
			        // An existing file is reused only when its contents match the embedded bytes.
			        if (!File.Exists(fileSaver) || Convert.ToBase64String(File.ReadAllBytes(fileSaver))!=Convert.ToBase64String(_byteAssembly)) 
			        { Directory.CreateDirectory(Path.GetDirectoryName(fileSaver)); 
			        FileStream tempFileStream=new FileStream(fileSaver, FileMode.Create, FileAccess.Write); 
			        tempFileStream.Write(_byteAssembly,0,_byteAssembly.Length); 
			        tempFileStream.Close();
			        } 
			        loadAssembly=Assembly.LoadFile(fileSaver); 
			        loadAssemblys.Add(sName,loadAssembly);
			        } 
			        else 
			        loadAssemblys.Add(sName,loadAssembly); 
			        return loadAssembly;
			        } 
			        catch{}
			      } 
			    } 
			    catch{} 
			  } 
			  else return (Assembly)oAssId; return null;
			  }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetShortName(string sName)
		{
			string assemblyName=sName.Trim(); 
			 int ss=assemblyName.IndexOf(','); 
			 if (ss>=0) 
			 assemblyName=assemblyName.Substring(0,ss); 
			 return assemblyName;
		}
		static Hashtable assemblyCache=new Hashtable();
		static bool isRegistered=false;
	}
}
