namespace BRIRITOR.CysaRel.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("BRIRITOR.CysaRel.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }


        internal static string H_003
        {
            get { return ResourceManager.GetString("H_003"); }
        }

        internal static string H_005
        {
            get { return ResourceManager.GetString("H_005"); }
        }

        internal static string H_009
        {
            get { return ResourceManager.GetString("H_009"); }
        }

        internal static string H_010
        {
            get { return ResourceManager.GetString("H_010"); }
        }

        internal static string H_011
        {
            get { return ResourceManager.GetString("H_011"); }
        }

        internal static string H_012
        {
            get { return ResourceManager.GetString("H_012"); }
        }

        internal static string H_013
        {
            get { return ResourceManager.GetString("H_013"); }
        }

        internal static string H_014
        {
            get { return ResourceManager.GetString("H_014"); }
        }

        internal static string H_015
        {
            get { return ResourceManager.GetString("H_015"); }
        }

        internal static string H_016
        {
            get { return ResourceManager.GetString("H_016"); }
        }

        internal static string H_017
        {
            get { return ResourceManager.GetString("H_017"); }
        }

        internal static string H_018
        {
            get { return ResourceManager.GetString("H_018"); }
        }

        internal static string H_019
        {
            get { return ResourceManager.GetString("H_019"); }
        }

        internal static string H_020
        {
            get { return ResourceManager.GetString("H_020"); }
        }

        internal static string H_021
        {
            get { return ResourceManager.GetString("H_021"); }
        }

        internal static string H_022
        {
            get { return ResourceManager.GetString("H_022"); }
        }

        internal static string H_023
        {
            get { return ResourceManager.GetString("H_023"); }
        }

        internal static string H_024
        {
            get { return ResourceManager.GetString("H_024"); }
        }

        internal static string H_025
        {
            get { return ResourceManager.GetString("H_025"); }
        }

        internal static string H_033
        {
            get { return ResourceManager.GetString("H_033"); }
        }

        internal static string H_034
        {
            get { return ResourceManager.GetString("H_034"); }
        }

        internal static string H_036
        {
            get { return ResourceManager.GetString("H_036"); }
        }

        internal static string H_037
        {
            get { return ResourceManager.GetString("H_037"); }
        }

        internal static string LocalConfigSchema
        {
            get { return ResourceManager.GetString("LocalConfigSchema"); }
        }

        internal static string LocalDefaultSchema
        {
            get { return ResourceManager.GetString("LocalDefaultSchema"); }
        }
    }
}
