/*
 * Result codes for database calls, with Success fixed at 0.
 */
namespace Caltevex.Bmt.BMTCommon.Constants
{
    public enum BmtDbError
    {
        Success = 0
        , SearchResultOutOfRecordCount
        , DbAccessError
    }
}
