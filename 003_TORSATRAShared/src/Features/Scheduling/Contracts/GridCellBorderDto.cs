/*
 * Immutable record holding one border color as a string, compared by value.
 */
namespace TORSATRA.Shared.Features.Scheduling.Contracts;

public record GridCellBorderDto(string BorderColor)
{
}
