using System;

namespace ElvoNex.Datenzugriff.Export
{
	/// <summary>
	/// Erschafft Instanzen aller zur Verfügung stehenden Mapper für die in Frage kommenden Datenobjekte.
	/// </summary>
	public class DatenMapperFabrik
	{
		#region Felder

		/// <summary>
		/// Each field holds a replaceable creation delegate, so another mapper can be swapped in by
		/// assigning a new delegate; Reset restores these defaults.
		/// </summary>
		internal static Func<IEcclMapper> _EcclMapper = () => new EcclMapper();
		internal static Func<IExliMapper> _ExliMapper = () => new ExliMapper();
		internal static Func<IExzlMapper> _ExzlMapper = () => new ExzlMapper();
		internal static Func<IExportAuswertungsdatenMapper> _ExportAuswertungsdatenMapper = () => new ExportAuswertungsdatenMapper();
		internal static Func<IExportDalrivexPanelDatenMapper> _ExportDalrivexPanelDatenMapper = () => new ExportDalrivexPanelDatenMapper();

		#endregion

		#region Methoden

		/// <summary>
		/// Stellt alle Fabriken auf den Ursprungszustand zurück.
		/// </summary>
		public static void Reset()
		{
			// Must assign the same delegates as the field initializers, otherwise Reset leaves a
			// different state from a fresh start.
			_EcclMapper = () => new EcclMapper();
			_ExliMapper = () => new ExliMapper();
			_ExzlMapper = () => new ExzlMapper();
			_ExportAuswertungsdatenMapper = () => new ExportAuswertungsdatenMapper();
			_ExportDalrivexPanelDatenMapper = () => new ExportDalrivexPanelDatenMapper();
		}

		/// <summary>
		/// Liefert eine Instanz des Mappers für den als Parameter übergebenen Typen.
		/// </summary>
		/// <typeparam name="T">Datentyp, für den ein Mapper zu liefern ist.</typeparam>
		/// <returns>Die Instanz des Mappers.</returns>
		public static T Erzeuge<T>()
		{
			System.Type angefragterTyp = typeof(T);
			if (angefragterTyp == typeof(IEcclMapper))
			{
				// The cast through object is required because T is unconstrained; it succeeds only
				// because the check above proved T is exactly this interface.
				return (T)(object)DatenMapperFabrik._EcclMapper();
			}
			if (angefragterTyp == typeof(IExliMapper))
			{
				return (T)(object)DatenMapperFabrik._ExliMapper();
			}
			if (angefragterTyp == typeof(IExzlMapper))
			{
				return (T)(object)DatenMapperFabrik._ExzlMapper();
			}
			if (angefragterTyp == typeof(IExportAuswertungsdatenMapper))
			{
				return (T)(object)DatenMapperFabrik._ExportAuswertungsdatenMapper();
			}
			// Any type not matched above, including a concrete mapper class rather than its
			// interface, ends here with NotSupportedException naming the requested type.
			if (angefragterTyp != typeof(IExportDalrivexPanelDatenMapper))
			{
				throw new NotSupportedException(typeof(T).ToString());
			}
			return (T)(object)DatenMapperFabrik._ExportDalrivexPanelDatenMapper();
		}

		#endregion
	}
}
