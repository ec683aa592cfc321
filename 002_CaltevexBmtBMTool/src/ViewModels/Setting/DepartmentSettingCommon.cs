/*
 * Shared helpers for department settings files. They supply the file extension and the default
 * folder, which is the user's Personal folder plus the work and department folder names from
 * application settings.
 */
using System;
using System.IO;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.Model.Setting;
using Properties = Caltevex.Bmt.BMTool.Properties;

namespace Caltevex.Bmt.BMTool.ViewModels.Setting
{
    public class DepartmentSettingCommon
    {
        /// <summary>
        /// 締機関設定ファイル拡張子
        /// </summary>
        public const string DepartmentSettingFileExtension = ".txt";

        /// <summary>
        /// 締機関設定ファイルが保存されているデフォルトフォルダのパスを取得する。
        /// </summary>
        public static string GetDefaultFolderPath()
        {
            var profilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var workFolderName = Properties.Settings.Default.WorkFolder;
            var saveFolderName = Properties.Settings.Default.DepartmentSettingFolder;

            var workFolderPath = System.IO.Path.Combine(profilePath, workFolderName, saveFolderName);

            // Creates the folder on first use, so callers get an existing path. CreateDirectory
            // also creates the work folder if that is missing.
            if (!Directory.Exists(workFolderPath))
            {
                Directory.CreateDirectory(workFolderPath);
            }
            return workFolderPath;
        }
    }
}
