/*
 * Declares running one export into a transfer folder, starting from given export log values.
 */
namespace GlobaleDefinitionen
{
    public interface IExportDurchfuehrer
    {
        void ErstelleFuer(ServerParameter parameter, Exli export, string transferpfad, Exlo startwerte);
    }
}
