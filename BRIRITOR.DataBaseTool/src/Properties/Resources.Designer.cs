namespace BRIRITOR.DataBaseTool.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("BRIRITOR.DataBaseTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string HeaderText001
        {
            get { return ResourceManager.GetString("HeaderText001"); }
        }

        internal static string HeaderText003
        {
            get { return ResourceManager.GetString("HeaderText003"); }
        }

        internal static string HeaderText004
        {
            get { return ResourceManager.GetString("HeaderText004"); }
        }

        internal static string HeaderText005
        {
            get { return ResourceManager.GetString("HeaderText005"); }
        }

        internal static string HeaderText007
        {
            get { return ResourceManager.GetString("HeaderText007"); }
        }

        internal static string HeaderText008
        {
            get { return ResourceManager.GetString("HeaderText008"); }
        }

        internal static string HeaderText009
        {
            get { return ResourceManager.GetString("HeaderText009"); }
        }

        internal static string HeaderText010
        {
            get { return ResourceManager.GetString("HeaderText010"); }
        }

        internal static string HeaderText011
        {
            get { return ResourceManager.GetString("HeaderText011"); }
        }

        internal static string HeaderText012
        {
            get { return ResourceManager.GetString("HeaderText012"); }
        }

        internal static string HeaderText013
        {
            get { return ResourceManager.GetString("HeaderText013"); }
        }

        internal static string SecondaryText001
        {
            get { return ResourceManager.GetString("SecondaryText001"); }
        }

        internal static string SecondaryText002
        {
            get { return ResourceManager.GetString("SecondaryText002"); }
        }

        internal static string SecondaryText003
        {
            get { return ResourceManager.GetString("SecondaryText003"); }
        }

        internal static string SecondaryText004
        {
            get { return ResourceManager.GetString("SecondaryText004"); }
        }

        internal static string SecondaryText005
        {
            get { return ResourceManager.GetString("SecondaryText005"); }
        }

        internal static string SecondaryText007
        {
            get { return ResourceManager.GetString("SecondaryText007"); }
        }
    }
}
