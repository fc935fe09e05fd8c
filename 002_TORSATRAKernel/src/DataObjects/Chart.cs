/*
 * Holds a chart's title, axis names and a list of series, each a named colour with decimal values
 * keyed by string label; GetDto turns the chart and each of its series into contract DTOs.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;

namespace TORSATRA.Kernel.DataObjects;

public class Chart
{
    public string ChartTitle = "";
    public string NameXLine = "";
    public string NameYLine = "";
    public List<ChartSerie> Lines = new List<ChartSerie>();

    public ChartDto GetDto()
    {
        return new ChartDto(ChartTitle, NameXLine, NameYLine, Lines.Select(c => c.GetDto()).ToList());
    }
}

public class ChartSerie
{
    public string Name = "";
    public string HtmlColor = "#00FF00";
    public Dictionary<string, decimal> Data = new Dictionary<string, decimal>();


    public ChartSerieDto GetDto()
    {
        return new ChartSerieDto(Name, HtmlColor, Data);
    }
}
