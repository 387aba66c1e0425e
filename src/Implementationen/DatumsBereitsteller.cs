using System;
using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// The current time, from the one clock of DatumsHelper.
    /// </summary>
    public static class DatumsBereitsteller
    {
        public static DateTime Jetzt()
        {
            return DatumsHelper.Jetzt();
        }
    }
}
