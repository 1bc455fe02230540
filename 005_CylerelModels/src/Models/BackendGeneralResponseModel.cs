/*
 * Holds a backend reply's numeric code, untyped data and message, read from the JSON keys code,
 * data and msg.
 */
using Newtonsoft.Json;

namespace Cylerel.Models.Models
{
    public class BackendGeneralResponseModel
    {
        [JsonProperty("code")]
        public int Code { get; set; }
        [JsonProperty("data")]
        public object Data { get; set; }
        [JsonProperty("msg")]
        public string Message { get; set; }
    }
}
