using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// One page of a listing: the page asked for, the items on it and the counts over all items.
    /// </summary>
    public class BasePagingClass<T>
    {
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public int TotalItemsCount { get; set; }
        public int TotalItemsCountAllStatuses { get; set; }
        public int Status1Count { get; set; }
        public int Status2Count { get; set; }
        public int NumberOfUnreadEmails { get; set; }
        public List<T> ItemsCollection { get; set; }
    }
}
