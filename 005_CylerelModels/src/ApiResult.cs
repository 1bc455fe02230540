/*
 * Wraps an API reply as a status flag, message and payload under the JSON keys status, message and
 * data; the constructor is private, so instances come only from Success or Fail.
 */
using Newtonsoft.Json;

namespace Cylerel.Models
{
    public class ApiResult
    {
        [JsonProperty("status")]
        public bool Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public object Data { get; set; }
        private ApiResult(bool status, string message, object data)
        {
            Status = status;
            Message = message;
            Data = data;
        }
        public static ApiResult Success(object data, string message = "获取成功")
        {
            return new ApiResult(true, message, data);
        }
        public static ApiResult Fail(string message)
        {
            // Fail sends an empty string as data rather than null.
            return new ApiResult(false, message,"");
        }
    }
}
