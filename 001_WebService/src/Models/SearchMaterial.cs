/*
 * A single material string, the only value this type carries.
 */
namespace Models
{
    public class SearchMaterial
    {
        public string Material { get; set; }
    }
}
