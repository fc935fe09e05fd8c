using System.Collections.Frozen;

namespace TORSATRA.Shared.Features.Scheduling.Contracts;

/// <summary>
/// Representation of a matrix of matrixes.
/// </summary>
/// <param name="Paragraphs">Representation of a single component matrix.</param>
/// <param name="ColumnsPositions">Each column final physical position.</param>
public record GridContainerDto(
    FrozenDictionary<int, GridMatrixDto> Paragraphs,
    FrozenDictionary<int, int> ColumnsPositions);
