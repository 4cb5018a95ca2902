namespace BRIRITOR.UStyle.Properties {
    using System.Drawing;
    using System.Resources;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Reflection;
    using System.Globalization;
    using System.CodeDom.Compiler;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class ResourcesEx {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ResourcesEx() { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager resources = new ResourceManager("BRIRITOR.UStyle.Properties.ResourcesEx", typeof(ResourcesEx).Assembly);
                    resourceMan = resources;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return resourceCulture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                resourceCulture = value;
            }
        }

        internal static Bitmap ch_cross {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("ch_cross", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap ck_checked {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("ck_checked", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap ck_empty {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("ck_empty", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static string H_001 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_001", resourceCulture);
            }
        }

        internal static string H_002 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_002", resourceCulture);
            }
        }

        internal static string H_003 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_003", resourceCulture);
            }
        }

        internal static string H_004 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_004", resourceCulture);
            }
        }

        internal static string H_005 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_005", resourceCulture);
            }
        }

        internal static string H_006 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_006", resourceCulture);
            }
        }

        internal static string H_007 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_007", resourceCulture);
            }
        }

        internal static string H_008 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_008", resourceCulture);
            }
        }

        internal static string H_009 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_009", resourceCulture);
            }
        }

        internal static string H_010 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_010", resourceCulture);
            }
        }

        internal static string H_011 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_011", resourceCulture);
            }
        }

        internal static string H_012 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_012", resourceCulture);
            }
        }

        internal static string H_013 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_013", resourceCulture);
            }
        }

        internal static string H_014 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_014", resourceCulture);
            }
        }

        internal static string H_015 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_015", resourceCulture);
            }
        }

        internal static string H_016 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_016", resourceCulture);
            }
        }

        internal static string H_017 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_017", resourceCulture);
            }
        }

        internal static string H_018 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_018", resourceCulture);
            }
        }

        internal static string H_019 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_019", resourceCulture);
            }
        }

        internal static string H_020 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_020", resourceCulture);
            }
        }

        internal static string H_021 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_021", resourceCulture);
            }
        }

        internal static string H_022 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_022", resourceCulture);
            }
        }

        internal static string H_023 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_023", resourceCulture);
            }
        }

        internal static string H_024 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_024", resourceCulture);
            }
        }

        internal static string H_025 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_025", resourceCulture);
            }
        }

        internal static string H_026 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_026", resourceCulture);
            }
        }

        internal static string H_027 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_027", resourceCulture);
            }
        }

        internal static string H_028 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_028", resourceCulture);
            }
        }

        internal static string H_029 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_029", resourceCulture);
            }
        }

        internal static string H_030 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_030", resourceCulture);
            }
        }

        internal static string H_031 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_031", resourceCulture);
            }
        }

        internal static string H_032 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_032", resourceCulture);
            }
        }

        internal static string H_033 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_033", resourceCulture);
            }
        }

        internal static string H_034 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_034", resourceCulture);
            }
        }

        internal static string H_035 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_035", resourceCulture);
            }
        }

        internal static string H_036 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_036", resourceCulture);
            }
        }

        internal static string H_037 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_037", resourceCulture);
            }
        }

        internal static string H_038 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_038", resourceCulture);
            }
        }

        internal static string H_039 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_039", resourceCulture);
            }
        }

        internal static string H_040 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_040", resourceCulture);
            }
        }

        internal static string H_041 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_041", resourceCulture);
            }
        }

        internal static string H_042 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_042", resourceCulture);
            }
        }

        internal static string H_043 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_043", resourceCulture);
            }
        }

        internal static string H_044 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_044", resourceCulture);
            }
        }

        internal static string H_045 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_045", resourceCulture);
            }
        }

        internal static string H_046 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_046", resourceCulture);
            }
        }

        internal static string H_047 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_047", resourceCulture);
            }
        }

        internal static string H_048 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_048", resourceCulture);
            }
        }

        internal static string H_049 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_049", resourceCulture);
            }
        }

        internal static string H_050 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_050", resourceCulture);
            }
        }

        internal static string H_051 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_051", resourceCulture);
            }
        }

        internal static string H_052 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_052", resourceCulture);
            }
        }

        internal static string H_053 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_053", resourceCulture);
            }
        }

        internal static string H_054 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_054", resourceCulture);
            }
        }

        internal static string H_055 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_055", resourceCulture);
            }
        }

        internal static string H_056 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_056", resourceCulture);
            }
        }

        internal static string H_057 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_057", resourceCulture);
            }
        }

        internal static string H_058 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_058", resourceCulture);
            }
        }

        internal static string H_059 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_059", resourceCulture);
            }
        }

        internal static string H_060 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_060", resourceCulture);
            }
        }

        internal static string H_061 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_061", resourceCulture);
            }
        }

        internal static string H_062 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_062", resourceCulture);
            }
        }

        internal static string H_063 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_063", resourceCulture);
            }
        }

        internal static string H_064 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_064", resourceCulture);
            }
        }

        internal static string H_065 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_065", resourceCulture);
            }
        }

        internal static string H_066 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_066", resourceCulture);
            }
        }

        internal static string H_067 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_067", resourceCulture);
            }
        }

        internal static string H_068 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_068", resourceCulture);
            }
        }

        internal static string H_069 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_069", resourceCulture);
            }
        }

        internal static string H_070 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_070", resourceCulture);
            }
        }

        internal static string H_071 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_071", resourceCulture);
            }
        }

        internal static string H_072 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_072", resourceCulture);
            }
        }

        internal static string H_073 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_073", resourceCulture);
            }
        }

        internal static string H_074 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_074", resourceCulture);
            }
        }

        internal static string H_075 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_075", resourceCulture);
            }
        }

        internal static string H_076 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_076", resourceCulture);
            }
        }

        internal static string H_077 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_077", resourceCulture);
            }
        }

        internal static string H_078 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_078", resourceCulture);
            }
        }

        internal static string H_079 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_079", resourceCulture);
            }
        }

        internal static string H_080 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_080", resourceCulture);
            }
        }

        internal static string H_081 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_081", resourceCulture);
            }
        }

        internal static string H_082 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_082", resourceCulture);
            }
        }

        internal static string H_083 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_083", resourceCulture);
            }
        }
    }
}
