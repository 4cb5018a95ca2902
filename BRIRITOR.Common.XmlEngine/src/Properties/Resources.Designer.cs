namespace BRIRITOR.Common.XmlEngine.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRIRITOR.Common.XmlEngine.Properties.Resources", typeof(Resources).Assembly);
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
        internal static string ERR001 {
            get {
                return ResourceManager.GetString("ERR001", resourceCulture);
            }
        }
        internal static string ERR002 {
            get {
                return ResourceManager.GetString("ERR002", resourceCulture);
            }
        }
        internal static string ERR012 {
            get {
                return ResourceManager.GetString("ERR012", resourceCulture);
            }
        }
        internal static string ERR015 {
            get {
                return ResourceManager.GetString("ERR015", resourceCulture);
            }
        }
        internal static string ERR016 {
            get {
                return ResourceManager.GetString("ERR016", resourceCulture);
            }
        }
        internal static string ERR017 {
            get {
                return ResourceManager.GetString("ERR017", resourceCulture);
            }
        }
        internal static string ERR018 {
            get {
                return ResourceManager.GetString("ERR018", resourceCulture);
            }
        }
        internal static string ERR059 {
            get {
                return ResourceManager.GetString("ERR059", resourceCulture);
            }
        }
        internal static string H_001 {
            get {
                return ResourceManager.GetString("H_001", resourceCulture);
            }
        }
        internal static string H_002 {
            get {
                return ResourceManager.GetString("H_002", resourceCulture);
            }
        }
        internal static string H_003 {
            get {
                return ResourceManager.GetString("H_003", resourceCulture);
            }
        }
        internal static string H_004 {
            get {
                return ResourceManager.GetString("H_004", resourceCulture);
            }
        }
        internal static string H_034 {
            get {
                return ResourceManager.GetString("H_034", resourceCulture);
            }
        }
        internal static string H_035 {
            get {
                return ResourceManager.GetString("H_035", resourceCulture);
            }
        }
        internal static string T_001 {
            get {
                return ResourceManager.GetString("T_001", resourceCulture);
            }
        }
        internal static string X_001 {
            get {
                return ResourceManager.GetString("X_001", resourceCulture);
            }
        }
    }
}
