/*
 * A plain holder for the WeChat app id, app secret and universal links.
 */
using System;

namespace Zalrevik
{
    public class WechatProperties
    {
        public String appId { get; set; }
        public String appSecret { get; set; }
        public String universalLinks { get; set; }
    }
}
