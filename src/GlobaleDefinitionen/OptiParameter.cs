namespace GlobaleDefinitionen
{
    /// <summary>
    /// Numbers of the options the exports read.
    /// </summary>
    public static class OptiParameter
    {
        public const int Allg_Transferpfad = 5002;
    }
}
