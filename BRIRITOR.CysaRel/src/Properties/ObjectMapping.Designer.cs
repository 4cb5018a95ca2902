namespace BRIRITOR.CysaRel.Properties
{
    /// <summary>
    /// 框架实体的映射配置(/TableMapping/Table)
    /// </summary>
    internal class ObjectMapping
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("BRIRITOR.CysaRel.Properties.ObjectMapping", typeof(ObjectMapping).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
