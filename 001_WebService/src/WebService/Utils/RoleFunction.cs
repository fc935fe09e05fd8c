namespace WebService.Utils
{
    /// <summary>
    /// The functions of the shop that a role can be granted, and what it may do with them.
    /// </summary>
    public static class RoleFunction
    {
        public enum Function
        {
            bulkEditor,
            categories
        }

        public enum Permission
        {
            create,
            update,
            delete
        }
    }
}
