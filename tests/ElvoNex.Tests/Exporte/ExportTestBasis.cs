/*
 * Gives export tests a known start: the constructor empties the named tables, and _Option adds
 * option rows for the code under test.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// State every export test starts from: the emptied tables, the caller's parameters and a new
    /// transfer folder.
    /// </summary>
    public abstract class ExportTestBasis
    {
        protected readonly DatenbankFixture _Db;
        protected readonly ServerParameter _Parameter = new ServerParameter { Mandant = 1, UserId = "test", Sprache = "de-DE" };
        /// <summary>
        /// A new folder name per test instance keeps the transfer files of tests apart.
        /// </summary>
        protected readonly string _Transfer = Path.Combine(Path.GetTempPath(), "elvonex-transfer-" + Guid.NewGuid().ToString("N"));

        protected ExportTestBasis(DatenbankFixture db, string tabellen)
        {
            _Db = db;
            // Names are split on single spaces, so "exli exzl" becomes "DELETE FROM exli; DELETE
            // FROM exzl", sent as one batch.
            _Db.Sql(string.Join("; ", tabellen.Split(' ').Select(x => "DELETE FROM " + x)));
        }

        protected void _Option(int option, string wert)
        {
            _Db.Sql($"INSERT INTO opti (opti_option, opti_pcname, opti_wert) VALUES ({option}, '', '{wert}')");
        }
    }
}
