/*
 * Describes one attribute group by id and name, together with its list of values.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaArtikelAttributes
    {
        public string groupId { get; set; }
        public string groupName { get; set; }
        public List<string> values { get; set; }
    }
}
