namespace BRIRITOR.NetLibrary.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRIRITOR.NetLibrary.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string H001 {
            get {
                return ResourceManager.GetString("H001", resourceCulture);
            }
        }

        internal static string H002 {
            get {
                return ResourceManager.GetString("H002", resourceCulture);
            }
        }

        internal static string H003 {
            get {
                return ResourceManager.GetString("H003", resourceCulture);
            }
        }

        internal static string H004 {
            get {
                return ResourceManager.GetString("H004", resourceCulture);
            }
        }

        internal static string H005 {
            get {
                return ResourceManager.GetString("H005", resourceCulture);
            }
        }

        internal static string H010 {
            get {
                return ResourceManager.GetString("H010", resourceCulture);
            }
        }

        internal static string H012 {
            get {
                return ResourceManager.GetString("H012", resourceCulture);
            }
        }

        internal static string H101 {
            get {
                return ResourceManager.GetString("H101", resourceCulture);
            }
        }

        internal static string H201 {
            get {
                return ResourceManager.GetString("H201", resourceCulture);
            }
        }
    }
}
