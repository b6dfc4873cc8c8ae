/*
 * Builds system messages and hands them to SendMessage. The keep-alive carries the client and ping
 * timestamps as strings, and the client report carries one key-value pair per call.
 */
namespace TinyFarm.System
{
    public class SystemMessageSender : BasedMessageSender
    {
        /// <summary>
        /// 发送测试用ping包
        /// </summary>
        public void CsSystemKeepAlive(string clientTimeMillis, string pingTimeMillis)
        {
            CsSystemKeepAlive csSystemKeepAlive = new CsSystemKeepAlive();
            csSystemKeepAlive.clientTimeMillis = clientTimeMillis;
            csSystemKeepAlive.pingTimeMillis = pingTimeMillis;
            SendMessage(csSystemKeepAlive);
        }

        public void CsSystemClientReport(string key, string value)
        {
            CsSystemClientReport csSystemClientReport = new CsSystemClientReport();
            csSystemClientReport.key = key;
            csSystemClientReport.value = value;
            SendMessage(csSystemClientReport);
        }
    }
}
