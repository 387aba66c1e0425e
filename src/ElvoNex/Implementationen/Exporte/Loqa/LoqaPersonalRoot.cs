using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    /// <summary>
    /// Struktur für die Kommunikation mit dem LOQA-Webservice wegen Personalstammdaten. Enthält die eigentlichen Stammdaten + Flag für Updatebehandlung
    /// </summary>
    public class LoqaPersonalRoot
    {
        /// <summary>
        /// A byte flag that goes with the list and tells how the update is treated.
        /// </summary>
        public byte reset { get; set; }
        public IList<LoqaPersonal> assistants { get; set; }
    }
}
