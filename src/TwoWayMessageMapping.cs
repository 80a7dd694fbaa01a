/*
 * Holds two MessageMapping tables under the same op codes, one for client-to-server types and one
 * for server-to-client types. AddMapping fills both, and each table skips a null type.
 */
using System;
using UnityEngine;

public class TwoWayMessageMapping {
	
	private MessageMapping _csMapping = new MessageMapping();
	private MessageMapping _scMapping = new MessageMapping();

	public void AddMapping(string opCode, Type csMsgType, Type scMsgType)
	{
		_csMapping.AddMapping(opCode, csMsgType);
		_scMapping.AddMapping(opCode, scMsgType);
	}

	public MessageMapping CsMapping {
		get {
			return _csMapping;
		}
	}

	public MessageMapping ScMapping {
		get {
			return _scMapping;
		}
	}
}
