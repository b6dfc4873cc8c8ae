/*
 * Performs a blocking HTTP GET with a 10-second timeout and returns the whole response body
 * decoded as UTF-8. The body is buffered fully into memory before the stream and response are
 * closed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Zalrevik
{
    class WechatRestTemplate
    {
        private int _timeout = 10 * 1000;

        public string GetForString(string url, IDictionary<string, object> uriVariables)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            // HttpWebRequest.Timeout is in milliseconds, so this value means 10 s.
            req.Timeout = _timeout;
            req.Method = "GET";
            // GetResponse throws WebException on error status codes and timeouts, so no body is
            // returned in those cases.
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            System.IO.Stream stream = resp.GetResponseStream();
            byte[] buffer = new byte[2048];
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            int bytesRead = -1;
            // Read returns 0 at end of stream. A 5000-byte body might arrive as reads of 2048,
            // 2048 and 904 bytes.
            while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                memoryStream.Write(buffer, 0, bytesRead);
            }
            byte[] body = memoryStream.ToArray();
            stream.Close();
            resp.Close();
            memoryStream.Close();
            req.Abort();
            return Encoding.UTF8.GetString(body);
        }
    }
}
