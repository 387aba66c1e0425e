/*
 * Contract that runs one scheduled Task for the caller's server parameters.
 */
namespace GlobaleDefinitionen
{
    public interface ITaskAusfuehrer
    {
        void FuehreAus(Task task, ServerParameter parameter);
    }
}
