using System.Collections.Frozen;
using System.Collections.Immutable;

namespace TORSATRA.Shared.Features.Scheduling.Contracts;

/// <summary>
/// Representation of a single grid cell matrix.
/// </summary>
/// <param name="Matrix">Representation of a row and collumn grid cell position.</param>
/// <param name="ColumnsPositions">Each column final physical position.</param>
/// <param name="ParagraphsEnd">Index of each paragraphs last line.</param>
public record GridMatrixDto(
    FrozenDictionary<int, FrozenDictionary<int, GridCellDto>> Matrix,
    FrozenDictionary<int, int> ColumnsPositions,
    ImmutableList<int> ParagraphsEnd);
