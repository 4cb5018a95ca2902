namespace BRIRITOR.NetLibrary.Center2.Properties {
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if (resourceMan == null) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRIRITOR.NetLibrary.Center2.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return Resources.resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return Resources.resourceCulture;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                Resources.resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;response&gt;&lt;resultCode&gt;{0}&lt;/resultCode&gt;&lt;resultDesc&gt;{1}&lt;/resultDesc&gt;&lt;/response&gt; 的本地化字符串。
        /// </summary>
        internal static string H002 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;response&gt;&lt;resultCode&gt;{0}&lt;/resultCode&gt;&lt;resultDesc&gt;{1}&lt;/resultDesc&gt;&lt;code&gt;{2}&lt;/code&gt;&lt;serviceId&gt;{3}&lt;/serviceId&gt;&lt;fileId&gt;{4}&lt;/fileId&gt;&lt;/response&gt; 的本地化字符串。
        /// </summary>
        internal static string H003 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;response&gt;&lt;resultCode&gt;{0}&lt;/resultCode&gt;&lt;resultDesc&gt;{1}&lt;/resultDesc&gt;&lt;code&gt;{2}&lt;/code&gt;&lt;serviceId&gt;{3}&lt;/serviceId&gt;&lt;fileId&gt;{4}&lt;/fileId&gt;&lt;/response&gt; 的本地化字符串。
        /// </summary>
        internal static string H004 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;response&gt;&lt;resultCode&gt;{0}&lt;/resultCode&gt;&lt;fileId&gt;{1}&lt;/fileId&gt;&lt;responseDate&gt;{2}&lt;/responseDate&gt;&lt;filePath&gt;{3}&lt;/filePath&gt;&lt;fileSize&gt;{4}&lt;/fileSize&gt;&lt;fileName&gt;{5}&lt;/fileName&gt;&lt;fileHashCode&gt;{6}&lt;/fileHashCode&gt;&lt;hashType&gt;{7}&lt;/hashType&gt;&lt;/response&gt; 的本地化字符串。
        /// </summary>
        internal static string H005 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;response&gt;&lt;resultCode&gt;0000&lt;/resultCode&gt;&lt;resultDesc&gt;成功&lt;/resultDesc&gt;&lt;responseDate&gt;{0}&lt;/responseDate&gt;&lt;pageNo&gt;{1}&lt;/pageNo&gt;&lt;pageCount&gt;{2}&lt;/pageCount&gt;{3}&lt;/response&gt; 的本地化字符串。
        /// </summary>
        internal static string H007 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 data/ 的本地化字符串。
        /// </summary>
        internal static string H101 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;response&gt;&lt;resultCode&gt;{0}&lt;/resultCode&gt;&lt;resultDesc&gt;{1}&lt;/resultDesc&gt;&lt;code&gt;{2}&lt;/code&gt;&lt;serviceId&gt;{3}&lt;/serviceId&gt;&lt;fileId&gt;{4}&lt;/fileId&gt;&lt;/response&gt; 的本地化字符串。
        /// </summary>
        internal static string H102 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;response&gt;&lt;resultCode&gt;0000&lt;/resultCode&gt;&lt;resultDesc&gt;成功&lt;/resultDesc&gt;&lt;responseDate&gt;{0}&lt;/responseDate&gt;&lt;filePath&gt;{1}&lt;/filePath&gt;&lt;fileId&gt;{2}&lt;/fileId&gt;&lt;pageNo&gt;{3}&lt;/pageNo&gt;&lt;pageCount&gt;{4}&lt;/pageCount&gt;&lt;pageSize&gt;{5}&lt;/pageSize&gt;&lt;totalsize&gt;{6}&lt;/totalsize&gt;{7}&lt;md5&gt;{8}&lt;/md5&gt;&lt;crc8&gt;{9}&lt;/crc8&gt;&lt;/response&gt; 的本地化字符串。
        /// </summary>
        internal static string H103 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}&lt;{1}&gt;
        ///   {2}
        ///   &lt;/{1}&gt;
        ///   的本地化字符串。
        /// </summary>
        internal static string H104 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H104", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;T{0} fileId=&quot;{1}&quot;/&gt; 的本地化字符串。
        /// </summary>
        internal static string H105 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H105", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 request 的本地化字符串。
        /// </summary>
        internal static string H106 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H106", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;S st=&quot;{0}&quot;/&gt; 的本地化字符串。
        /// </summary>
        internal static string H107 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H107", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;ca t1=... p1=... t2=... p2=.../&gt; 的本地化字符串。
        /// </summary>
        internal static string H108 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H108", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;request directId=&quot;{0}&quot;/&gt; 的本地化字符串。
        /// </summary>
        internal static string H109 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H109", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 commauth 的本地化字符串。
        /// </summary>
        internal static string H110 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H110", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 ticket 的本地化字符串。
        /// </summary>
        internal static string H111 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;u a=&quot;ticket&quot;&gt;{0}&lt;/u&gt; 的本地化字符串。
        /// </summary>
        internal static string H112 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H112", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;p k=&quot;StartRange&quot; v=&quot;{0}&quot;/&gt; 的本地化字符串。
        /// </summary>
        internal static string H113 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H113", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;p k=&quot;EndRange&quot; v=&quot;{0}&quot;/&gt; 的本地化字符串。
        /// </summary>
        internal static string H114 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H114", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;p k=&quot;KeyWords&quot; v=&quot;{0}&quot;/&gt; 的本地化字符串。
        /// </summary>
        internal static string H115 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H115", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;p k=&quot;StatusCode&quot; v=&quot;0&quot;/&gt; 的本地化字符串。
        /// </summary>
        internal static string H116 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H116", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;DataSet&gt; 的本地化字符串。
        /// </summary>
        internal static string H119 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H119", resourceCulture);
            }
        }
    }
}
