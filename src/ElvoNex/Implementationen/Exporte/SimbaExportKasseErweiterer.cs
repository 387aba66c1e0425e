/*
 * Completes the registers with accounting data and their target file path. Erweitere reads the
 * transfer path option and the branch account list once per call, then for each register looks up
 * its branch by KeyFili, copies client number, account, cost centre and home currency onto it, and
 * lets the name builder form the file name inside the "Fibu" subfolder. A register whose branch is
 * missing is logged and left without a file name. The list is changed in place and the same
 * instance is returned; per-call data sits in fields, so calls must not overlap.
 */
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using System.IO;
using Implementationen;


namespace ElvoNex.Implementationen.Exporte
{
    public class SimbaExportKasseErweiterer : ISimbaExportKasseErweiterer
    {
        /// <summary>
        /// Wires the concrete name builder and option and branch account services.
        /// </summary>
        public SimbaExportKasseErweiterer() : this(new SimbaExportDateinamenErsteller(), new FkfiImplementation(), new OptiImplementation())
        {

        }

        public SimbaExportKasseErweiterer(ISimbaExportDateinamenErsteller simbaExportDateinamenErsteller, IFkfiService fkfiImplementation, IOptiService optiImplementation)
        {
            _SimbaExportDateinamenErsteller = simbaExportDateinamenErsteller;
            _FkfiImplementation = fkfiImplementation;
            _OptiImplementation = optiImplementation;
        }

        public IList<SimbaExportKasse> Erweitere(ServerParameter serverParameter, IList<SimbaExportKasse> exportKassen)
        {
            _ServerParameter = serverParameter;
            // The path comes first, so a missing option aborts the whole call before any branch
            // data is read or any register is changed.
            _ErmittleDenTransferPfad();
            _HoleListeDerFilialen();
            foreach (var kasse in exportKassen)
            {
                _ErweitereKasse(kasse);
            }

            return exportKassen;
        }

        private void _HoleListeDerFilialen()
        {
            _Filialen = _FkfiImplementation.HoleDateinamenInformationen(_ServerParameter);
        }

        private void _ErmittleDenTransferPfad()
        {
            _TransferPfad = string.Empty;
            // The empty default turns an unset option into the exception below.
            string transferPfad = _OptiImplementation.HoleStringWertMitDefault(_ServerParameter, OptiParameter.Allg_Transferpfad, string.Empty);

            if (string.IsNullOrEmpty(transferPfad))
            {
                throw new InvalidDataException("Der Transferpfad konnte nicht ermittelt werden.");
            }

            // All files of one run land in this single folder, which the exporter later uploads as
            // a whole.
            _TransferPfad = Path.Combine(transferPfad, "Fibu");
        }

        /// <summary>
        /// The file name is built only after _HoleFibuDaten succeeds, because it needs the client
        /// number and branch number set there.
        /// </summary>
        private void _ErweitereKasse(SimbaExportKasse kasse)
        {
            if (!_HoleFibuDaten(kasse))
            {
                return;
            }

            _UebernehmeExportDateinamen(kasse);
        }

        private bool _HoleFibuDaten(SimbaExportKasse kasse)
        {
            // If several rows share the branch key, the first one wins.
            var filiale = _Filialen.FirstOrDefault(x => x.fkfi_key_fili == kasse.KeyFili);
            if (filiale == null)
            {
                var fehlerObjekt = new FehlerObjekt();
                fehlerObjekt.Add(string.Format("Fehler beim Laden der Filialkonten (fkfi) für KeyFili {0} und Kasse {1}.", kasse.KeyFili, kasse.Kasse), null);
                LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(_ServerParameter, fehlerObjekt);
                return false;
            }

            // These values overwrite whatever the register carried before.
            kasse.FibuMandantenId = filiale.fkfi_mandantennr;
            kasse.Konto = filiale.fkfi_konto;
            kasse.Kostenstelle = filiale.fkfi_kostenstelle;
            kasse.Hauswaehrung = filiale.mans_hauswaer;
            // The branch number is handed to the name builder through this field, which is read
            // right after in _UebernehmeExportDateinamen.
            _FiliFili = filiale.fili_fili;
            return true;
        }

        private void _UebernehmeExportDateinamen(SimbaExportKasse kasse)
        {
            var datei = _SimbaExportDateinamenErsteller.Erstelle(kasse, _FiliFili);
            kasse.Dateiname = Path.Combine(_TransferPfad, datei);
        }

        private readonly ISimbaExportDateinamenErsteller _SimbaExportDateinamenErsteller;
        private readonly IFkfiService _FkfiImplementation;
        private readonly IOptiService _OptiImplementation;

        private ServerParameter _ServerParameter;
        private string _TransferPfad;
        /// <summary>
        /// Kept as decimal because the name builder takes the branch number in that type.
        /// </summary>
        private decimal _FiliFili;
        private IList<Fkfi> _Filialen;
    }
}
