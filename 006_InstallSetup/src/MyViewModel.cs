/*
 * Holds the strings and the image that the install and guide windows bind to. Every setter goes
 * through Set, which stores the value and raises PropertyChanged with the property name that
 * CallerMemberName fills in.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace Install_Setup
{
    /// <summary>
    /// 安装窗口与引导窗口绑定的数据，改动时通知界面
    /// </summary>
    public class MyViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string logoVariable, ver, slogen, name, loadPath, imageItem, baifen;
        private string btnText, company, guideText, wordWpsImage;
        private ImageSource lineImage;

        public string LogoVariable { get => logoVariable; set => Set(ref logoVariable, value); }
        public string Ver { get => ver; set => Set(ref ver, value); }
        public string Slogen { get => slogen; set => Set(ref slogen, value); }
        public string Name { get => name; set => Set(ref name, value); }
        public string LoadPath { get => loadPath; set => Set(ref loadPath, value); }
        public string ImageItem { get => imageItem; set => Set(ref imageItem, value); }
        public string Baifen { get => baifen; set => Set(ref baifen, value); }
        public string BtnText { get => btnText; set => Set(ref btnText, value); }
        public string Company { get => company; set => Set(ref company, value); }
        public string GuideText { get => guideText; set => Set(ref guideText, value); }
        public string WordWpsImage { get => wordWpsImage; set => Set(ref wordWpsImage, value); }
        /// <summary>
        /// The only non-string property; it holds an ImageSource for direct binding to an image
        /// element.
        /// </summary>
        public ImageSource LineImage { get => lineImage; set => Set(ref lineImage, value); }

        /// <summary>
        /// Raises the event even when the new value equals the old one, so bindings refresh on
        /// every assignment. The null-conditional call skips raising when nothing has subscribed.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
