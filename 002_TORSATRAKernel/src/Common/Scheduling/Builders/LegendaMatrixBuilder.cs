/*
 * Appends a legend under an existing grid: a bold title two rows below the last used row, followed
 * by one code cell and one description cell per schedule item. Items are placed six columns apart
 * from startPos and wrap to a row two lower once the next position reaches the grid's highest
 * column key. The final row is recorded in ParagraphsEnd. The grid is changed through the ref
 * parameter and is also returned; if anything throws, the error is logged and the grid is returned
 * as it stands at that point.
 */
using TORSATRA.Kernel.DataObjects;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

/// <summary>
/// Legenda Builder to create a calendar charting in Printformat
/// </summary>
internal class LegendaMatrixBuilder : ILegendaMatrixBuilder
{
    private readonly ILogger<ILegendaMatrixBuilder> _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    public LegendaMatrixBuilder(ILogger<ILegendaMatrixBuilder> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Adds a legenda below a calendar grid
    /// </summary>
    public GridMatrix AddLegenda(ref GridMatrix gridMatrix, int startPos, List<ScheduleItemDto> items)
    {
        try
        {
            // Starts two rows below the largest key in Matrix; an empty grid makes Max throw, so
            // the legend is skipped and only an error is logged.
            int row = gridMatrix.Matrix.Select(c => c.Key).Max();
            row += 2; //Add 2 rows to start legenda

            // The highest column key acts as the wrap limit, so the grid's columns must already be
            // set, as RenderCalendar does.
            int maxCol = gridMatrix.Columns.Select(c => c.Key).Max();
            gridMatrix.Set(row, 0, new GridCell()
            {
                TextBlock = new GridCellText()
                {
                    ToBeTranslatedText = "TemplatePrint.Legenda",
                    Bold = true,
                    TextAlignment = TextAligment.Left,
                    VerticalAlignment = VerticalTextAligment.Center
                }
            });

            // The title sits in column 0 on the same row as the first items, which start at
            // startPos.
            int col = startPos;
            int paragraph = 1;
            foreach (var item in items)
            {
                var gridCell = new GridCell()
                {
                    TextBlock = new GridCellText()
                    {
                        Text = item.Code,
                        Bold = true,
                        TextAlignment = TextAligment.Center,
                        VerticalAlignment = VerticalTextAligment.Center
                    },
                    ForegroundColor = "#000000",
                    BackgroundColor = item.HtmlColor
                };

                gridCell.AllBorders("#CCCCCC");
                gridMatrix.Set(row, col, gridCell);

                gridMatrix.Set(row, col + 1, new GridCell()
                {
                    TextBlock = new GridCellText()
                    {
                        Text = item.Description,
                        Bold = false,
                        TextAlignment = TextAligment.Left,
                        VerticalAlignment = VerticalTextAligment.Center
                    }
                });

                // With startPos 1 and maxCol 28, items go to columns 1, 7, 13, 19 and 25; the next
                // position, 31, reaches the limit, so the sixth item starts a new row at column 1.
                col += 6;
                if (col >= maxCol)
                {
                    row += 2;
                    paragraph += 2;
                    col = startPos;
                }
            }

            // Records the last legend row, including a row that was advanced to after wrapping but
            // left empty.
            gridMatrix.ParagraphsEnd.Add(row);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while executing AddLegenda");
        }

        return gridMatrix;
    }
}
