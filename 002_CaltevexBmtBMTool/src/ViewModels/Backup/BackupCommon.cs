/*
 * Builds the two local folder paths used by the backup feature, both from the WorkFolder setting.
 * The default save location also uses the BackupFolder setting, sits under the user's documents
 * folder and is created on demand. The temp path sits under local application data and is returned
 * without being created. Both methods are static and keep no state.
 */
using System;
using Caltevex.Bmt.BMTool.Utility;
using Livet;
using Caltevex.Bmt.Model.Model;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using System.Windows;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Backup;
using Caltevex.Bmt.BMTool.Properties;
using System.IO;
using System.Data.SqlClient;

namespace Caltevex.Bmt.BMTool.ViewModels.Backup
{
    /// <summary>
    /// バックアップ機能で共通的に利用する機能を提供します。
    /// </summary>
    public class BackupCommon
    {
        /// <summary>
        /// バックアップファイルの拡張子を取得します。
        /// </summary>
        public const string DumpFileExtension = ".dmp";

        /// <summary>
        /// 既定のバックアップ保存場所のパスを取得します。
        /// </summary>
        /// <returns>既定のバックアップ保存場所</returns>
        public static string GetDefaultFolderPath()
        {
            string userProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string workFolder = Settings.Default.WorkFolder;
            string backupFolder = Settings.Default.BackupFolder;
            // Path.Combine joins the documents folder, WorkFolder and BackupFolder in that order;
            // a rooted setting value would replace the parts before it.
            string targetPath = Path.Combine(userProfilePath, workFolder, backupFolder);
            if (!Directory.Exists(targetPath))
            {
                // CreateDirectory also creates any missing parent folders, so callers always
                // receive a folder that exists.
                Directory.CreateDirectory(targetPath);
            }
            return targetPath;
        }

        /// <summary>
        /// 一時フォルダパスを取得します。
        /// </summary>
        /// <returns>一時フォルダパス</returns>
        public static string GetBackupTempFolderPath()
        {
            string userLocalAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string workFolder = Settings.Default.WorkFolder;
            // This only combines the path; the backup model in the reference-mode view model
            // receives it whether or not the folder exists yet.
            return Path.Combine(userLocalAppDataPath, workFolder);
        }
    }
}
