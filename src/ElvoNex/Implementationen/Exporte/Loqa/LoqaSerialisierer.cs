/*
 * Base of the Loqa collectors: splits a list into JSON strings of at most 500 items each,
 * serializing each chunk through a virtual method that subclasses override to wrap the chunk.
 */
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public abstract class LoqaSerialisierer
    {
        protected IJsonSerialisierer _JsonSerialisierer;

        protected LoqaSerialisierer()
            : this(new JsonSerialisierer())
        {
        }

        protected LoqaSerialisierer(IJsonSerialisierer jsonSerialisierer)
        {
            _JsonSerialisierer = jsonSerialisierer;
        }
        protected List<string> _WandleObjectListeInJsonChunkListe<T>(IList<T> objectListe)
        {
            var jsonDatenAlsChunkListe = new List<string>();

            // For 1,001 items i takes 0, 500 and 1000, giving chunks of 500, 500 and 1; an empty
            // list gives an empty result list, not one empty string.
            for (var i = 0; i < objectListe.Count; i += 500)
            {
                var ausschnitt = objectListe.Skip(i).Take(500).ToList();
                jsonDatenAlsChunkListe.Add(_WandleObjectListeInJsonChunk(ausschnitt));
            }

            return jsonDatenAlsChunkListe;
        }
        /// <summary>
        /// Default when not overridden: the chunk is serialized as a plain list.
        /// </summary>
        protected virtual string _WandleObjectListeInJsonChunk<T>(IList<T> objectListe)
        {
            return _JsonSerialisierer.Serialisiere(objectListe);
        }
    }
}
