// Stand-in for the TopOn (AnyThink) ad SDK: the details of one shown ad, with placeholder network and revenue values.
using System;
using LitJson;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo
    {
        public readonly string id = Guid.NewGuid().ToString("N");
        public readonly string adunit_id;
        public readonly int network_firm_id = 0;
        public readonly string network_placement_id = "";
        public readonly int adsource_index = 0;
        public readonly double adsource_price = 0;
        public readonly int adsource_isheaderbidding = 0;
        public readonly double publisher_revenue = 0;
        public readonly string country = "CN";
        public readonly string precision = "estimated";

        internal ATCallbackInfo(string placementId) { adunit_id = placementId; }

        public string getOriginJSONString() { return JsonMapper.ToJson(this); }
    }
}
