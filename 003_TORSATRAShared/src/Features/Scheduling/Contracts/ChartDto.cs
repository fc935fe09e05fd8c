/*
 * Immutable record holding a chart's title, two axis names and a list of series.
 */
using System.Collections.Generic;

namespace TORSATRA.Shared.Features.Scheduling.Contracts;

public record ChartDto(string ChartTitle, string NameXLine, string NameYLine, List<ChartSerieDto> Data);
