using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the client master row of the caller's client; it is read only.
    /// </summary>
    public class MansMapper : DatenMapper<Mans>
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = @"SELECT * FROM dbo.mans WHERE mans_mandant = @Mandant";
        }

        public override Mans ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Mans
            {
                mans_mandant = _ErmittleWert<byte>(datensatz, "mans_mandant"),
                mans_ilnummer = _ErmittleWert<string>(datensatz, "mans_ilnummer"),
                mans_hauswaer = _ErmittleWert<string>(datensatz, "mans_hauswaer"),
                Status = ElementStatus.Unveraendert
            };
        }
    }
}
