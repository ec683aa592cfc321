/*
 * Creates one navigation command for each backup-tab page when the type is first used, each bound
 * to a path from Constants.NavigationUrls.Backup. Every binding to a property therefore gets the
 * same instance and shares its CanExecute state. Leaving reference mode is also handled by
 * navigating to a page of its own.
 */
namespace Caltevex.Bmt.BMTool.Commands.Navigation
{
    /// <summary>
    /// バックアップタブで利用できるナビゲーションコマンドを登録する静的クラス
    /// </summary>
    public static class BackupTabNavigationCommands
    {
        /// <summary>
        /// バックアップデータ作成ページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _SaveBackupDataCommand = new BMTNavigationCommand(Constants.NavigationUrls.Backup.SaveBackupData);

        public static BMTNavigationCommand SaveBackupData { get { return _SaveBackupDataCommand; } }

        /// <summary>
        /// バックアップのご参照ページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _ReferenceBackupCommand = new BMTNavigationCommand(Constants.NavigationUrls.Backup.ReferenceBackup);

        public static BMTNavigationCommand ReferenceBackup { get { return _ReferenceBackupCommand; } }

        /// <summary>
        /// バックアップのご参照モードを終了する
        /// </summary>
        private static readonly BMTNavigationCommand _QuitReferenceBackupCommand = new BMTNavigationCommand(Constants.NavigationUrls.Backup.QuitReferenceBackup);

        public static BMTNavigationCommand QuitReferenceBackup { get { return _QuitReferenceBackupCommand; } }
    }
}
