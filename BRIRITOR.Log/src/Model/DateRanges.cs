/*
 * Declares four named date range choices as an enum.
 */
namespace BRIRITOR.Log.Model
{
    public enum DateRanges
    {
        All,
        Day,
        LastThree,
        /// <summary>
        /// Members take values 0 to 3 in declaration order.
        /// </summary>
        Custom
    }
}
