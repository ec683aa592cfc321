/*
 * Splash window that sizes itself to an image file named by the SplashImage setting, found in the
 * folder of the running assembly. The constructor reads that file with System.Drawing to set Width
 * and Height before InitializeComponent. The Loaded handler then shows the same file through a WPF
 * BitmapImage.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Caltevex.Bmt.BMTool.Views
{
    /// <summary>
    /// SplashWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SplashWindow
    {
        /// <summary>
        /// Holds the absolute path from the constructor so Loaded can build a file URI from it.
        /// </summary>
        private string splashImagePath;

        public SplashWindow()
        {
            // アセンブリの場所を取得し起動中のパスを取得
            string assemblyFullPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // スプラッシュ画像へのパス作成
            splashImagePath = Path.Combine(assemblyFullPath, Properties.Settings.Default.SplashImage);
            // Throws if the file is missing or cannot be read as an image, so the window is never
            // initialized.
            Bitmap bitmap = new Bitmap(splashImagePath);

            // Bitmap sizes are pixels while WPF Width and Height are device-independent units, so
            // the two agree only at 96 DPI.
            this.Width = bitmap.Width;
            this.Height = bitmap.Height;

            InitializeComponent();
        }

        /// <summary>
        /// The image is assigned on Loaded, after InitializeComponent has created LogoImage.
        /// </summary>
        private void SplashWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // スプラッシュ画像の生成
            LogoImage.Source = new BitmapImage(new Uri(splashImagePath));
        }
    }
}
