using System.Collections.Generic;

namespace Models
{
    /// <summary>The outcome of a bulk upload: whether the file was read, and the rows that failed.</summary>
    public class BulkCreation
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public List<CreationError> creationError { get; set; }
    }
}
