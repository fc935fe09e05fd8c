using System.Collections.Generic;

namespace TORSATRA.Shared.Features.Scheduling.Contracts;

/// <summary>
/// One line of a chart: the keys of Data are the X-axis labels and the values are the Y values.
/// </summary>
public record ChartSerieDto(string Name, string HtmlColor, Dictionary<string, decimal> Data);
