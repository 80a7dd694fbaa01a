/*
 * Keeps a one-to-one map between op code strings and message types in two dictionaries that stay
 * in step. AddMapping ignores null arguments and rejects, with a warning, any op code or type
 * already present, so the first registration wins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageMapping {

	private IDictionary<string, Type> _opCodeKeyMap = new Dictionary<string, Type>();
	private IDictionary<Type, string> _classKeyMap = new Dictionary<Type, string>();

	public void AddMapping(string opCode, Type messageType)
	{
		if (opCode == null || messageType == null)
			return;

		if (_opCodeKeyMap.ContainsKey(opCode))
		{
			Debug.LogWarningFormat("[MessageMapping] AddMapping opCode exists: {0}",  opCode);
			return;
		}

		if (_classKeyMap.ContainsKey(messageType))
		{
			Debug.LogWarningFormat("[MessageMapping] AddMapping messageType exists: {0}",  messageType);
			return;
		}

		_opCodeKeyMap.Add(opCode, messageType);
		_classKeyMap.Add(messageType, opCode);
	}

	public string GetMessageOpCode(Type messageClass)
	{
		if (_classKeyMap.ContainsKey(messageClass)) {
			return _classKeyMap[messageClass];
		}
		return null;
	}

	public Type GetMessageClass(string opCode)
	{
		// Both lookups return null when nothing is mapped. A null op code throws from ContainsKey.
		if (_opCodeKeyMap.ContainsKey(opCode))
		{
			return _opCodeKeyMap[opCode];
		}
		return null;
	}

	public void dump()
	{
	}
}
