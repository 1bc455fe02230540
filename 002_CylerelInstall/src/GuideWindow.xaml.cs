/*
 * Runs a post-install walkthrough window. The constructor reads the app and company names from
 * Config.json beside the executable and binds a MyViewModel as the DataContext. Each click of the
 * main button then advances PageIndex through pages 1 to 4, swapping which images are visible and
 * changing the view-model text. Pages 2 and 3 draw the tab labels onto a ribbon bitmap with
 * DrawTextOnImage, whose font size depends on the screen scale read at construction, and convert
 * the result with BitmapToBitmapImage for binding. The last page tries to open a template document
 * with Winword.exe or wps.exe and then ends the process; the close and skip handlers also end it.
 */
using Cylerel.Install.Models;
using Install_Setup;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cylerel.Install
{
    /// <summary>
    /// GuideWindow.xaml 的交互逻辑
    /// </summary>
    public partial class GuideWindow : Window
    {
        /// <summary>
        /// Set as the DataContext at the end of the constructor; each page step writes its text and
        /// image changes into it rather than into controls.
        /// </summary>
        private MyViewModel viewModel;
        /// <summary>
        /// Filled from Config.json and the constructor argument; installappname also chooses the
        /// label text drawn on the guide images.
        /// </summary>
        private string installappname, com, _InstallPath;
        /// <summary>
        /// Current guide page, starting at 1; ButtonMain_Click runs the step for the current value
        /// and then increments it.
        /// </summary>
        private int PageIndex;
        /// <summary>
        /// Desktop DPI scale, read once at construction; DrawTextOnImage divides its font size by
        /// it.
        /// </summary>
        private double scale;
        private Bitmap image;

        public GuideWindow(string InstallPath)
        {
            viewModel = new MyViewModel();
            installappname = string.Empty;
            com = string.Empty;
            PageIndex = 1;
            _InstallPath = string.Empty;
            scale = GetScreenScalingFactor();
            InitializeComponent();
            _InstallPath = InstallPath;
            // Config.json must be in the base directory; a missing file or JSON that fails to
            // parse throws here, and the window is never created.
            var jsonContent = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "\\Config.json");
            var config = JsonConvert.DeserializeObject<Config>(jsonContent);
            com = config.CompanyName;
            installappname = config.AppName;
            viewModel.Name = "欢迎使用  " + installappname;
            viewModel.BtnText = "开始";
            viewModel.Company = "Copyright ©" + DateTime.Now.ToString("yyyy") + " " + com;
            viewModel.LogoVariable = AppDomain.CurrentDomain.BaseDirectory + "\\logo.png";
            this.DataContext = viewModel;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so presses of other buttons are
            // ignored.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
            
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole process with exit code 0 rather than closing only this window.
            Environment.Exit(0);
        }

        private void ButtonMain_Click(object sender, RoutedEventArgs e)
        {
            // Each click performs the step for the current page and then advances. Case 3 relabels
            // the button with the final text, and case 4 ends the process.
            switch(PageIndex)
            {
                case 1:
                    logoImage.Visibility = Visibility.Hidden;
                    WpsImage.Visibility = Visibility.Visible;
                    WordImage.Visibility = Visibility.Visible;
                    guide.Visibility = Visibility.Visible;
                    viewModel.GuideText = "打开电脑的Word或者WPS";
                    viewModel.Name = installappname + "  使用引导";
                    viewModel.BtnText = "下一步";
                    ++PageIndex;
                    break;
                case 2:
                    WpsImage.Visibility = Visibility.Hidden;
                    WordImage.Visibility = Visibility.Hidden;
                    // An app named "jalnoria" is shown as "快书编标" on the tab label.
                    viewModel.GuideText = "切换到\"" + (installappname == "jalnoria" ? "快书编标" : installappname) + "\"菜单";
                    viewModel.WordWpsImage = "/GuidePng/Word.png";
                    WpsWordImage.Visibility = Visibility.Visible;
                    arrowWord.Visibility = Visibility.Visible;
                    image = Properties.Resources.WordLine;
                    // The coordinates are pixels on the resource image, with the second label
                    // placed 100 px right of the first. That label's test is against "快书编标", so
                    // "jalnoria" gets "编标工具".
                    image = DrawTextOnImage(image, (installappname == "jalnoria" ? "快书编标" : installappname), (installappname == "快书编标" ? "快书工具" : "编标工具"), 680, 1, 780, 1);
                    // The bitmap with the drawn labels is converted to a frozen BitmapImage before
                    // it is handed to the view model.
                    viewModel.LineImage = BitmapToBitmapImage(image);
                    line.Visibility = Visibility.Visible;
                    ++PageIndex;
                    break;
                case 3:
                    // Repeats the page 2 step for the WPS pictures, with the labels drawn further
                    // right at x 960 and 1060.
                    viewModel.WordWpsImage = "/GuidePng/WPS.png";
                    arrowWord.Visibility = Visibility.Hidden;
                    arrowWps.Visibility = Visibility.Visible;
                    image = Properties.Resources.WPSLine;
                    image = DrawTextOnImage(image, (installappname == "jalnoria" ? "快书编标" : installappname), (installappname == "快书编标" ? "快书工具" : "编标工具"), 960, 1, 1060, 1);
                    viewModel.LineImage = BitmapToBitmapImage(image);
                    viewModel.BtnText = "完成";
                    ++PageIndex;
                    break;
                case 4:
                    // The product PDF is opened only for one configured app name, and only when
                    // the file exists under the install path.
                    if (installappname == "快书编标" && File.Exists(_InstallPath + "\\产品介绍.pdf"))
                        new Process { StartInfo = { FileName = _InstallPath + "\\产品介绍.pdf" } }.Start();
                    // Launches are tried in this order: Winword.exe under HKLM, then HKCU, then
                    // wps.exe under HKLM, then HKCU. The first App Paths key found has its default
                    // value started with the template, and Exit(0) stops the search. If no key is
                    // found or the template is missing, the exit after this block runs anyway.
                    if (File.Exists(_InstallPath + "\\xTemplate\\NewFile.docx"))
                    {
                        // BaseKey is switched before each check so that it matches the hive opened
                        // just below.
                        RegKey.BaseKey = Registry.LocalMachine;
                        if (RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\", "Winword.exe"))
                        {
                            using (var localKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe"))
                            {
                                if (localKey != null)
                                {
                                    // The key's default value holds the executable path. The
                                    // document path is wrapped in quotes so that spaces in the
                                    // install path stay together as one argument.
                                    System.Diagnostics.Process.Start(localKey.GetValue("").ToString(), "\"" + _InstallPath + "\\xTemplate\\NewFile.docx\"");
                                    System.Environment.Exit(0);
                                }
                            }
                        }
                        RegKey.BaseKey = Registry.CurrentUser;
                        if (RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\", "Winword.exe"))
                        {
                            using (var localKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe"))
                            {
                                if (localKey != null)
                                {
                                    System.Diagnostics.Process.Start(localKey.GetValue("").ToString(), "\"" + _InstallPath + "\\xTemplate\\NewFile.docx\"");
                                    System.Environment.Exit(0);
                                }
                            }
                        }
                        RegKey.BaseKey = Registry.LocalMachine;
                        if (RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\", "wps.exe"))
                        {
                            using (var localKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\wps.exe"))
                            {
                                if (localKey != null)
                                {
                                    System.Diagnostics.Process.Start(localKey.GetValue("").ToString(), "\"" + _InstallPath + "\\xTemplate\\NewFile.docx\"");
                                    System.Environment.Exit(0);
                                }
                            }
                        }
                        RegKey.BaseKey = Registry.CurrentUser;
                        if (RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\", "wps.exe"))
                        {
                            using (var localKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\wps.exe"))
                            {
                                if (localKey != null)
                                {
                                    System.Diagnostics.Process.Start(localKey.GetValue("").ToString(), "\"" + _InstallPath + "\\xTemplate\\NewFile.docx\"");
                                    System.Environment.Exit(0);
                                }
                            }
                        }
                    }
                    System.Environment.Exit(0);
                    break;
                default:
                    System.Environment.Exit(0);
                    break;
            }
        }

        private void skip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Re-encodes the GDI+ bitmap into memory in its own RawFormat and decodes it as a WPF
        /// image. OnLoad reads the whole stream during EndInit, so the MemoryStream can be disposed
        /// afterwards. Freeze makes the image immutable and usable from other threads.
        /// </summary>
        private BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, bitmap.RawFormat);
                memory.Position = 0;
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }
        /// <summary>
        /// Reads the horizontal DPI from a Graphics on the desktop window handle and divides it by
        /// 96. For example, 144 DPI gives 1.5 and 96 DPI gives 1.0.
        /// </summary>
        private static double GetScreenScalingFactor()
        {
            double dpiX = 96;

            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
            }

            double scalingFactorX = dpiX / 96.0;

            return scalingFactorX; //屏幕分辨率缩放比
        }

        /// <summary>
        /// Draws two bold black strings onto the given bitmap in place and returns that same
        /// instance. The font is 14 points divided by the screen scale, so at a scale of 1.5 it is
        /// about 9.33 points. x and y are positions on the bitmap.
        /// </summary>
        public Bitmap DrawTextOnImage(Bitmap bitmap, string text1, string text2, int x1, int y1, int x2, int y2)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                using (Font font = new Font("Microsoft YaHei", (float)(14.0 / this.scale), System.Drawing.FontStyle.Bold))
                {
                    System.Drawing.Brush brush = System.Drawing.Brushes.Black;
                    g.DrawString(text1, font, brush, x1, y1);
                    g.DrawString(text2, font, brush, x2, y2);
                }
            }
            return bitmap;
        }
    }
}
