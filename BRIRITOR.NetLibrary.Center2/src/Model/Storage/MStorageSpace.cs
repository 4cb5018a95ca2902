/*
 * Holds a storage-space result as a result code with its description and two counts. Its setters
 * are internal, so only code in the same assembly can fill it.
 */
namespace BRIRITOR.NetLibrary.Center2.Model.Storage
{
    public class MStorageSpace
    {
        public string ResultCode { get; internal set; }

        public string ResultDesc { get; internal set; }

        public bool IsSuccess
        {
            get
            {
                // Success means an exact, case-sensitive string match between ResultCode and one
                // StringTable entry. Any other code counts as failure.
                if (this.ResultCode == StringTable.Get(2402))
                    return true;
                return false;
            }
        }

        public int Total { get; internal set; }

        public int Surplus { get; internal set; }
    }
}
