/*
 * Drives a fixed-size install window. The constructor reads Config.xml values into fields and into
 * a view model bound as DataContext, and exits when the config file or the logo is missing. Once
 * the licence checkbox is ticked, the main button runs Setup on a worker task while a second task
 * steps the progress bar on a fixed schedule and then waits for Setup. Setup extracts an embedded
 * zip into InstallPath, writes an ini file and the Word, WPS and uninstall registry entries, and
 * sets the volatile IsFinished flag as its last step. A final dispatcher callback reads that flag
 * and shows either the finish view or the close button; the OK button then shows a guide window
 * and fades the window out before the process exits.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Diagnostics;
using System.Timers;
using System.Windows.Threading;
using System.Collections.Generic;
using Cylerel.Install;

namespace Install_Setup
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rotates the slideshow image every 5 seconds after installing starts, and is stopped only
        /// when the install finishes.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Holds the resource names of the slideshow images; Timer_Tick takes the index modulo this
        /// count, so the list must not be empty.
        /// </summary>
        private List<string> imagePaths;
        /// <summary>
        /// Index into imagePaths of the image on show; it starts at the default 0.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Bound as the window's DataContext; the logo, the texts, the install path, the slideshow
        /// image and the percentage label all reach the window through it.
        /// </summary>
        private MyViewModel viewModel;
        /// <summary>
        /// These are filled from Config.xml in the constructor and later written by Setup into the
        /// ini file and the registry.
        /// </summary>
        private string installappname, ver, slogen, com, url, serID, masking, appname;
        /// <summary>
        /// Defaults to a fixed folder under the system drive and is replaced by
        /// ButtonLoadPath_Click, so Setup uses whatever folder was chosen before the main button
        /// was pressed.
        /// </summary>
        private string InstallPath;
        /// <summary>
        /// Written by Setup on a pool thread and read on the UI thread by the final dispatcher
        /// callback; volatile makes that read see the latest write.
        /// </summary>
        private volatile bool IsFinished;

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Wraps around: with four images, index 3 becomes (3 + 1) % 4 = 0.
            currentIndex = (currentIndex + 1) % imagePaths.Count;
            LoadImage(currentIndex);
        }

        private void LoadImage(int index)
        {
            // An out-of-range index is ignored and the current image stays.
            if (index >= 0 && index < imagePaths.Count)
            {
                string url = imagePaths[index];
                viewModel.ImageItem = "pack://application:,,,/" + url;
            }
        }
        //输入信息变量模块
        public MainWindow()
        {
            // 初始化计时器
           timer = new DispatcherTimer();
            imagePaths = new List<string>(){
            "image1.png",
            "image2.png",
            "image3.png",
            "image4.png"};
            viewModel = new MyViewModel();
            installappname = string.Empty;
            ver = string.Empty;
            slogen = string.Empty;
            com = string.Empty;
            url = string.Empty;

            serID =   string.Empty;
            masking = string.Empty;
            appname = string.Empty;
            // The timer only ticks after timer.Start in ButtonMain_Click.
            timer.Interval = TimeSpan.FromSeconds(5);
            timer.Tick += Timer_Tick;
            // The systemdrive variable holds a drive such as C:, so the default becomes that
            // drive's root followed by the fixed two-level subfolder.
            InstallPath = System.Environment.GetEnvironmentVariable("systemdrive") + "\\Jalvezo\\MarkBook";
            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double screenHeight = SystemParameters.PrimaryScreenHeight;
            // The size is a fixed share of the primary screen: on 1920x1080 it is 1920 * 0.3148 ≈
            // 604.4 wide by 1080 * 0.36 = 388.8 high. Setting the minimum and maximum to the same
            // values stops resizing.
            double width = screenWidth * 0.3148;
            double height = screenHeight * 0.36;
            MaxHeight = height;
            MaxWidth = width;
            MinHeight = height;
            MinWidth = width;
            Width = width;
            Height = height;
            // Exits before any setting is read when Config.xml is missing from the program's base
            // directory.
            if (!IsXMLLoad())
            {
                System.Windows.Forms.MessageBox.Show("缺少配置文件!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
            // GetXMLlogo returns the text "false" when logo.png is missing. That case is acted on
            // only after all settings are read, by the exit further down.
            viewModel.LogoVariable = XMLhelper.GetXMLlogo();
            ver = XMLhelper.GetXMLInformation("Config.xml", "ver");
            slogen = XMLhelper.GetXMLInformation("Config.xml", "slogen");
            installappname = XMLhelper.GetXMLInformation("Config.xml", "name");
            com = XMLhelper.GetXMLInformation("Config.xml", "com");
            url = XMLhelper.GetXMLInformation("Config.xml", "url");


            // Setup refuses to write the ini file and the registry when any of these three is
            // empty.
            serID = XMLhelper.GetXMLInformation("Config.xml", "serID");
            masking = XMLhelper.GetXMLInformation("Config.xml", "masking");
            appname = XMLhelper.GetXMLInformation("Config.xml", "appname");
            viewModel.Ver = ver;
            viewModel.Slogen = slogen;
            viewModel.Name = installappname;
            viewModel.LoadPath = InstallPath;
            if (viewModel.LogoVariable == "false") Environment.Exit(0);
            DataContext = viewModel;
            LoadDll.LoadResourceDll();
            InitializeComponent();
            // Named controls such as Warning exist only after InitializeComponent, so this line
            // must come after it.
            Warning.Visibility = Visibility.Hidden;
        }
        //Xml检查模块
        private bool IsXMLLoad()
        {
            
            return File.Exists(AppDomain.CurrentDomain.BaseDirectory+"\\Config.xml");
        }

        //核心安装模块
        void Setup()
        {
            // Runs on a pool thread. The flag is cleared first, so the run counts as failed unless
            // it reaches the final line.
            IsFinished = false;

                if (!Directory.Exists(InstallPath))
                {
                    Directory.CreateDirectory(InstallPath);
                }

                string resourceName = Assembly.GetExecutingAssembly().GetName().Name;
                byte[] block;
                // The archive is embedded under the assembly name plus .Ksbb.zip and is read whole
                // into memory before extraction.
                using (Stream fileStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName + ".Ksbb.zip"))
                {
                    block = new byte[fileStream.Length];
                    fileStream.Read(block, 0, block.Length);
                    fileStream.Position = 0;
                }

            // An exception here, for example the IOException Extract throws for an entry outside
            // InstallPath, ends Setup before any ini or registry write. The progress task then
            // shows the error.
            ZIPHelper.Extract(block, InstallPath);


            // This static path is used by the SetIniValue calls below and points into the folder
            // that was just extracted.
            IniHelper.iniPath = InstallPath + @"\markbook.ini";
            //写入配置
            if (serID == "" || string.IsNullOrEmpty(serID)||
                masking==""||string.IsNullOrEmpty(masking)||
                appname==""||string.IsNullOrEmpty(appname))
            {
                // Extraction has already run, so its files remain; returning here leaves
                // IsFinished false, so the finish view never appears and the close button returns.
                System.Windows.Forms.MessageBox.Show("创建配置文件出错，请联系管理员。","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

        // All four values go into the VERSION section of that ini file.
        IniHelper.SetIniValue("VERSION", "v", ver);
        IniHelper.SetIniValue("VERSION", "SerID",serID);
        IniHelper.SetIniValue("VERSION", "ApplicationName", appname);
        IniHelper.SetIniValue("VERSION", "MarkString", masking);

            //存在先删除
            if (!RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Office\Word\Addins\", "markbook|vstolocal"))
            {
                // Every registry call in Setup goes through RegKey.BaseKey, which is
                // HKEY_LOCAL_MACHINE unless changed. Their true or false results are ignored, so a
                // failed write does not stop Setup.
                RegKey.CreateRegistryFolder(@"SOFTWARE\Microsoft\Office\Word\Addins\", "markbook|vstolocal");
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook|vstolocal", "LoadBehavior", "2", RegistryValueKind.DWord);
            }
            else
            {
                // An existing key is deleted and recreated, so values left by an earlier install
                // that are not written again are dropped.
                RegKey.DelRegistryFolder(@"SOFTWARE\Microsoft\Office\Word\Addins\", "markbook|vstolocal");
                RegKey.CreateRegistryFolder(@"SOFTWARE\Microsoft\Office\Word\Addins\", "markbook|vstolocal");
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook|vstolocal", "LoadBehavior", "2", RegistryValueKind.DWord);
            }
            if (!RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Office\Word\Addins\", "markbook"))
            {
                RegKey.CreateRegistryFolder(@"SOFTWARE\Microsoft\Office\Word\Addins\", "markbook");
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook", "FriendlyName", appname, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook", "Description", slogen, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook", "LoadBehavior", "3", RegistryValueKind.DWord);
                // Manifest points into InstallPath, so it follows any folder chosen with
                // ButtonLoadPath_Click.
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook", "Manifest", InstallPath + @"\markbook.vsto|vstolocal", RegistryValueKind.String);
            }
            else
            {
                RegKey.DelRegistryFolder(@"SOFTWARE\Microsoft\Office\Word\Addins\", "markbook");
                RegKey.CreateRegistryFolder(@"SOFTWARE\Microsoft\Office\Word\Addins\", "markbook");
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook", "FriendlyName", appname, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook", "Description", slogen, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook", "LoadBehavior", "3", RegistryValueKind.DWord);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Office\Word\Addins\markbook", "Manifest", InstallPath + @"\markbook.vsto|vstolocal", RegistryValueKind.String);
            }
            
            //注册wps加载项
            if (!RegKey.IsRegistryFolderExist(@"Software\Kingsoft\Office\WPS\", "AddinsWL"))
            {
                RegKey.CreateRegistryFolder(@"Software\Kingsoft\Office\WPS\", "AddinsWL");
                RegKey.CreateOrSetRegistryKey(@"Software\Kingsoft\Office\WPS\AddinsWL", "markbook", "markbook", RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"Software\Kingsoft\Office\WPS\AddinsWL","markbook|vstolocal", "markbook|vstolocal", RegistryValueKind.String);
            }
            else
            {
                // Unlike the Word keys, an existing AddinsWL key is not deleted; only these two
                // values are overwritten and any others stay.
                RegKey.CreateOrSetRegistryKey(@"Software\Kingsoft\Office\WPS\AddinsWL", "markbook", "markbook", RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"Software\Kingsoft\Office\WPS\AddinsWL", "markbook|vstolocal", "markbook|vstolocal", RegistryValueKind.String);
            }
            //写入卸载注册表
            //存在先删除
            if (!RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\", "KSOffice"))
            {
                RegKey.CreateRegistryFolder(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\", "KSOffice");
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "DisplayName", appname, RegistryValueKind.String);
                // DisplayIcon points to logo.ico in the installer's own directory, not in
                // InstallPath.
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "DisplayIcon", AppDomain.CurrentDomain.BaseDirectory + "\\logo.ico", RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "Publisher", com, RegistryValueKind.String);
                // UninstallString and InstallLocation record the install folder used for this run.
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "UninstallString", InstallPath + @"\Uninstall.exe", RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "InstallLocation", InstallPath, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "DisplayVersion", ver, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "URLInfoAbout", url, RegistryValueKind.String);
            }
            else
            {
                RegKey.DelRegistryFolder(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\", "KSOffice");
                RegKey.CreateRegistryFolder(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\", "KSOffice");
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "DisplayName", appname, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "DisplayIcon", AppDomain.CurrentDomain.BaseDirectory + "\\logo.ico", RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "Publisher", com, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "UninstallString", InstallPath + @"\Uninstall.exe", RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "InstallLocation", InstallPath, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "DisplayVersion", ver, RegistryValueKind.String);
                RegKey.CreateOrSetRegistryKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\KSOffice", "URLInfoAbout", url, RegistryValueKind.String);
            }
            // Reached only when no earlier step threw. The registry helpers swallow their own
            // errors, so this flag does not prove that every key was written.
            IsFinished = true;
        }


        //Module Script
        private void ButtonMain_Click(object sender, RoutedEventArgs e)
        {
            // Installing starts only with the licence checkbox ticked; otherwise only the warning
            // is shown.
            if (Cbox.IsChecked == true)
            { imageControl.Visibility = Visibility.Visible; 
                // Shows the current image at once, because the timer's first tick comes only after
                // 5 seconds.
                LoadImage(currentIndex);
                timer.Start();
                IsFinished = false;
                logoImage.Visibility = Visibility.Hidden;
                exp.Visibility = Visibility.Hidden;
                lab_ver.Visibility = Visibility.Hidden;
                sl.Visibility = Visibility.Hidden;
                name.Visibility = Visibility.Hidden;
                Cbox.Visibility = Visibility.Hidden;
                lab_pass.Visibility = Visibility.Hidden;
                main_btn.Visibility = Visibility.Hidden;
                Warning.Visibility = Visibility.Hidden;
                // Hiding the close button keeps the window open during the install; it comes back
                // only if Setup does not finish.
                CloseBtn.Visibility = Visibility.Hidden;
                prbar.Visibility = Visibility.Visible;
                 Baifenlab.Visibility = Visibility.Visible;
                // Setup runs on the thread pool, which leaves the UI thread free to animate the
                // progress bar and the slideshow.
                Task task1 = Task.Run(() => Setup());
               
                
                // The bar follows a fixed schedule, not Setup's real progress: 16 steps at 100 ms,
                // 31 at 400 ms, 36 at 150 ms and 21 at 50 ms, about 1.6 + 12.4 + 5.4 + 1.05 =
                // 20.45 s before it waits for Setup. Each loop starts where the last one ended, so
                // 15, 45 and 80 are each posted twice.
                Task.Run(() =>
                {
                  
                    for (int i = 0; i <= 15; i++)//timer section
                    {
                       
                        // A copy is made on each pass because one loop variable is shared by every
                        // closure; without it, a queued callback could read a later value of i.
                        int value = i;
                        // This loop runs on a pool thread, so controls and the view model are
                        // changed through the dispatcher. BeginInvoke queues each update without
                        // waiting for it.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                           
                            prbar.Value = value;
                            // Shows the bar value as text, so 45 becomes "45%".
                            viewModel.Baifen = prbar.Value.ToString() + "%";

                        }));
                        Thread.Sleep(100);
                    }
                    for (int i = 15; i <= 45; i++)//timer section
                    {

                        int value = i;
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {

                            prbar.Value = value;
                            viewModel.Baifen = prbar.Value.ToString() + "%";

                        }));
                        Thread.Sleep(400);
                    }
                    for (int i = 45; i <= 80; i++)//timer section
                    {
                        int value = i;
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            prbar.Value = value;
                            viewModel.Baifen = prbar.Value.ToString() + "%";

                        }));
                        Thread.Sleep(150);
                    }
                    for (int i = 80; i <= 100; i++)//timer section
                    {
                        int value = i;
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            prbar.Value = value;
                            viewModel.Baifen = prbar.Value.ToString() + "%";

                        }));
                        Thread.Sleep(50);
                    }
                    // Waits for Setup, so a slower install holds the bar at 100% until Setup
                    // returns; an error it throws is shown to the user.
                    try
                    {
                        task1.Wait();
                    }
                    catch (AggregateException ex)
                    {
                        // Setup's exception arrives wrapped in an AggregateException, and only the
                        // inner exception's message is shown.
                        System.Windows.Forms.MessageBox.Show(ex.InnerException.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // This is queued after every progress update at the same priority, so it runs
                    // after them and sets the bar to 100.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        prbar.Value = 100;
                        viewModel.Baifen = prbar.Value.ToString() + "%";
                        // When Setup returned early or failed, IsFinished is false, the install
                        // view stays and the close button comes back so the user can exit.
                        if (IsFinished == true)
                        {
                            // Swaps the progress view for the finished view with its OK button;
                            // stopping the timer ends the slideshow.
                            logoImage.Visibility = Visibility.Visible;
                            prbar.Visibility = Visibility.Hidden;
                            sl.Visibility = Visibility.Visible;
                            name.Visibility = Visibility.Visible;
                            OK_btn.Visibility = Visibility.Visible;
                           
                                imageControl.Visibility = Visibility.Hidden;
                            Baifenlab.Visibility = Visibility.Hidden;
                            timer.Stop();
                        }
                        else
                        {
                            CloseBtn.Visibility = Visibility.Visible;
                        }

                    }));
                });

            }
            else
            {
                Warning.Visibility = Visibility.Visible;
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The guide window is modal, so the lines below run only after it closes.
            new GuideWindow(InstallPath).ShowDialog();
            // The PDF is opened only when the configured name equals this one literal and the
            // install folder holds the file.
            if(installappname=="快书编标"&&File.Exists(InstallPath+"\\产品介绍.pdf"))
            {
                Process p = new Process();
                p.StartInfo.FileName = InstallPath + "\\产品介绍.pdf";
                p.Start();
            }
            // Disabling the window blocks further clicks while the closing animation plays.
            IsEnabled = false;
            // ClosedBrush and ClosedStoryboard come from this window's resources. The Completed
            // handler closes the window and ends the process, so exit waits for the animation to
            // finish.
            mainGrid.OpacityMask = this.Resources["ClosedBrush"] as LinearGradientBrush;
            var sb = this.Resources["ClosedStoryboard"] as System.Windows.Media.Animation.Storyboard;
            sb.Completed += (x, i) =>
            {
                this.Close();
                Environment.Exit(0);
            };
            sb.Begin();
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
                // Reachable before installing and after a failed install; this button is hidden
                // while installing.
                Environment.Exit(0);
        }

        private void LabelLicence_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Ticking or clearing the checkbox depends on the licence dialog. Accepting ticks it;
            // any other result, including a plain close that leaves DialogResult not true, clears
            // it.
            RtfWindow rtfWindow = new RtfWindow();
            rtfWindow.Owner = this;
            rtfWindow.ShowDialog();
            if (rtfWindow.DialogResult == true)
                Cbox.IsChecked = true;
            else
                Cbox.IsChecked = false;
        }

        private void Expander_Click(object sender, RoutedEventArgs e)
        {
            // While the expander is open, the main button, version label, checkbox and licence
            // label are hidden. Collapsing it shows them again, and the warning is hidden in both
            // cases.
            if (exp.IsExpanded == true)
            {
                main_btn.Visibility = Visibility.Hidden;
                lab_ver.Visibility = Visibility.Hidden;
                Cbox.Visibility = Visibility.Hidden;
                lab_pass.Visibility = Visibility.Hidden;
                Warning.Visibility = Visibility.Hidden;
            }
            else
            {
                main_btn.Visibility = Visibility.Visible;
                lab_ver.Visibility = Visibility.Visible;
                Cbox.Visibility = Visibility.Visible;
                lab_pass.Visibility = Visibility.Visible;
                Warning.Visibility = Visibility.Hidden;
            }
        }

        private void TextBlock_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            
        }

        private void ButtonLoadPath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                InstallPath = fbd.SelectedPath;
                // The fixed two-level subfolder is appended to the chosen folder, so D:\Apps
                // becomes D:\Apps followed by that subfolder. The view model then shows the new
                // path and the expander is closed.
                InstallPath = Path.Combine(InstallPath, "Jalvezo\\MarkBook");
                viewModel.LoadPath = InstallPath;
                exp.IsExpanded = false;
            }
        }

        private void Cbox_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the box shows the warning at once, and ticking it hides the warning.
            if (Cbox.IsChecked == false)
            {
                Warning.Visibility = Visibility.Visible;
            }
            else
            {
                Warning.Visibility = Visibility.Hidden;
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, so other buttons are ignored.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

    }
}
