namespace TORSATRA.Shared.Helpers;
public enum PaperOrientation { Portrait, Landscape }

public enum PaperFormat
{
   // ISO A-series
   A0,
   A1,
   A2,
   A3,
   A4,
   // ISO B-series
   B0,
   B1,
   B2,
   B3,
   B4,
   // Other common formats
   Letter = 20,
   Legal  = 21,
   Tabliod = 22,
   Ledger = 23
}
