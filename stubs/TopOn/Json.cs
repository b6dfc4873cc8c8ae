// Stand-in for the MiniJSON copy inside the TopOn (AnyThink) ad SDK: serializing hands on to LitJson.
using LitJson;

namespace AnyThinkAds.ThirdParty.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj) { return JsonMapper.ToJson(obj); }
    }
}
