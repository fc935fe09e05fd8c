namespace TORSATRA.Shared.Features.Scheduling.Contracts;

/// <summary>
/// Basic column size.
/// </summary>
/// <param name="Size">Size of the column.</param>
public record GridColumnDto(int Size);
