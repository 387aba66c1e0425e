using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The process-wide factories; each is a replaceable creator.
    /// </summary>
    public static class Fabriken
    {
        public static Func<IFabrik> BasisFabrik = () => new ElvoNex.Tools.BasisFabrik();
        public static Func<IFabrik> ExportFabrik = () => new ElvoNex.Implementationen.Exporte.ExportFabrik();
    }
}
