/*
 * Describes, as JSON, one record to insert: a title, optional table rows as lists of cell strings,
 * and groups of file references, each group with its own title and a list of file id, name and
 * type entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Cylerel.Models.Models
{
    public class InsertPerformanceRecord
    {
        /// <summary>
        /// Title falls back to an empty string, not null, when the JSON omits it.
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }= "";
        [JsonProperty("isgeneratetable")]
        public bool IsGenerateTable { get; set; }
        [JsonProperty("tablerc")]
        public List<List<string>> TableRowOrCol { get; set; }
        [JsonProperty("isinsertfile")]
        public bool IsInsertFile { get; set; }
        [JsonProperty("fidList")]
        public List<FileList> FidList { get; set; }
        /// <summary>
        /// These three flags are nullable, so a missing key leaves null and can be told apart from
        /// false.
        /// </summary>
        [JsonProperty("addTitle")]
        public bool? AddTitle { get; set; }
        [JsonProperty("chooseMainTextTitle")]
        public bool? ChooseMainTextTitle { get; set; }
        [JsonProperty("insetFileTitle")]
        public bool? InsetFileTitle { get; set; }
    }

    public class FileList
    {
        [JsonProperty("fids")]
        public List<Files> Fids { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
    }
    public class Files
    {
        [JsonProperty("fid")]
        public string Fid { get; set; }
        [JsonProperty("fname")]
        public string Fname { get; set; }
        [JsonProperty("ftype")]
        public string Ftype { get; set; }
    }
}
