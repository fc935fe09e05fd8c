using System.Collections.Generic;

namespace Models
{
    /// <summary>What a banner can be made of: the products, the logo print types and the target audiences.</summary>
    public class BannerDataMaster
    {
        public List<BannerProduct> BannerProducts { get; set; }
        public List<LogoPrintType> LogoPrintTypes { get; set; }
        public List<TargetAudience> TargetAudiences { get; set; }
    }
}
