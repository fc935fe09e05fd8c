namespace Models
{
    /// <summary>Base of the models (holds no members of its own).</summary>
    public class BaseModel
    {
    }
}
