namespace Cylerel.Common
{
    /// <summary>
    /// 公共参数：登录后由调用方设置，SendData 作为 Authorization 与 deviceCode 请求头发送
    /// </summary>
    public static class ParametersBaseHelper
    {
        public static string Token { get; set; }

        public static string DeviceCode { get; set; }
    }
}
