/*
 * Maps each screen to a short identifier string, with member names matching the per-screen message
 * classes in BMTMessages. Subscreens add a numeric suffix to their parent's code, as S31-1 and
 * S31-2 under S31.
 */
namespace Caltevex.Bmt.BMTCommon.Constants
{
    /// <summary>
    /// 画面IDリスト
    /// </summary>
    public class BMTScreenId
    {
        public const string MainWindow = "S00";
        public const string Splash = "S01";
        public const string HomeMain = "S10";
        public const string ByDepartment = "S10-1";
        public const string ByLineNumber = "S10-2";
        public const string DataImport = "S20";
        public const string ExportLineNumberCsvData = "S21";
        public const string DeleteMonthlyData = "S22";
        public const string Counting = "S23";
        public const string ChooseYearMonth = "S30";
        public const string DepartmentSetting = "S31";
        public const string ImportDepartmentSetting = "S31-1";
        public const string ExportDepartmentSetting = "S31-2";
        public const string InitializeDepartmentSetting = "S32";
        public const string SaveBackupData = "S40";
        public const string ReferenceBackup = "S41";
        public const string QuitBackupReferenceMode = "S42";
        /// <summary>
        /// Help is S51 and VersionInfo is S50, so member order does not follow code order.
        /// </summary>
        public const string Help = "S51";
        public const string VersionInfo = "S50";
        public const string ReportViewer = "S90";
    }
}
