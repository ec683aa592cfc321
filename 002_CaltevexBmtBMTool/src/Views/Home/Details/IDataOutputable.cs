/*
 * Contract to export to an Excel file path, print, and report whether output is available.
 */
namespace Caltevex.Bmt.BMTool.Views.Home.Details
{
    interface IDataOutputable
    {
        void ExportExcel(string exportExcelFilePath);

        void PrintData();

        bool CanDataOutputAvailable();
    }
}
