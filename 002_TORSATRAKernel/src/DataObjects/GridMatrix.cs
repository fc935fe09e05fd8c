/*
 * Builds a sparse grid of cells keyed by row then column, plus column definitions, and converts it
 * to a frozen DTO that also carries computed horizontal column positions. Callers fill it with Set
 * and SetColumn, may check IsValid, then call GetDto. Sorted dictionaries keep rows and columns in
 * index order.
 */
using System.Collections.Frozen;
using System.Collections.Immutable;

using TORSATRA.Shared.Features.Scheduling.Contracts;

namespace TORSATRA.Kernel.DataObjects;

public class GridMatrix
{
    public SortedDictionary<int, GridColumn> Columns { get; set; } = [];

    public SortedDictionary<int, SortedDictionary<int, GridCell>> Matrix { get; set; } = [];

    /// <summary>
    /// A public field rather than a property, copied as it stands into the DTO.
    /// </summary>
    public List<int> ParagraphsEnd = [];
    /// <summary>
    /// Creates the row's dictionary on first use; setting an existing cell replaces it.
    /// </summary>
    public void Set(int row, int column, GridCell cell)
    {
        if (!Matrix.ContainsKey(row))
        {
            Matrix.Add(row, []);
        }
        if (!Matrix[row].ContainsKey(column))
        {
            Matrix[row].Add(column, cell);
        }
        else
        {
            Matrix[row][column] = cell;
        }
    }

    public void SetColumn(int column, GridColumn columnValue)
    {
        if (!Columns.ContainsKey(column))
        {
            Columns.Add(column, columnValue);
        }
        else
        {
            Columns[column] = columnValue;
        }
    }

    /// <summary>
    /// A grid with rows but no columns is invalid; an empty grid is valid. Otherwise the column
    /// count must exceed the highest column index used in any row.
    /// </summary>
    public bool IsValid()
    {
        if (Columns.Count == 0 && Matrix.Count > 0)
        {
            return false;
        }

        if (Columns.Count == 0 && Matrix.Count == 0)
        {
            return true;
        }

        int maxColumnIndex = 0;

        foreach (var row in Matrix)
        {
            int maxColumnIndexInRow = row.Value.Select(c => c.Key).Max();
            if (maxColumnIndexInRow > maxColumnIndex)
            {
                maxColumnIndex = maxColumnIndexInRow;
            }
        }

        // Compares a count with a zero-based index, so a cell at index 3 needs at least 4
        // columns for column 3 to exist.
        return Columns.Count > maxColumnIndex;
    }

    /// <summary>
    /// Computes each column's left offset as the running sum of the earlier columns' Size values,
    /// then adds one extra key at Count for the end position, padded by 25. Example: sizes 10 and
    /// 20 give {0: 0, 1: 10, 2: 55}. Columns must be keyed 0 to Count-1, since Columns[i] throws
    /// for a missing key.
    /// </summary>
    private Dictionary<int, int> CalculateColumPositions()
    {
        Dictionary<int, int> positions = [];

        int columnCountToProcess = Columns.Count;

        int columnPosition = 0;
        for (int i = 0; i < columnCountToProcess; i++)
        {
            positions[i] = columnPosition;
            columnPosition += Columns[i].Size;
        }

        positions[columnCountToProcess] = columnPosition + 25;

        return positions;
    }

    public GridMatrixDto GetDto()
    {
        // Cells are converted through their own GetDto, and the frozen result does not follow
        // later changes to the grid.
        var matrix = Matrix.ToFrozenDictionary(
            row => row.Key,
            row => row.Value.ToFrozenDictionary(
                cell => cell.Key,
                cell => cell.Value.GetDto()));

        var columnPositions = CalculateColumPositions().ToFrozenDictionary(
            kvp => kvp.Key,
            kvp => kvp.Value);

        return new GridMatrixDto(
            matrix,
            columnPositions,
            ParagraphsEnd.ToImmutableList());
    }
}
