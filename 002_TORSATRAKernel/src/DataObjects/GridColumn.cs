/*
 * Holds a column size, 1 by default, and maps it to a GridColumnDto.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;

namespace TORSATRA.Kernel.DataObjects;

public class GridColumn
{
    public int Size { get; set; } = 1;

    public GridColumnDto GetDto()
    {
        return new GridColumnDto(Size);
    }
}
