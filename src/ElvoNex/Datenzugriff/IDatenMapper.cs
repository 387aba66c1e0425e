using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// A mapper between one table and its rows of type T; it offers the calls of the services.
    /// </summary>
    public interface IDatenMapper<T> : IImplementation<T>
    {
        FehlerObjekt AktuelleFehlermeldungen { get; set; }

        T ErzeugeDatenObjektAus(IDataRecord datensatz);
    }
}
