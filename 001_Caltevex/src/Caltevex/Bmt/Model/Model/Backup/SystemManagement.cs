/*
 * Groups decimal flag values: DateUpdatedFlg Off is 0 and On is 1, and ConnectionDB Newest is 0
 * and Backup is 1.
 */
namespace Caltevex.Bmt.Model.Model.Backup
{
    public class SystemManagement
    {
        public class DateUpdatedFlg
        {
            public const decimal Off = 0;
            public const decimal On = 1;
        }

        public class ConnectionDB
        {
            public const decimal Newest = 0;
            public const decimal Backup = 1;
        }
    }
}
