/*
 * The result of deleting categories: a success flag and a message.
 */
namespace Models
{
    public class DeleteCategoriesResponse
    {
        public bool Status { get; set; }
        public string ResponseMessage { get; set; }
    }
}
