namespace TORSATRA.Shared.General.Constants;

public static class GuidConstants
{
   /// <summary>
   /// Fixed ids of the system schedule items that the startup tasks seed.
   /// </summary>
   public static readonly Guid DoubleAssignmentGuid = new("6f1f0a52-1c3e-4d38-9a51-0d2b7e3f0001");
   public static readonly Guid OccupiedGuid         = new("6f1f0a52-1c3e-4d38-9a51-0d2b7e3f0002");
   public static readonly Guid NotAvailibleGuid     = new("6f1f0a52-1c3e-4d38-9a51-0d2b7e3f0003");
}
