/*
 * Builds a CSV export from daily reports by running the stored procedure SWR_FibuCsvExport and
 * writing each returned row straight to a file instead of collecting it. HoleTagesberichtExport
 * checks its input, then opens the export file and writes its header through the
 * IFibuCsvExportSchreiber. It calls the procedure once for each kasb_key_fili and kasb_kasse
 * group. _LiesDatenInListeAus hands each row to ErzeugeDatenObjektAus, which writes it as a CSV
 * line. Afterwards the file is moved, and errors from rows or the move are gathered in
 * AktuelleFehlermeldungen, which decides between success with the file name and a failure message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Implementationen.Exporte.Interfaces;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
	public class FibuCsvExportMapper : DatenMapper<FibuCsvExport>, IFibuCsvExportMapper
	{
		/// <summary>
		/// Default constructor creating its own FibuCsvExportSchreiber; the constructor that also
		/// takes an IDbZugriff passes it on to the base class.
		/// </summary>
		public FibuCsvExportMapper()
			: this(new FibuCsvExportSchreiber())
		{ }

		/// <summary>
		/// Guards _BereiteFuerDenExportVorUndSchreibeDateikopf; _Initialisiere sets it back to
		/// false right after the header is written, so each export run starts a new file and
		/// header.
		/// </summary>
		private bool _IstDateikopfGeschrieben = false;
		private readonly IWinWaResourcenManager _ResourcenManager = new WinWaResourcenManager();
		private readonly IFibuCsvExportSchreiber _ExportSchreiber;

		public FibuCsvExportMapper(IFibuCsvExportSchreiber exportSchreiber)
		{
			_ExportSchreiber = exportSchreiber;
		}

		/// <summary>
		/// Parameterkonstruktor für Mapper.
		/// </summary>
		/// <param name="dbZugriff">Schnittstelle für Datenbankzugriff.</param>
		public FibuCsvExportMapper(IDbZugriff dbZugriff, IFibuCsvExportSchreiber exportSchreiber) : base(dbZugriff)
		{
			_ExportSchreiber = exportSchreiber;
		}

		#region Geerbte Methoden

		protected override void _DefiniereGenerierteSqlStatements()
		{
			// The four values are bound by name from _ErstelleParameterFuerTagesberichtExport;
			// @ListeKeyKast carries several keys in one comma-separated string.
			_SqlSelectSuchergebnis = "exec [dbo].[SWR_FibuCsvExport] @Mandant, @KeyFili, @Kasse, @ListeKeyKast";
		}

        #endregion

        public Ergebnis<string> HoleTagesberichtExport(ServerParameter serverParameter, IList<Tagesbericht> listeTagesberichte)
        {
            // Order matters: the header must be written before the procedure delivers rows, and
            // the file can only be moved once all rows are in it.
            _Initialisiere(serverParameter, listeTagesberichte);
            _HoleDaten(serverParameter, listeTagesberichte);
            _VerschiebeExport();
            // The file name is returned only when no row or move error was recorded; otherwise the
            // localized VorgangFehlgeschlagen text is returned.
            return !AktuelleFehlermeldungen.HatFehler()
                ? Ergebnis<string>.Erfolg(_ExportSchreiber.ExportDateiname)
                : Ergebnis<string>.Fehlschlag(_ResourcenManager["VorgangFehlgeschlagen"]);
        }

        private void _HoleDaten(ServerParameter serverParameter, IEnumerable<Tagesbericht> listeTagesberichte)
        {
            // Example: reports (fili 3, kasse 1, kast 10), (3, 1, 11) and (3, 2, 12) form two
            // groups, giving one procedure call with "10, 11" and one with "12".
            var gruppierteTagesberichte = listeTagesberichte.GroupBy(p => new { KeyFili = p.kasb_key_fili, Kasse = p.kasb_kasse }).ToList();
            foreach (var tagesberichte in gruppierteTagesberichte)
            {
                var keyFili = tagesberichte.Key.KeyFili;
                var kasse = tagesberichte.Key.Kasse;
                var keyKast = String.Join(", ", tagesberichte.Select(x => x.kasb_key_kast));
                var parameter = _ErstelleParameterFuerTagesberichtExport(serverParameter, keyFili, kasse, keyKast);
                // The results are not kept here; rows reach the file through _LiesDatenInListeAus
                // and ErzeugeDatenObjektAus.
                _FuehreSqlStatementAus(_ServerParameter, parameter, _SqlSelectSuchergebnis);
            }
        }

        private IDataParameter[] _ErstelleParameterFuerTagesberichtExport(ServerParameter serverParameter, int keyFili, int kasse, String listeKeyKast)
        {
            return new []
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@KeyFili", keyFili),
                Abfragen.ErzeugeParameter("@Kasse", kasse),
                Abfragen.ErzeugeParameter("@ListeKeyKast", listeKeyKast),
            };
        }

        private void _BereiteFuerDenExportVorUndSchreibeDateikopf(ServerParameter serverParameter)
        {
            if (_IstDateikopfGeschrieben)
            {
                return;
            }
            _ExportSchreiber.ErstelleDateinamen(serverParameter);
            _ExportSchreiber.BereiteCsvExportVor(_ExportSchreiber.ExportDateiname);
            _ExportSchreiber.SchreibeDateikopf(serverParameter);
            _IstDateikopfGeschrieben = true;
        }

        public override FibuCsvExport ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            FibuCsvExport result = null;
            try
            {
                // Any exception while building or writing a row is recorded as a message and not
                // rethrown, so later rows are still exported; if building failed, the method
                // returns null.
                result = base.ErzeugeDatenObjektAus(datensatz);
                _ExportSchreiber.SchreibeCsvZeile(result);
            }
            catch (Exception ex)
            {
                AktuelleFehlermeldungen.Add(ex.Message);
            }
            return result;
        }

        private void _Initialisiere(ServerParameter serverParameter, IEnumerable<Tagesbericht> listeTagesberichte)
        {
            _PruefeServerParameter(serverParameter);
            _PruefeTagesberichte(listeTagesberichte);
            _ResourcenManager.SetzeKulturAusSprache(serverParameter.Sprache);
            _BereiteFuerDenExportVorUndSchreibeDateikopf(serverParameter);
            // Resetting here, after the header is written, makes each run start with an empty
            // message list.
            AktuelleFehlermeldungen = new FehlerObjekt();
            _IstDateikopfGeschrieben = false;
        }

        private void _PruefeTagesberichte(IEnumerable<Tagesbericht> listeTagesberichte)
        {
            if (listeTagesberichte == null || !listeTagesberichte.Any())
            {
                // An empty list is rejected with the same ArgumentNullException as null, before
                // any file work starts.
                throw new ArgumentNullException("listeTagesberichte");
            }
        }

        /// <summary>
        /// Erhält einen DataReader und eine Liste. Es werden Datensätze aus 
        /// dem DataReader gelesen und zu Objekten konvertiert, die direkt 
        /// in den Export geschrieben werden.
        /// </summary>
        /// <param name="reader">DataReader, der die Ergebnisdaten enthält.</param>
        /// <param name="ergebnisliste">Liste der Ergebnisse; wird nicht befüllt.</param>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<FibuCsvExport> ergebnisliste)
        {
            // Each row goes straight to ErzeugeUndAktualisiereDatenObjektAus and is never added to
            // ergebnisliste, so the list handed in stays empty.
            while (reader.Read())
            {
                ErzeugeUndAktualisiereDatenObjektAus(reader);
            }
        }

        private void _VerschiebeExport()
        {
            try
            {
                // A failing move is recorded as a message instead of thrown, which makes
                // HoleTagesberichtExport report failure.
                _ExportSchreiber.VerschiebeCsvExport();
            }
            catch (Exception ex)
            {
                AktuelleFehlermeldungen.Add(ex.Message);
            }
        }

        #region nicht benötigt und daher nicht implementiert

        /// <summary>
        /// This mapper only reads, so saving, deleting and key checks are refused with
        /// NotSupportedException.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(FibuCsvExport element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(FibuCsvExport element)
        {
            throw new NotSupportedException();
        }

        protected override void _PruefeSchluesselFelder(FibuCsvExport element)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
