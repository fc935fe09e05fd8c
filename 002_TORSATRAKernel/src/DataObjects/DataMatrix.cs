/*
 * Pairs a list of column headers with rows of strings keyed by integer.
 */
namespace TORSATRA.Kernel.DataObjects;

public class DataMatrix
{
    public List<string> Headers = new List<string>();
    public Dictionary<int, List<string>> Data = new Dictionary<int, List<string>>();
}
