/*
 * Backs the version information screen. The constructor calls Initialize, which copies the
 * application version, setting type and setting version from application settings and sets
 * IsLogging to true. ChangeLoggingCommand passes the current IsLogging value to
 * Logger.SetLogSwitch. FlushLogCommand flushes all log files, but only while IsLogging is true.
 */
using Livet;
using Caltevex.Bmt.BMTool.Utility;
using System.Windows;
using Caltevex.Bmt.BMTool.Models;
using Livet.Commands;

namespace Caltevex.Bmt.BMTool.ViewModels
{
    public class VersionInfoViewModel : ViewModel
    {
        #region ビュー更新通知プロパティ

        #region AppVersion

        private string _appVersion;

        public string AppVersion
        {
            get { return _appVersion; }
            set
            {
                if (_appVersion == value)
                    return;
                _appVersion = value;
                RaisePropertyChanged(nameof(AppVersion));
            }
        }

        #endregion

        #region SettingType

        private string _SettingType;

        public string SettingType
        {
            get { return _SettingType; }
            set
            {
                if (_SettingType == value)
                    return;
                _SettingType = value;
                RaisePropertyChanged(nameof(SettingType));
            }
        }

        #endregion

        #region SettingVersion

        private string _SettingVersion;

        public string SettingVersion
        {
            get { return _SettingVersion; }
            set
            {
                if (_SettingVersion == value)
                    return;
                _SettingVersion = value;
                RaisePropertyChanged(nameof(SettingVersion));
            }
        }

        #endregion

        #endregion

        #region コマンド・プロパティ定義
        public VersionInfoViewModel()
        {
            Initialize();
        }


        #region ChangeLoggingCommand

        private ViewModelCommand _ChangeLoggingCommand;



        #region IsLogging変更通知プロパティ

        /// <summary>
        /// Changing this property alone does not touch the logger; it takes effect when
        /// ChangeLoggingCommand runs.
        /// </summary>
        private bool _IsLogging;

        public bool IsLogging
        {
            get { return _IsLogging; }
            set
            {
                if (_IsLogging == value)
                    return;
                _IsLogging = value;
                RaisePropertyChanged(nameof(IsLogging));
            }
        }
        #endregion

        public ViewModelCommand ChangeLoggingCommand
        {
            get
            {
                // Created once on first access and reused; the command has no CanExecute guard.
                if (_ChangeLoggingCommand == null)
                {
                    _ChangeLoggingCommand = new ViewModelCommand(ChangeLogging);
                }
                return _ChangeLoggingCommand;
            }
        }

        public void ChangeLogging()
        {
            // Reads IsLogging at the moment the command runs, so the logger switch follows the
            // property's current value.
            Logger.SetLogSwitch(IsLogging);
        }
        #endregion

        #region FlushLogCommand

        private ViewModelCommand _FlushLogCommand;

        public ViewModelCommand FlushLogCommand
        {
            get
            {
                if (_FlushLogCommand == null)
                {
                    _FlushLogCommand = new ViewModelCommand(FlushLog);
                }
                return _FlushLogCommand;
            }
        }

        public void FlushLog()
        {
            // The check uses IsLogging, not the logger's own switch state.
            if (IsLogging)
            {
                Caltevex.Bmt.BMTool.Utility.Logger.FlushAllLogFiles();
            }
        }
        #endregion
        #endregion

        public void Initialize()
        {
            // The setters skip unchanged values, so calling Initialize again only raises
            // notifications for values that differ.
            AppVersion = Properties.Settings.Default.AppVersion;

            SettingType = Properties.Settings.Default.SettingType;
            SettingVersion = Properties.Settings.Default.SettingVersion;

            // Sets IsLogging without calling Logger.SetLogSwitch, so construction leaves the
            // logger's switch as it was.
            IsLogging = true;
        }
    }
}
