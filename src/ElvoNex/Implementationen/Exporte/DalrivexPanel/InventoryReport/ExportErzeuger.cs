using ElvoNex.Implementationen.Exporte.Implementationen.DalrivexPanel;
using GlobaleDefinitionen;
using ElvoNex.Implementationen.Edifact;
using global::Implementationen;

namespace ElvoNex.Implementationen.Exporte.DalrivexPanel.InventoryReport
{
	/// <summary>
	/// Der ExportErzeuger erstellt die Dalrivex-Panel-Dokumente.
	/// </summary>
	public class ExportErzeuger : DalrivexPanelDatenErzeugerBasis
	{
		/// <summary>
		/// Erzeuge eine Instanz vom Typ ExportErzeuger. 
		/// </summary>
		public ExportErzeuger()
			: this(new MansImplementation(), new ExloImplementation(), Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(), new DalrivexPanelExportWandler(), Fabriken.ExportFabrik().Erzeuge<ICsvDateiErsteller<DalrivexPanelArtikelCsv>>(), 
                   new ExportNummernErmittler(), new DateinamenErsteller(), Fabriken.BasisFabrik().Erzeuge<IDateiZipper>())
		{
		}

		/// <summary>
		/// Erzeuge eine Instanz vom Typ ExportErzeuger 
		/// </summary>
		/// <param name="mansService">Die ManS-Exportimplementierung.</param>
		/// <param name="exloService">Die Exlo-Implementierung</param>
		/// <param name="dateiSchreiber">Der Schreiber von Exportdateien.</param>
		/// <param name="dalrivexPanelArtikelCsvWandler">Der Wandler zur Transformations aus Daten, die dieses Programm hält, in die Csv-Struktur, die im Back-End abliegt.</param>
		/// <param name="csvDateiErsteller">Das Modul, welches Csv-Dateien anlegt.</param>
		/// <param name="exportNummernErmittler">Der Ermittler neuer Exportnummern.</param>
        /// <param name="dateinamenErsteller">Der Ersteller von Dateinamen.</param>
        /// <param name="dateiZipper">Der Zipper von Dateien.</param>
		public ExportErzeuger(IMansService mansService, IExloService exloService, IDateiSchreiber dateiSchreiber, IDalrivexPanelArtikelCsvWandler dalrivexPanelArtikelCsvWandler, ICsvDateiErsteller<DalrivexPanelArtikelCsv> csvDateiErsteller,
                              IExportNummernErmittler exportNummernErmittler, IDateinamenErsteller dateinamenErsteller, IDateiZipper dateiZipper)
            : base(mansService, exloService, dateiSchreiber, dalrivexPanelArtikelCsvWandler, csvDateiErsteller, exportNummernErmittler, dateinamenErsteller, dateiZipper)
		{}		
	}
}
