namespace Models
{
    /// <summary>
    /// What is to be done with a related item when its owner is saved.
    /// </summary>
    public enum ActionOptions
    {
        Add,
        Create,
        create,
        Update,
        Delete
    }
}
