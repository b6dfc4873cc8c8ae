/*
 * Wraps a decoded WeChat JSON dictionary and exposes its known fields as strings, with errcode
 * parsed to an int. A missing or non-numeric errcode reads as 0. isSuccess is therefore true
 * unless the response carries a nonzero errcode.
 */
using System.Collections.Generic;

namespace Zalrevik
{
    public class WechatResponse
    {
        public IDictionary<string, object> _data;


        public int errcode { get { return GetInt("errcode"); } }
        public string errmsg { get { return GetValue("errmsg"); } }
        public string code { get { return GetValue("code"); } }
        public string accessToken { get { return GetValue("access_token"); } }
        public string refreshToken { get { return GetValue("refresh_token"); } }
        public string openid { get { return GetValue("openid"); } }
        public string unionid { get { return GetValue("unionid"); } }
        public string nickname { get { return GetValue("nickname"); } }
        public string headimgurl { get { return GetValue("headimgurl"); } }
        public bool isSuccess { get { return errcode == 0; } }

        public WechatResponse(IDictionary<string, object> data)
        {
            _data = data;
        }

        private string GetValue(string key)
        {
            // A missing key gives null. A present key gives its ToString text, or null if the
            // stored value is null. _data must not be null.
            if (_data.ContainsKey(key))
            {
                return _data[key]?.ToString();
            }
            else
            {
                return null;
            }
        }

        private int GetInt(string key)
        {
            int ret;
            // int.TryParse fails on null or non-numeric text, which turns into 0, the same as an
            // explicit zero. For example, "-1" gives -1 and "abc" gives 0.
            bool success = int.TryParse(GetValue(key), out ret);
            return success ? ret : 0;
        }

        public override string ToString()
        {
            return ObjectUtils.NullSafeToString(_data, true);
        }
    }
}
