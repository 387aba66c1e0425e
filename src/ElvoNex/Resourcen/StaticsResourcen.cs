namespace ElvoNex.Resourcen
{
    /// <summary>
    /// The shared texts in the default language.
    /// </summary>
    public static class StaticsResourcen
    {
        public static readonly IWinWaResourcenManager Resourcen = new WinWaResourcenManager();
    }
}
