/*
 * Turns an outgoing payload into a MessageObj tagged with the op code mapped to its class, and
 * hands it to the private SendMessage overload. DoSendRequest is a coroutine that posts one
 * encoded message with UnityWebRequest. It turns the JSON reply into MessageObj entries through
 * the server-to-client mapping and dispatches each on the named message dispatcher, keyed by its
 * type.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using strange.framework.api;
using strange.extensions.injector.api;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using LitJson;

public class GameHttpService : IGameHttpService
{
	private string _serviceUrl;
	private MonoBehaviour _rootView;

	[Inject(ContextKeys.CONTEXT_VIEW)]
	public GameObject ContextView { get; set; }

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
	public void Initialize() { 
	}

	public void SendMessage(object messageOrPayload)
	{
		// A null payload is ignored without any log.
		if (messageOrPayload == null) {
			return;
		}

		var messageClass = messageOrPayload.GetType();
		// The client-to-server table is keyed by the payload's exact runtime type, so a subclass
		// of a mapped class gets no op code and is dropped with a warning.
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
	}

	[Obsolete]
	private IEnumerator DoSendRequest(MessageObj messageData)
	{
		var accessToken = AccessTokenHolder.AccessToken;
		// The access token and the op code travel in the query string, and the message list goes
		// in the body.
		var url = string.Format("{0}?accessToken={1}&msgtype={2}", _serviceUrl, accessToken, messageData.type);
		var encoded = EncodeMessages(messageData);
		var jsonString = encoded[0];
		var data = (byte[]) encoded[1];
		
		Debug.LogFormat("[HTTP] Request: {0} -- {1}", _serviceUrl, jsonString);
		
		// Put attaches the raw bytes as the upload body. Changing the method to POST afterwards
		// keeps that body while sending a POST request.
		var httpRequest = UnityWebRequest.Put(url, data);
		httpRequest.method = UnityWebRequest.kHttpVerbPOST;

		yield return httpRequest.Send();
		
		if (httpRequest.isHttpError) {
			Debug.LogError(httpRequest.error);
		}
		
		var statusCode = httpRequest.responseCode;
		var receiveText = httpRequest.downloadHandler.text;
		
		Debug.LogFormat("[HTTP] Response: {0} -- {1}", statusCode, receiveText);
		
		// A status outside 200–299 is only logged and does not stop the body from being decoded
		// below.
		if (!(statusCode >= 200 && statusCode < 300)) {
			Debug.LogWarningFormat("[HTTP] Response Error.");
		}

		if (receiveText != "") {
			Debug.LogWarningFormat("[HTTP] Response Error.");

			var messages = DecodeMessages(receiveText);
			foreach (var m in messages) { 
				MessageDispatcher.Dispatch(m.type,  m.data); 
			}
		}

	}

	private object[] EncodeMessages(MessageObj message)
	{
		// The single message is wrapped in a list, so the body is a one-element JSON array. The
		// JSON string and its UTF-8 bytes are returned together in an object array and cast back
		// by the caller.
		var requestJson = JsonMapper.ToJson(new List<MessageObj>() { message });		
		var data = Encoding.UTF8.GetBytes(requestJson);		
		return new object[] { requestJson, data };
	}

	private MessageObj[] DecodeMessages(string text)
	{
		var packet = JsonMapper.ToObject(text);
		var messages = new List<MessageObj>();
		// A reply node is kept only if its serialized JSON contains the substrings "type" and
		// "data" anywhere in its text, which is a text match rather than a key check.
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

				// Without a mapped class the raw JsonData remains as data, so listeners receive
				// either a typed object or JsonData.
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
