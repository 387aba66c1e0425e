using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The clock of the exports; tests replace Jetzt to fix the time.
    /// </summary>
    public static class DatumsHelper
    {
        public static Func<DateTime> Jetzt = () => DateTime.Now;

        public static DateTime JetztOhneUhrzeit()
        {
            return Jetzt().Date;
        }
    }
}
