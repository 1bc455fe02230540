/*
 * Carries one menu entry read from JSON, with an id, a parent id, a name, a sort number, a data
 * tree id and its configuration held as unparsed string text.
 */
using Newtonsoft.Json;

namespace Cylerel.Models.Models
{
    public class MaterialLibraryClientMenusModel
    {
        [JsonProperty("arraySort")]
        public int ArraySort { get; set; }
        [JsonProperty("configJson")]
        public string ConfigJson { get; set; }
        [JsonProperty("dataTreeId")]
        public string DataTreeId { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("parentId")]
        public string ParentId { get; set; }
    }
}
