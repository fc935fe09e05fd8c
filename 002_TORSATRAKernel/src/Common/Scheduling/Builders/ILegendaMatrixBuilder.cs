/*
 * Contract that extends a GridMatrix, passed by ref and also returned, with a legend built from a
 * list of schedule items and a start position.
 */
using TORSATRA.Kernel.DataObjects;
using TORSATRA.Shared.Features.Scheduling.Contracts;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

public interface ILegendaMatrixBuilder
{
    GridMatrix AddLegenda(ref GridMatrix gridMatrix, int startPos, List<ScheduleItemDto> items);
}
