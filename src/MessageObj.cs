/*
 * Envelope pairing an op code in type with its payload object.
 */
using UnityEngine;

public class MessageObj
{
	public string type {get; set; }
	public object data { get; set; }
}
