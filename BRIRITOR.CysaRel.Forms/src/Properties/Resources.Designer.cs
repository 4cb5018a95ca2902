namespace BRIRITOR.CysaRel.Forms.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("BRIRITOR.CysaRel.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string HP_001
        {
            get { return ResourceManager.GetString("HP_001"); }
        }

        internal static string HP_002
        {
            get { return ResourceManager.GetString("HP_002"); }
        }

        internal static string HP_003
        {
            get { return ResourceManager.GetString("HP_003"); }
        }

        internal static string HP_004
        {
            get { return ResourceManager.GetString("HP_004"); }
        }

        internal static string HP_005
        {
            get { return ResourceManager.GetString("HP_005"); }
        }

        internal static string HP_006
        {
            get { return ResourceManager.GetString("HP_006"); }
        }

        internal static string HP_007
        {
            get { return ResourceManager.GetString("HP_007"); }
        }

        internal static string HP_008
        {
            get { return ResourceManager.GetString("HP_008"); }
        }

        internal static string HP_009
        {
            get { return ResourceManager.GetString("HP_009"); }
        }

        internal static string HP_010
        {
            get { return ResourceManager.GetString("HP_010"); }
        }

        internal static string HP_011
        {
            get { return ResourceManager.GetString("HP_011"); }
        }

        internal static string HP_013
        {
            get { return ResourceManager.GetString("HP_013"); }
        }

        internal static string HP_014
        {
            get { return ResourceManager.GetString("HP_014"); }
        }

        internal static string H_2001
        {
            get { return ResourceManager.GetString("H_2001"); }
        }

        internal static string H_2002
        {
            get { return ResourceManager.GetString("H_2002"); }
        }

        internal static string H_2003
        {
            get { return ResourceManager.GetString("H_2003"); }
        }

        internal static string H_2004
        {
            get { return ResourceManager.GetString("H_2004"); }
        }

        internal static string H_2005
        {
            get { return ResourceManager.GetString("H_2005"); }
        }

        internal static string H_2006
        {
            get { return ResourceManager.GetString("H_2006"); }
        }

        internal static string H_2007
        {
            get { return ResourceManager.GetString("H_2007"); }
        }

        internal static string H_2008
        {
            get { return ResourceManager.GetString("H_2008"); }
        }

        internal static string H_2009
        {
            get { return ResourceManager.GetString("H_2009"); }
        }

        internal static string H_2010
        {
            get { return ResourceManager.GetString("H_2010"); }
        }

        internal static string H_2011
        {
            get { return ResourceManager.GetString("H_2011"); }
        }

        internal static string H_2012
        {
            get { return ResourceManager.GetString("H_2012"); }
        }

        internal static string H_2013
        {
            get { return ResourceManager.GetString("H_2013"); }
        }

        internal static string H_2014
        {
            get { return ResourceManager.GetString("H_2014"); }
        }

        internal static string H_2015
        {
            get { return ResourceManager.GetString("H_2015"); }
        }

        internal static string H_2016
        {
            get { return ResourceManager.GetString("H_2016"); }
        }

        internal static string H_2017
        {
            get { return ResourceManager.GetString("H_2017"); }
        }

        internal static string H_2018
        {
            get { return ResourceManager.GetString("H_2018"); }
        }

        internal static string H_2019
        {
            get { return ResourceManager.GetString("H_2019"); }
        }

        internal static string H_2020
        {
            get { return ResourceManager.GetString("H_2020"); }
        }

        internal static string H_2021
        {
            get { return ResourceManager.GetString("H_2021"); }
        }

        internal static string H_2022
        {
            get { return ResourceManager.GetString("H_2022"); }
        }

        internal static string H_2023
        {
            get { return ResourceManager.GetString("H_2023"); }
        }

        internal static string H_2024
        {
            get { return ResourceManager.GetString("H_2024"); }
        }

        internal static string H_2025
        {
            get { return ResourceManager.GetString("H_2025"); }
        }

        internal static string H_2026
        {
            get { return ResourceManager.GetString("H_2026"); }
        }

        internal static string H_2027
        {
            get { return ResourceManager.GetString("H_2027"); }
        }

        internal static string H_2028
        {
            get { return ResourceManager.GetString("H_2028"); }
        }

        internal static string H_2029
        {
            get { return ResourceManager.GetString("H_2029"); }
        }

        internal static string H_2030
        {
            get { return ResourceManager.GetString("H_2030"); }
        }

        internal static string H_2031
        {
            get { return ResourceManager.GetString("H_2031"); }
        }

        internal static string H_2032
        {
            get { return ResourceManager.GetString("H_2032"); }
        }

        internal static string H_2033
        {
            get { return ResourceManager.GetString("H_2033"); }
        }

        internal static string H_2034
        {
            get { return ResourceManager.GetString("H_2034"); }
        }

        internal static string H_2035
        {
            get { return ResourceManager.GetString("H_2035"); }
        }

        internal static string H_2036
        {
            get { return ResourceManager.GetString("H_2036"); }
        }

        internal static string H_2037
        {
            get { return ResourceManager.GetString("H_2037"); }
        }

        internal static string H_2038
        {
            get { return ResourceManager.GetString("H_2038"); }
        }

        internal static string H_2039
        {
            get { return ResourceManager.GetString("H_2039"); }
        }

        internal static string H_2040
        {
            get { return ResourceManager.GetString("H_2040"); }
        }

        internal static string H_2042
        {
            get { return ResourceManager.GetString("H_2042"); }
        }

        internal static string H_2043
        {
            get { return ResourceManager.GetString("H_2043"); }
        }

        internal static string H_2046
        {
            get { return ResourceManager.GetString("H_2046"); }
        }

        internal static string H_2047
        {
            get { return ResourceManager.GetString("H_2047"); }
        }

        internal static string H_2048
        {
            get { return ResourceManager.GetString("H_2048"); }
        }

        internal static string H_2050
        {
            get { return ResourceManager.GetString("H_2050"); }
        }

        internal static string H_2051
        {
            get { return ResourceManager.GetString("H_2051"); }
        }

        internal static string H_2052
        {
            get { return ResourceManager.GetString("H_2052"); }
        }

        internal static string H_2053
        {
            get { return ResourceManager.GetString("H_2053"); }
        }

        internal static string H_2054
        {
            get { return ResourceManager.GetString("H_2054"); }
        }

        internal static string H_2055
        {
            get { return ResourceManager.GetString("H_2055"); }
        }

        internal static string H_2056
        {
            get { return ResourceManager.GetString("H_2056"); }
        }

        internal static string H_2057
        {
            get { return ResourceManager.GetString("H_2057"); }
        }

        internal static string H_2058
        {
            get { return ResourceManager.GetString("H_2058"); }
        }

        internal static string H_2059
        {
            get { return ResourceManager.GetString("H_2059"); }
        }

        internal static string H_2060
        {
            get { return ResourceManager.GetString("H_2060"); }
        }

        internal static string H_2061
        {
            get { return ResourceManager.GetString("H_2061"); }
        }

        internal static string H_2062
        {
            get { return ResourceManager.GetString("H_2062"); }
        }

        internal static string H_2063
        {
            get { return ResourceManager.GetString("H_2063"); }
        }

        internal static string H_2064
        {
            get { return ResourceManager.GetString("H_2064"); }
        }

        internal static string H_2065
        {
            get { return ResourceManager.GetString("H_2065"); }
        }

        internal static string H_2066
        {
            get { return ResourceManager.GetString("H_2066"); }
        }

        internal static string H_2067
        {
            get { return ResourceManager.GetString("H_2067"); }
        }

        internal static string H_2068
        {
            get { return ResourceManager.GetString("H_2068"); }
        }

        internal static string H_2069
        {
            get { return ResourceManager.GetString("H_2069"); }
        }

        internal static string H_2071
        {
            get { return ResourceManager.GetString("H_2071"); }
        }

        internal static string H_2077
        {
            get { return ResourceManager.GetString("H_2077"); }
        }

        internal static string H_2078
        {
            get { return ResourceManager.GetString("H_2078"); }
        }

        internal static string H_2079
        {
            get { return ResourceManager.GetString("H_2079"); }
        }

        internal static string H_2080
        {
            get { return ResourceManager.GetString("H_2080"); }
        }

        internal static string H_2081
        {
            get { return ResourceManager.GetString("H_2081"); }
        }

        internal static string H_2082
        {
            get { return ResourceManager.GetString("H_2082"); }
        }

        internal static string H_2083
        {
            get { return ResourceManager.GetString("H_2083"); }
        }

        internal static string H_2084
        {
            get { return ResourceManager.GetString("H_2084"); }
        }

        internal static string H_2085
        {
            get { return ResourceManager.GetString("H_2085"); }
        }

        internal static string H_2086
        {
            get { return ResourceManager.GetString("H_2086"); }
        }

        internal static string H_2087
        {
            get { return ResourceManager.GetString("H_2087"); }
        }

        internal static string H_2092
        {
            get { return ResourceManager.GetString("H_2092"); }
        }

        internal static string H_2093
        {
            get { return ResourceManager.GetString("H_2093"); }
        }

        internal static string H_2094
        {
            get { return ResourceManager.GetString("H_2094"); }
        }

        internal static string H_2095
        {
            get { return ResourceManager.GetString("H_2095"); }
        }

        internal static string H_2097
        {
            get { return ResourceManager.GetString("H_2097"); }
        }

        internal static string H_2098
        {
            get { return ResourceManager.GetString("H_2098"); }
        }

        internal static string H_2099
        {
            get { return ResourceManager.GetString("H_2099"); }
        }

        internal static string H_2100
        {
            get { return ResourceManager.GetString("H_2100"); }
        }

        internal static string H_2101
        {
            get { return ResourceManager.GetString("H_2101"); }
        }

        internal static string H_2102
        {
            get { return ResourceManager.GetString("H_2102"); }
        }

        internal static string H_2104
        {
            get { return ResourceManager.GetString("H_2104"); }
        }

        internal static string H_2107
        {
            get { return ResourceManager.GetString("H_2107"); }
        }

        internal static string H_2109
        {
            get { return ResourceManager.GetString("H_2109"); }
        }

        internal static string H_2110
        {
            get { return ResourceManager.GetString("H_2110"); }
        }

        internal static string H_2111
        {
            get { return ResourceManager.GetString("H_2111"); }
        }

        internal static string H_2112
        {
            get { return ResourceManager.GetString("H_2112"); }
        }

        internal static string H_2114
        {
            get { return ResourceManager.GetString("H_2114"); }
        }

        internal static string H_2115
        {
            get { return ResourceManager.GetString("H_2115"); }
        }

        internal static string H_2116
        {
            get { return ResourceManager.GetString("H_2116"); }
        }

        internal static string H_2117
        {
            get { return ResourceManager.GetString("H_2117"); }
        }

        internal static string H_2118
        {
            get { return ResourceManager.GetString("H_2118"); }
        }

        internal static string H_2119
        {
            get { return ResourceManager.GetString("H_2119"); }
        }

        internal static string H_2120
        {
            get { return ResourceManager.GetString("H_2120"); }
        }

        internal static string H_2121
        {
            get { return ResourceManager.GetString("H_2121"); }
        }

        internal static string H_2122
        {
            get { return ResourceManager.GetString("H_2122"); }
        }

        internal static string H_2123
        {
            get { return ResourceManager.GetString("H_2123"); }
        }

        internal static string H_2124
        {
            get { return ResourceManager.GetString("H_2124"); }
        }

        internal static string H_2126
        {
            get { return ResourceManager.GetString("H_2126"); }
        }

        internal static string H_2127
        {
            get { return ResourceManager.GetString("H_2127"); }
        }

        internal static string H_2128
        {
            get { return ResourceManager.GetString("H_2128"); }
        }

        internal static string H_2130
        {
            get { return ResourceManager.GetString("H_2130"); }
        }

        internal static string H_2131
        {
            get { return ResourceManager.GetString("H_2131"); }
        }

        internal static string H_2132
        {
            get { return ResourceManager.GetString("H_2132"); }
        }

        internal static string H_2134
        {
            get { return ResourceManager.GetString("H_2134"); }
        }

        internal static string H_2135
        {
            get { return ResourceManager.GetString("H_2135"); }
        }

        internal static string H_2138
        {
            get { return ResourceManager.GetString("H_2138"); }
        }

        internal static string H_2139
        {
            get { return ResourceManager.GetString("H_2139"); }
        }

        internal static string H_2140
        {
            get { return ResourceManager.GetString("H_2140"); }
        }

        internal static string H_2141
        {
            get { return ResourceManager.GetString("H_2141"); }
        }

        internal static string H_2142
        {
            get { return ResourceManager.GetString("H_2142"); }
        }

        internal static string H_2143
        {
            get { return ResourceManager.GetString("H_2143"); }
        }

        internal static string H_2144
        {
            get { return ResourceManager.GetString("H_2144"); }
        }

        internal static string H_2145
        {
            get { return ResourceManager.GetString("H_2145"); }
        }

        internal static string H_2146
        {
            get { return ResourceManager.GetString("H_2146"); }
        }

        internal static string H_2147
        {
            get { return ResourceManager.GetString("H_2147"); }
        }

        internal static string H_2148
        {
            get { return ResourceManager.GetString("H_2148"); }
        }

        internal static string H_2149
        {
            get { return ResourceManager.GetString("H_2149"); }
        }

        internal static string H_2150
        {
            get { return ResourceManager.GetString("H_2150"); }
        }

        internal static string H_2151
        {
            get { return ResourceManager.GetString("H_2151"); }
        }

        internal static string H_2152
        {
            get { return ResourceManager.GetString("H_2152"); }
        }

        internal static string H_2153
        {
            get { return ResourceManager.GetString("H_2153"); }
        }

        internal static string H_2154
        {
            get { return ResourceManager.GetString("H_2154"); }
        }

        internal static string H_2155
        {
            get { return ResourceManager.GetString("H_2155"); }
        }

        internal static string H_2156
        {
            get { return ResourceManager.GetString("H_2156"); }
        }

        internal static string H_2157
        {
            get { return ResourceManager.GetString("H_2157"); }
        }

        internal static string H_2158
        {
            get { return ResourceManager.GetString("H_2158"); }
        }

        internal static string H_2159
        {
            get { return ResourceManager.GetString("H_2159"); }
        }

        internal static string H_2160
        {
            get { return ResourceManager.GetString("H_2160"); }
        }

        internal static string H_2161
        {
            get { return ResourceManager.GetString("H_2161"); }
        }

        internal static string H_2162
        {
            get { return ResourceManager.GetString("H_2162"); }
        }

        internal static string H_2163
        {
            get { return ResourceManager.GetString("H_2163"); }
        }

        internal static string H_2164
        {
            get { return ResourceManager.GetString("H_2164"); }
        }

        internal static string H_2165
        {
            get { return ResourceManager.GetString("H_2165"); }
        }

        internal static string H_2166
        {
            get { return ResourceManager.GetString("H_2166"); }
        }

        internal static string H_2167
        {
            get { return ResourceManager.GetString("H_2167"); }
        }

        internal static string H_2168
        {
            get { return ResourceManager.GetString("H_2168"); }
        }

        internal static string H_2170
        {
            get { return ResourceManager.GetString("H_2170"); }
        }

        internal static string H_2171
        {
            get { return ResourceManager.GetString("H_2171"); }
        }

        internal static string H_2172
        {
            get { return ResourceManager.GetString("H_2172"); }
        }

        internal static string H_2173
        {
            get { return ResourceManager.GetString("H_2173"); }
        }

        internal static string H_2187
        {
            get { return ResourceManager.GetString("H_2187"); }
        }

        internal static string H_2188
        {
            get { return ResourceManager.GetString("H_2188"); }
        }

        internal static string H_2189
        {
            get { return ResourceManager.GetString("H_2189"); }
        }

        internal static string Undefined
        {
            get { return ResourceManager.GetString("Undefined"); }
        }

        internal static string W_024
        {
            get { return ResourceManager.GetString("W_024"); }
        }

        internal static global::System.Drawing.Bitmap Appreciation
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Appreciation"); }
        }

        internal static global::System.Drawing.Bitmap Copy
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Copy"); }
        }

        internal static global::System.Drawing.Bitmap Down
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Down"); }
        }

        internal static global::System.Drawing.Bitmap More
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("More"); }
        }

        internal static global::System.Drawing.Bitmap New
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("New"); }
        }

        internal static global::System.Drawing.Bitmap Preview
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Preview"); }
        }

        internal static global::System.Drawing.Bitmap Print
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Print"); }
        }

        internal static global::System.Drawing.Bitmap Quit
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Quit"); }
        }

        internal static global::System.Drawing.Bitmap Receive
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Receive"); }
        }

        internal static global::System.Drawing.Bitmap ReportDesigner
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ReportDesigner"); }
        }

        internal static global::System.Drawing.Bitmap Save
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Save"); }
        }

        internal static global::System.Drawing.Bitmap SaveMore
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SaveMore"); }
        }

        internal static global::System.Drawing.Bitmap SaveToTemplate
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SaveToTemplate"); }
        }

        internal static global::System.Drawing.Bitmap Send
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Send"); }
        }

        internal static global::System.Drawing.Bitmap Success
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Success"); }
        }

        internal static global::System.Drawing.Bitmap TempSave
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TempSave"); }
        }

        internal static global::System.Drawing.Bitmap Template
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Template"); }
        }

        internal static global::System.Drawing.Bitmap TemplateNew
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TemplateNew"); }
        }

        internal static global::System.Drawing.Bitmap Up
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Up"); }
        }

        internal static global::System.Drawing.Bitmap Waite
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Waite"); }
        }
    }
}
