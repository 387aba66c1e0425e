/*
 * Service for export records: reads the most recent exports and saves a record for a new export
 * file of a till.
 */
using System.Collections.ObjectModel;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class ExpsImplementation : ImplementationenBasis<Exps, IExpsMapper>, IExpsService
    {
        #region Konstruktoren

        public ExpsImplementation()
            : base(new ExpsMapper())
        {
        }

        public ExpsImplementation(IExpsMapper mapper)
            : base(mapper)
        {
        }

        public ExpsImplementation(IExpsMapper mapper, IDbSessionFactory sessionFactory)
            : base(mapper, sessionFactory)
        {
        }

        #endregion Konstruktoren

        #region Public Methoden

        public ObservableCollection<Exps> HoleLetzteExporte(ServerParameter serverParameter)
        {
            try
            {
                // On failure the error is logged and an empty collection returned, so callers
                // cannot tell an error from having no exports.
                return Mapper.HoleLetzteExporte(serverParameter, null);
            }
            catch (System.Exception ex)
            {
                ElvoNex.LogSchreiber.SchreibeException(ex, serverParameter.UserId, "IPOS");
            }

            return new ObservableCollection<Exps>();
        }

        public void SpeichereNeuenExport(ServerParameter serverParameter, SimbaExportKasse exportKasse, string dateinameOhnePfad, System.DateTime exportDatum)
        {
            // The running number is one past the till's last: LetzteLfdNr 41 gives exps_lfdnr 42.
            // Nothing here catches exceptions, so save errors reach the caller.
            var exps = new Exps { exps_mandant = serverParameter.Mandant, exps_lfdnr = exportKasse.LetzteLfdNr + 1, exps_key_fili = exportKasse.KeyFili, exps_kasse = exportKasse.Kasse, exps_dateiname = dateinameOhnePfad, exps_exportdatum = exportDatum, Status = ElementStatus.None };

            Mapper.Speichere(serverParameter, exps);
        }

        #endregion Public Methoden
    }
}
