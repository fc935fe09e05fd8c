using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A product search. SortBy: 1 by name, 2 by price, 3 by number of votes (most first), else in order of entry.
    /// </summary>
    public class SearchRequest
    {
        public string SearchText { get; set; }
        public int? CustomerID { get; set; }
        public int CategoryID { get; set; }
        public List<int> CategoryIDs { get; set; }
        public int SortBy { get; set; }
    }
}
