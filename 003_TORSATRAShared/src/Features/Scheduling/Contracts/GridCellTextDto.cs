/*
 * Immutable record holding a text with its alignments, size and bold and italic flags, plus a
 * second text with string arguments.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Shared.Features.Scheduling.Contracts;

public record GridCellTextDto(string Text, TextAligment TextAlignment, VerticalTextAligment VerticalAlignment, int TextSize, bool Bold, bool Italic, string ToBeTranslatedText, string[] Arguments)
{

}
