namespace Cylerel.Install.Models
{
    /// <summary>
    /// 程序目录下 Config.json 的内容
    /// </summary>
    public class Config
    {
        public string CompanyName { get; set; }

        public string AppName { get; set; }
    }
}
