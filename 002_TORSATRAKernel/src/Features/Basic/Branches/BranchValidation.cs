namespace TORSATRA.Kernel.Features.Basic.Branches;

/// <summary>
/// Limits follow the database column sizes.
/// </summary>
public static class BranchValidation
{
    /// <summary>
    /// nchar is fixed-length, so SQL Server pads shorter codes with spaces.
    /// </summary>
    public const int MaxBranchCodeLength = 5; // nchar(5) in SQL server
    public const int MaxBranchNameLength = 60; // nvarchar(60) in SQL server
}
