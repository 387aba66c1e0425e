namespace GlobaleDefinitionen
{
    public interface IVerzeichnisHochlader
    {
        /// <summary>
        /// File patterns to upload, comma-separated, e.g. "*.CSV, *.LOG".
        /// </summary>
        string DateiExtension { get; set; }

        void LadeVerzeichnisHoch(ServerParameter serverParameter, string verzeichnis);

        void LadeVerzeichnisHoch(ServerParameter serverParameter, string verzeichnis, decimal exportNr);
    }
}
