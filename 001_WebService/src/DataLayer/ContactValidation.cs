using System.Linq;
using System.Threading.Tasks;

namespace DataLayer
{
    public class ContactValidation
    {
        /// <summary>The company name of the user's shop; null when there is none.</summary>
        public async Task<string> GetCustomerName(int userID)
        {
            return await Task.FromResult(Database.Query("SELECT c.CompanyName FROM Users u JOIN Customers c ON c.CustomerID = u.CustomerID WHERE u.UserID = @id",
                r => Database.Text(r, "CompanyName"), ("@id", userID)).FirstOrDefault());
        }
    }
}
