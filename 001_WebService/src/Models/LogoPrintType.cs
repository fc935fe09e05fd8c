/*
 * A logo print type; BannerList refers to PrintLogoId through LogoPrintTypeId.
 */
namespace Models
{
    public class LogoPrintType
    {
        public int PrintLogoId { get; set; }
        public string Name { get; set; }
    }
}
