/*
 * Pairs a count and text with a list of entries of id, index, name and type; that list stays null
 * until assigned.
 */
using System.Collections.Generic;

namespace Cylerel.Models.Models
{
    public class TableReturn
    {
        public int TableNum { get; set; }
        public string Text { get; set; }
        public List<Tablesss> Tables { get; set; }
    }
    public class Tablesss
    {
        public string Id { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
