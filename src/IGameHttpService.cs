/*
 * Declares a game HTTP service that sends one untyped message or payload object per call.
 */
using System;


public interface IGameHttpService
{
	void SendMessage(System.Object messageOrPayload);
}
