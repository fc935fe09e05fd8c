namespace TORSATRA.Shared.Features.Scheduling.Contracts;

/// <summary>
/// Represents a physical document file sheet of paper with printable area from a printer.
/// </summary>
/// <param name="PageLeftTitle">Page left title</param>
/// <param name="PageCenterTitle">Page center title</param>
/// <param name="PageRightTitle">Page right title</param>
/// <param name="GridHeader">Header section</param>
/// <param name="GridContents">Contents section</param>
public record GridDocumentDto(
    string PageLeftTitle,
    string PageCenterTitle,
    string PageRightTitle,
    GridMatrixDto GridHeader,
    GridMatrixDto GridContents);
