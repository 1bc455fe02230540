using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Cylerel.Install
{
    public partial class RtfWindow : Window
    {
        public RtfWindow()
        {
            InitializeComponent();
            this.Topmost = true;
        }
        private void rtfText_Loaded(object sender, RoutedEventArgs e)
        {
            // This agreement is shown, except under a folder named with "pritenex", which shows the
            // other one.
            string rtfPath = AppDomain.CurrentDomain.BaseDirectory + "\\软件使用协议.rtf";
            // Whether the base directory path contains "pritenex" decides which of the two
            // agreement files gets deleted.
            if(rtfPath.Contains("pritenex"))
            {
                string FilePath = AppDomain.CurrentDomain.BaseDirectory + "\\软件使用协议.rtf";
                rtfPath = AppDomain.CurrentDomain.BaseDirectory + "\\中招智写软件使用协议(法审稿).rtf";
                if(File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                }
            }
            else
            {
                string FilePath = AppDomain.CurrentDomain.BaseDirectory + "\\中招智写软件使用协议(法审稿).rtf";
                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                }
            }
            // FileMode.Open throws if the file does not exist.
            using (FileStream rtfStream = new FileStream(rtfPath, FileMode.Open))
                rtfText.Selection.Load(rtfStream, System.Windows.Forms.DataFormats.Rtf);
        }
    }
}
