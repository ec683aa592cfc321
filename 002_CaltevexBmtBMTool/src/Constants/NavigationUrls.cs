/*
 * Page paths relative to the Views folder, grouped by tab, which BMTNavigationCommand turns into
 * pack URIs by adding the root and the .xaml extension. Some names differ from their paths:
 * Setting.DepartmentSetting holds the ChooseYearMonth path, and Backup.QuitReferenceBackup holds
 * QuitBackupReferenceMode.
 */
namespace Caltevex.Bmt.BMTool.Constants
{
    public class NavigationUrls
    {
        public class Home
        {
            public const string HomeMain = "Home/HomeMain";
            public const string DataImport = "Home/DataImport";
            public const string ExportLineNumberCsvData = "Home/ExportLineNumberCsvData";
            public const string DeleteMonthlyData = "Home/DeleteMonthlyData";
            public const string Counting = "Home/Counting";
        }

        public class Setting
        {
            public const string DepartmentSetting = "Setting/ChooseYearMonth";
            public const string InitializeDepartmentSetting = "Setting/InitializeDepartmentSetting";
        }

        public class Backup
        {
            public const string SaveBackupData = "Backup/SaveBackupData";
            public const string ReferenceBackup = "Backup/ReferenceBackup";
            public const string QuitReferenceBackup = "Backup/QuitBackupReferenceMode";
        }
    }
}
