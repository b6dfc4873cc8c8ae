/*
 * Carries the same JSON message protocol over HttpWebRequest's Begin/End callbacks. The request
 * travels as AsyncState from SendRequestAsync to GetRequestStreamCallback, which writes the body,
 * and on to GetResponseCallback, while the message itself travels in a closure. Responses are
 * decoded on the callback thread, and dispatch is queued to the main thread through
 * Loom.RunOnMainThread. Unlike GameHttpService, the URL omits msgtype, a MessageObj argument goes
 * through the opcode lookup like any payload, and non-2xx responses are not decoded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using LitJson;
using Zalrevik;
using UnityEngine;

public class GameHttpService2 : IGameHttpService
{
    [Inject]
    public TwoWayMessageMapping twoWayMessageMapping { get; set; }

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    
    private string _serviceUrl;

    public string serviceUrl
    {
        get
        {
            return _serviceUrl;
        }
        set
        {
            _serviceUrl = value;
            Debug.LogFormat("[HTTP] _serviceUrl = {0}", _serviceUrl);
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
    ///     - Server -> Client, messageOrPayload = MessageObj
    /// </summary>
    public void SendMessage(object messageOrPayload)
    {
        if (messageOrPayload == null)
        {
            return;
        }
        
        // A MessageObj argument is looked up by its own type, so it is dropped here unless
        // MessageObj itself has a Cs mapping.
        Type typeOfPayload = messageOrPayload.GetType();
        var opCode = twoWayMessageMapping.CsMapping.GetMessageOpCode(typeOfPayload);
        if (opCode == null)
        {
            Debug.LogWarningFormat("[HTTP] not found cs opCode messageClass = {0}", typeOfPayload);
            return;
        }
        
        MessageObj messageObj = new MessageObj();
        messageObj.type = opCode;
        messageObj.data = messageOrPayload;
        // messageObj's static type binds this call to the private overload.
        this.SendMessage(messageObj);
    }
    
    private void SendMessage(MessageObj message)
    {
        this.SendRequestAsync(message);
    }

    private void SendRequestAsync(MessageObj message)
    {
        string accessToken = AccessTokenHolder.accessToken;
        // Only the access token goes into the query string, unescaped.
        string fullUrl = string.Format("{0}?accessToken={1}", _serviceUrl, accessToken);
        // The cast holds for http and https URLs, which Create serves with HttpWebRequest.
        HttpWebRequest postRequest = (HttpWebRequest)WebRequest.Create(fullUrl);
        postRequest.Method = "POST";

        // Each request carries its own message, so a second send cannot overwrite the first.
        postRequest.BeginGetRequestStream(asyncResult => GetRequestStreamCallback(asyncResult, message), postRequest);
    }

    private void GetRequestStreamCallback(IAsyncResult asyncResult, MessageObj message)
    {
        // The request object supplied as the state argument in SendRequestAsync.
        HttpWebRequest postRequest = (HttpWebRequest) asyncResult.AsyncState;
        
        // The body is encoded before the stream is opened, so it is logged even when opening
        // fails.
        object[] encodeResult = this.EncodeMessages(message);
        string jsonRequestStr = (string)encodeResult[0];
        byte[] requestBytes = (byte[])encodeResult[1];
        
        Debug.LogFormat("[{0}] Request: {1} -- {2}",
            "HTTP", postRequest.RequestUri.GetLeftPart(UriPartial.Path), jsonRequestStr);
        
        Stream postStream;
        try
        {
            postStream = postRequest.EndGetRequestStream(asyncResult);
        }
        catch (WebException e)
        {
            // A network failure can already show when the request stream is opened.
            Debug.LogWarningFormat("[{0}] Response Error. {1}", "HTTP", e.Message);
            return;
        }

        postStream.Write(requestBytes, 0, requestBytes.Length);
        postStream.Close();

        // The request is again passed as state for GetResponseCallback.
        postRequest.BeginGetResponse(GetResponseCallback, postRequest);
    }

    
    private void GetResponseCallback(IAsyncResult asynchronousResult)
    {
        HttpWebRequest postRequest = (HttpWebRequest)asynchronousResult.AsyncState;
        HttpWebResponse postResponse;
        try
        {
            postResponse = (HttpWebResponse)postRequest.EndGetResponse(asynchronousResult);
        }
        catch (WebException e)
        {
            // EndGetResponse throws on non-success statuses with the response attached, which the
            // status check below reports; a network failure has none.
            postResponse = (HttpWebResponse)e.Response;
            if (postResponse == null)
            {
                Debug.LogWarningFormat("[{0}] Response Error. {1}", "HTTP", e.Message);
                return;
            }
        }
        // Error statuses also reach this point, through the response attached to the exception.
        Stream streamResponse = postResponse.GetResponseStream();
        StreamReader streamRead = new StreamReader(streamResponse);

        string responseText = streamRead.ReadToEnd();
        // Read before the response is closed.
        int statusCode = (int)postResponse.StatusCode;

        streamResponse.Close();
        streamRead.Close();
        postResponse.Close();
        
        Debug.LogFormat("[{0}] Response: {1} -- {2}", 
            "HTTP", statusCode, responseText);

        // Unlike GameHttpService, a status outside 200–299 returns without decoding or dispatching
        // anything.
        if (!(statusCode >= 200 && statusCode < 300))
        {
            Debug.LogWarningFormat("[{0}] Response Error.", 
                "HTTP");
            return;
        }

        // Decoding runs on the callback thread, not the main thread.
        MessageObj[] messages = DecodeMessages(responseText);
        
        // Only the dispatch is moved to the main thread, so listeners run there.
        Loom.RunOnMainThread(() =>
        {
            foreach (MessageObj messageObj in messages)
            {
                messageDispatcher.Dispatch(messageObj.type, messageObj.data);
            }
        });
    }

    private object[] EncodeMessages(MessageObj message)
    {
        // Wraps the single message in an array, the same shape the decoder reads.
        var messageArray = new List<MessageObj> { message };
        var jsonRequestStr = JsonMapper.ToJson(messageArray);
        byte[] requestBytes = Encoding.UTF8.GetBytes(jsonRequestStr);
        return new object[] { jsonRequestStr, requestBytes };
    }
    
    private MessageObj[] DecodeMessages(string text)
    {
        JsonData root = JsonMapper.ToObject(text);
        var messageList = new List<MessageObj>();
        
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
                // Raw JsonData stays as the payload when no Sc class is registered.
                messageObj.data = payloadJsonObj;
                
                if (messageClass != null)
                {
                    // Round-trips the payload through text to map it onto the registered class.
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
