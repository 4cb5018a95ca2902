namespace BRIRITOR.Common.Properties {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRIRITOR.Common.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string B_002 {
            get {
                return ResourceManager.GetString("B_002", resourceCulture);
            }
        }

        internal static string B_005 {
            get {
                return ResourceManager.GetString("B_005", resourceCulture);
            }
        }

        internal static string B_006 {
            get {
                return ResourceManager.GetString("B_006", resourceCulture);
            }
        }

        internal static string B_007 {
            get {
                return ResourceManager.GetString("B_007", resourceCulture);
            }
        }

        internal static string B_008 {
            get {
                return ResourceManager.GetString("B_008", resourceCulture);
            }
        }

        internal static string B_009 {
            get {
                return ResourceManager.GetString("B_009", resourceCulture);
            }
        }

        internal static string Config_001 {
            get {
                return ResourceManager.GetString("Config_001", resourceCulture);
            }
        }

        internal static string Config_002 {
            get {
                return ResourceManager.GetString("Config_002", resourceCulture);
            }
        }

        internal static string DBUtility_000018 {
            get {
                return ResourceManager.GetString("DBUtility_000018", resourceCulture);
            }
        }

        internal static string DBUtility_002 {
            get {
                return ResourceManager.GetString("DBUtility_002", resourceCulture);
            }
        }

        internal static string DBUtility_003 {
            get {
                return ResourceManager.GetString("DBUtility_003", resourceCulture);
            }
        }

        internal static string DBUtility_005 {
            get {
                return ResourceManager.GetString("DBUtility_005", resourceCulture);
            }
        }

        internal static string DBUtility_102 {
            get {
                return ResourceManager.GetString("DBUtility_102", resourceCulture);
            }
        }

        internal static string DBUtility_104 {
            get {
                return ResourceManager.GetString("DBUtility_104", resourceCulture);
            }
        }

        internal static string DBUtility_105 {
            get {
                return ResourceManager.GetString("DBUtility_105", resourceCulture);
            }
        }

        internal static string DBUtility_106 {
            get {
                return ResourceManager.GetString("DBUtility_106", resourceCulture);
            }
        }

        internal static string DBUtility_107 {
            get {
                return ResourceManager.GetString("DBUtility_107", resourceCulture);
            }
        }

        internal static string DBUtility_108 {
            get {
                return ResourceManager.GetString("DBUtility_108", resourceCulture);
            }
        }

        internal static string DBUtility_109 {
            get {
                return ResourceManager.GetString("DBUtility_109", resourceCulture);
            }
        }

        internal static string DBUtility_111 {
            get {
                return ResourceManager.GetString("DBUtility_111", resourceCulture);
            }
        }

        internal static string DBUtility_112 {
            get {
                return ResourceManager.GetString("DBUtility_112", resourceCulture);
            }
        }

        internal static string DBUtility_80 {
            get {
                return ResourceManager.GetString("DBUtility_80", resourceCulture);
            }
        }

        internal static string DBUtility_83 {
            get {
                return ResourceManager.GetString("DBUtility_83", resourceCulture);
            }
        }

        internal static string DBUtility_84 {
            get {
                return ResourceManager.GetString("DBUtility_84", resourceCulture);
            }
        }

        internal static string E_001 {
            get {
                return ResourceManager.GetString("E_001", resourceCulture);
            }
        }

        internal static string E_002 {
            get {
                return ResourceManager.GetString("E_002", resourceCulture);
            }
        }

        internal static string E_003 {
            get {
                return ResourceManager.GetString("E_003", resourceCulture);
            }
        }

        internal static string H_004 {
            get {
                return ResourceManager.GetString("H_004", resourceCulture);
            }
        }
    }
}
