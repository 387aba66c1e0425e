using System.Globalization;
using System.Resources;

namespace ElvoNex.Resourcen
{
    /// <summary>
    /// The texts of Texte.resx in the culture of the user's language; a missing key is returned
    /// as it is.
    /// </summary>
    public class WinWaResourcenManager : IWinWaResourcenManager
    {
        private static readonly ResourceManager _Texte = new ResourceManager("ElvoNex.Resourcen.Texte", typeof(WinWaResourcenManager).Assembly);
        private CultureInfo _Kultur = CultureInfo.InvariantCulture;

        public string this[string schluessel]
        {
            get { return _Texte.GetString(schluessel, _Kultur) ?? schluessel; }
        }

        public void SetzeKulturAusSprache(string sprache)
        {
            _Kultur = string.IsNullOrEmpty(sprache) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(sprache);
        }
    }
}
