/*
 * Posts messages to the server with UnityWebRequest in a coroutine started on the context view's
 * MonoBehaviour, then dispatches the messages decoded from the response. A payload object becomes
 * a MessageObj by looking up its type in the Cs mapping, while a MessageObj passes through
 * unchanged. The body is a JSON array holding that one message, and the URL carries the access
 * token and the message type. The response is read as a JSON array of type/data objects; each data
 * is turned into the class the Sc mapping gives for its type, or left as raw JsonData, and then
 * dispatched on messageDispatcher under the type string. serviceUrl must be set before the first
 * send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using Zalrevik;
using strange.extensions.context.api;
using UnityEngine;
using UnityEngine.Networking;

public class GameHttpService : IGameHttpService
{
    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject contextView { get; set; }

    [Inject]
    public TwoWayMessageMapping twoWayMessageMapping { get; set; }

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    private string _serviceUrl;

    /// <summary>
    /// Looked up again on every send, so the coroutine host follows whatever is on the context view
    /// at that moment.
    /// </summary>
    private MonoBehaviour _rootView;
 
    public string serviceUrl
    {
        get
        {
            return _serviceUrl;
        }
        set
        {
            _serviceUrl = value;
            Debug.LogFormat("[{0}] _serviceUrl = {1}", 
                "HTTP", _serviceUrl);
        }
    }
    
    [PostConstruct]
    public void Initialize()
    {
    }
    
    /// <summary>
    /// Can send message object or payload
    ///
    /// E.g - Client -> Server, messageOrPayload = CMD_BasketMove
    ///
    ///     - Server -> Client, messageOrPayload = MessageObj
    /// </summary>
    public void SendMessage(object messageOrPayload)
    {
        // Null payloads are ignored without a log entry.
        if (messageOrPayload == null)
        {
            return;
        }
        MessageObj messageObj = null;
        MessageObj castMessageObj;
        // A ready-made MessageObj skips the opcode lookup entirely.
        if ((castMessageObj = messageOrPayload as MessageObj) != null)
        {
            messageObj = castMessageObj;
        }
        else
        {
            Type typeOfPayload = messageOrPayload.GetType();
            string opCode = twoWayMessageMapping.CsMapping.GetMessageOpCode(typeOfPayload);
            // Payload types with no Cs mapping are dropped after an error log.
            if (opCode == null)
            {
                Debug.LogErrorFormat("[{0}] not found cs opCode messageClass = {1}", "HTTP", typeOfPayload);
                return;
            }
            messageObj = new MessageObj
            {
                type = opCode,
                data = messageOrPayload
            };
        }
        // messageObj has the static type MessageObj, so this binds to the private overload rather
        // than calling this method again.
        this.SendMessage(messageObj);
    }

    private void SendMessage(MessageObj message)
    {
	    // The context view needs at least one MonoBehaviour, because GetComponent takes the first
	    // one found.
	    this._rootView = contextView.GetComponent<MonoBehaviour>();
        _rootView.StartCoroutine(this.DoSendRequest(message));
    }

    [Obsolete]
    private IEnumerator DoSendRequest(MessageObj messageData)
    {
        string accessToken = AccessTokenHolder.accessToken;
        // The token and type are inserted as given, without escaping.
        string fullUrl = string.Format("{0}?accessToken={1}&msgtype={2}", _serviceUrl, accessToken, messageData.type);
        // A second form of the URL with the token masked, used only for logging.
        string logUrl = string.Format("{0}?accessToken=***&msgtype={1}", _serviceUrl, messageData.type);

        var encodeResult = this.EncodeMessages(messageData);
        string jsonRequestStr = (string)encodeResult[0];
        byte[] requestBytes = (byte[])encodeResult[1];

        Debug.LogFormat("[{0}] Request \nPOST {1} \nBody: {2}", 
            "HTTP", logUrl, jsonRequestStr);
        
        // Put wraps the raw bytes as the upload body, and the method is then switched to POST.
        UnityWebRequest httpRequest = UnityWebRequest.Put(fullUrl, requestBytes);
        httpRequest.method = "POST";
        
        // The coroutine resumes here once the request has completed or failed.
        yield return httpRequest.Send();
        
        // An HTTP error is only logged, and the body is still read and decoded below.
        if (httpRequest.isHttpError)
        {
			Debug.LogError(httpRequest.error);
        }
        
        // Status and text are read before Dispose, which releases the download handler.
        long statusCode = httpRequest.responseCode;
        string responseText = httpRequest.downloadHandler.text;
        httpRequest.Dispose();
        
        Debug.LogFormat("[{0}] Response: {1} -- {2}", 
            "HTTP", statusCode, responseText);
        // A status outside 200–299 only warns, and decoding is still attempted.
        if (!(statusCode >= 200 && statusCode < 300))
        {
            Debug.LogWarningFormat("[{0}] Response Error.", "HTTP");
        }
        MessageObj[] messages = null;
        try
        {
            // A decode failure is caught so the coroutine ends normally; messages then stays null
            // and nothing is dispatched.
            messages = DecodeMessages(responseText);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            Debug.LogError("[HTTP] DecodeMessages Error. " + e.Message);
        }
        
        if (messages != null)
        {
            // Every message is logged before any of them is dispatched.
            foreach (MessageObj messageObj in messages)
            {
                Debug.LogFormat("[{0}] Received: {1} -- {2}", 
                    "Message", messageObj.type, ObjectUtils.NullSafeToString(messageObj.data));
            }
            foreach (MessageObj messageObj in messages)
            {
                messageDispatcher.Dispatch(messageObj.type, messageObj.data);
            }
        }
    }
    
    private object[] EncodeMessages(MessageObj message)
    {
        // Even a single message is sent as an array, for example [{"type":…,"data":…}], the same
        // shape the decoder reads back.
        var messageArray = new List<MessageObj> { message };
        var jsonRequestStr = JsonMapper.ToJson(messageArray);
        byte[] requestBytes = Encoding.UTF8.GetBytes(jsonRequestStr);
        // Returns the JSON text for logging and its UTF-8 bytes for the body.
        return new object[] { jsonRequestStr, requestBytes };
    }
    
    private MessageObj[] DecodeMessages(string text)
    {
        JsonData root = JsonMapper.ToObject(text);
        var messageList = new List<MessageObj>();
        
        // Iterating root expects the response to be a JSON array of message objects.
        foreach (JsonData msg in root)
        {
            string msgStr = msg.ToJson();
            // An element is skipped when its JSON text lacks either word.
            if (msgStr.Contains("type") && msgStr.Contains("data"))
            {
                MessageObj messageObj = new MessageObj();
                
                string opCode = (string)msg["type"];
                JsonData payloadJsonObj = msg["data"];
                
                var messageClass = this.twoWayMessageMapping.ScMapping.GetMessageClass(opCode);
                messageObj.type = opCode;
                // Raw JsonData stays as the payload when no Sc class is registered for the opcode.
                messageObj.data = payloadJsonObj;
                
                if (messageClass != null)
                {
                    // The payload is serialized back to text, because this overload maps a JSON
                    // string onto the target class.
                    object messageData = JsonMapper.ToObject(payloadJsonObj.ToJson(), messageClass);
                    messageObj.data = messageData;
                }
                else
                {
                    Debug.LogWarningFormat("[{0}] Not found sc messageClass opCode = {1}", 
                        "HTTP", opCode);
                }
                
                messageList.Add(messageObj);
            }
        }

        return messageList.ToArray();
    }
}
