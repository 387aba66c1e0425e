using System;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Decides whether an export is due. A never-sent export is due at once; otherwise at most once
    /// a day, from exli_uhrzeit on, at least exli_zeitraum days after the last send, and with
    /// exli_frequenz 2 (weekly) only on weekday exli_tag (1 = Monday .. 7 = Sunday), with 3
    /// (monthly) only on day exli_tag of the month; any other frequency is daily.
    /// </summary>
    public class AusfuehrungsPruefer : IAusfuehrungsPruefer
    {
        public bool SollExportErstelltWerden(Exli export, DateTime letztesSendedatum, int letzteDateiNr)
        {
            if (letzteDateiNr == 0)
                return true;
            var jetzt = DatumsHelper.Jetzt();
            if (jetzt.TimeOfDay < export.exli_uhrzeit.TimeOfDay || letztesSendedatum.Date >= jetzt.Date)
                return false;
            if ((jetzt.Date - letztesSendedatum.Date).TotalDays < export.exli_zeitraum)
                return false;
            switch (export.exli_frequenz)
            {
                case 2:
                    return (jetzt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)jetzt.DayOfWeek) == export.exli_tag;
                case 3:
                    return jetzt.Day == export.exli_tag;
                default:
                    return true;
            }
        }
    }
}
