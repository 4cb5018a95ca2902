namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 枚举类型
    /// </summary>	
    /// <remarks>
    /// eg: Direction.ASC
    /// </remarks>		
    public enum Direction
    {
        /// <summary>
        /// 升序
        /// </summary>
        ASC = 0,

        /// <summary>
        /// 降序
        /// </summary>
        DESC = 1
    }
}
