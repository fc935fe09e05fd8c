namespace DataLayer
{
    /// <summary>The functions that chain portal users may use, and how (RoleFunctions in Schema.sql).</summary>
    public class RoleFunctions
    {
        public bool HasRights(int userID)
        {
            return Database.Scalar("SELECT COUNT(*) FROM RoleFunctions WHERE UserID = @user", ("@user", userID)) > 0;
        }

        public bool IsAllowed(int userID, string function, string permission)
        {
            return Database.Scalar("SELECT COUNT(*) FROM RoleFunctions WHERE UserID = @user AND Function = @function AND Permission = @permission",
                ("@user", userID), ("@function", function), ("@permission", permission)) > 0;
        }
    }
}
