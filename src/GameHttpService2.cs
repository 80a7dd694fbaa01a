/*
 * Sends client messages to the server over HttpWebRequest and hands decoded replies back to the
 * game. SendMessage looks up the op code for the payload's type, stores the wrapped message in
 * _sendBuff and starts a request. The request body is built from that field once the request
 * stream is obtained. The response callback reads the body and, for 2xx statuses, decodes it into
 * MessageObj entries and dispatches each by op code on the message dispatcher through
 * Loom.RunOnMainThread. ServiceUrl must be set before the first send, and NetworkConfiguration
 * sets it at startup.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using strange.framework.api;
using strange.extensions.injector.api;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using LitJson;

public class GameHttpService2 : IGameHttpService
{
	private string _serviceUrl;
	/// <summary>
	/// Holds only the most recent message.
	/// </summary>
	private MessageObj _sendBuff;

	[Inject]
	public TwoWayMessageMapping TwoWayMessageMapping { get; set; }

	[Inject(Ball2kContextKeys.MESSAGE_DISPATCHER)]
	public IEventDispatcher MessageDispatcher { get; set; }
	
	public string ServiceUrl {
		get { return _serviceUrl; }
		set {
			_serviceUrl = value;
			Debug.LogFormat("[HTTP] _serviceUrl = {0}", _serviceUrl);
		}
	}

	[PostConstruct]
	public void Initialize()
	{
	}

	public void SendMessage(object messageOrPayload)
	{
		if (messageOrPayload == null) {
			return;
		}

		var messageClass = messageOrPayload.GetType();
		var messageOpCode = TwoWayMessageMapping.CsMapping.GetMessageOpCode(messageClass);
		if (messageOpCode == null) {
			Debug.LogWarningFormat("[HTTP] not found cs opCode messageClass = {0}", messageClass);
			return;
		}

		var message = new MessageObj();
		message.type = messageOpCode;
		message.data = messageOrPayload;

		SendMessage(message);
	}

	private void SendMessage(MessageObj message)
	{
		this._sendBuff = message;
		SendRequestAsync();
	}

	private void SendRequestAsync()
	{
		var accessToken = AccessTokenHolder.AccessToken;
		// Only the access token is in the query string; the op code travels inside the JSON body.
		var url = string.Format("{0}?accessToken={1}", _serviceUrl, accessToken);
		var request = (HttpWebRequest)WebRequest.Create(url);
		request.Method = "POST"; 
		// BeginGetRequestStream gets no callback. Its IAsyncResult goes straight to
		// GetRequestStreamCallback, where EndGetRequestStream waits for the stream on the calling
		// thread.
		GetRequestStreamCallback(request.BeginGetRequestStream(null, request));
	}

	private void GetRequestStreamCallback(IAsyncResult asyncResult)
	{
		var request = (HttpWebRequest)asyncResult.AsyncState;

		// The body is encoded as the send is requested, before another send replaces _sendBuff.
		var encoded = EncodeMessages(this._sendBuff);
		var jsonString = encoded[0];
		var data = (byte[]) encoded[1];
		
		Debug.LogFormat("[HTTP] Request: {0} -- {1}", request.RequestUri.GetLeftPart(UriPartial.Path), jsonString);
		
		var stream = request.EndGetRequestStream (asyncResult);
		stream.Write(data, 0, data.Length);
		// Closing the stream completes the request body, which has to happen before the response
		// is requested.
		stream.Close();
		
        // The response is delivered to GetResponseCallback on a callback thread, not on the Unity
        // main thread.
        request.BeginGetResponse(new AsyncCallback(GetResponseCallback), request);
	}

	private void GetResponseCallback(IAsyncResult asynchronousResult)
    {
        var request = (HttpWebRequest)asynchronousResult.AsyncState;
        
		// EndGetResponse throws for non-success HTTP statuses, whose response comes with the
		// exception for the status check below; a network failure has none.
		HttpWebResponse response;
		try {
			response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
		} catch (WebException e) {
			response = e.Response as HttpWebResponse;
			if (response == null) {
				Debug.LogWarningFormat("[HTTP] Response Error. {0}", e.Message);
				return;
			}
		}

		var responseStream = response.GetResponseStream();
        var responseDataStream = new StreamReader(responseStream);

		// The whole body is read before the streams are closed. The status comes from the response
		// object, so an error status recovered from the WebException takes the same path as a
		// success.
		var receiveText = responseDataStream.ReadToEnd();
		var statusCode = (int)response.StatusCode;
		
		// STOP
		responseStream.Close();
		responseDataStream.Close();
		response.Close();

		Debug.LogFormat("[HTTP] Response: {0} -- {1}", statusCode, receiveText);

		// Decoding runs on the callback thread, and only the dispatching is moved to the main
		// thread, where listeners may touch Unity objects.
		if (statusCode >= 200 && statusCode < 300) {
			var messages = DecodeMessages(receiveText);

			Loom.RunOnMainThread(() => { 
				foreach (var m in messages) { MessageDispatcher.Dispatch(m.type,  m.data); }
			});

		} else {
			Debug.LogWarningFormat("[HTTP] Response Error.");
			return;
		}
    }
		

	private object[] EncodeMessages(MessageObj message)
	{
		var requestJson = JsonMapper.ToJson(new List<MessageObj>() { message });		
		var data = Encoding.UTF8.GetBytes(requestJson);		
		return new object[] { requestJson, data };
	}

	private MessageObj[] DecodeMessages(string text)
	{
		var packet = JsonMapper.ToObject(text);
		var messages = new List<MessageObj>();
		// Each node counts only when its JSON text contains "type" and "data" as substrings. Its
		// data becomes a typed object if the op code maps to a class, and otherwise stays
		// JsonData.
		foreach (JsonData node in packet) {
			var type = node.ToJson();
			if (type.Contains("type") && type.Contains("data"))
			{
				var message = new MessageObj();
				var messageOpCode = (string)node["type"];
				var messageJson = node["data"];
				var messageClass = TwoWayMessageMapping.ScMapping.GetMessageClass(messageOpCode);

				message.type = messageOpCode;
				message.data = messageJson;

				if (messageClass != null)
				{
					var messageObj = LitJson.JsonMapper.ToObject(messageJson.ToJson(), messageClass);
					message.data = messageObj;
				}
				else {
					Debug.LogWarningFormat("[HTTP] Not found sc messageClass opCode = {0}", messageOpCode);
				}

				messages.Add(message);
			}
		}

		return messages.ToArray();
	}

}
