using System.Text.Json;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    /// <summary>
    /// JSON with System.Text.Json, property names as declared.
    /// </summary>
    public class JsonSerialisierer : IJsonSerialisierer
    {
        public string Serialisiere(object objekt)
        {
            return JsonSerializer.Serialize(objekt);
        }
    }
}
