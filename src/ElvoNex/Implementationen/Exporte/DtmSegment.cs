/*
 * Writes a DTM segment whose qualifier and date layout depend on the Datumstyp. The two creation
 * types and the two sale types each come in two variants. The long variants write date plus hours
 * and minutes with format code 203. The short ones, like the report start, report end, stock and
 * transfer types, write the date only with code 102.
 */
using System;

namespace ElvoNex.Implementationen.Exporte
{
	/// <summary>
	/// Enthält die zugehörigen Datumsvorgaben
	/// </summary>
	public class DtmSegment : Segment
	{
		private readonly Datumstyp _Typ;
		private readonly DateTime _Tag;

		public DtmSegment(Datumstyp typ, DateTime tag)
		{
			_Typ = typ;
			_Tag = tag;
		}

		public override string ToString()
		{
			switch (_Typ)
			{
				case Datumstyp.ErstellungDesExportsLang:
					return string.Format("DTM+137:{0}:203'", _Tag.ToString("yyyyMMddHHmm"));
				case Datumstyp.ErstellungDesExportsKurz:
					return string.Format("DTM+137:{0}:102'", _Tag.ToString("yyyyMMdd"));
				case Datumstyp.ReportStart:
					return string.Format("DTM+90:{0}:102'", _Tag.ToString("yyyyMMdd"));
				case Datumstyp.ReportEnde:
					return string.Format("DTM+91:{0}:102'", _Tag.ToString("yyyyMMdd"));
				case Datumstyp.VerkaufLang:
					return string.Format("DTM+356:{0}:203'", _Tag.ToString("yyyyMMddHHmm"));
				case Datumstyp.VerkaufKurz:
					return string.Format("DTM+356:{0}:102'", _Tag.ToString("yyyyMMdd"));
				case Datumstyp.Bestand:
					return string.Format("DTM+366:{0}:102'", _Tag.ToString("yyyyMMdd"));
				case Datumstyp.Umlagerung:
					return string.Format("DTM+11:{0}:102'", _Tag.ToString("yyyyMMdd"));
				default:
					// An unknown Datumstyp throws only when the segment is rendered, not in the
					// constructor.
					throw new ArgumentOutOfRangeException("Datumstyp");
			}
		}
	}
}
