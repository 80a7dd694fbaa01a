/*
 * Closes SerializableDictionary over long keys and string values, giving Unity a concrete type to
 * serialize.
 */
using System;
using com.bribevex.Common;

namespace com.bribevex
{
    [System.Serializable]
    public class ChatPrivateSerializableDictionary : SerializableDictionary<long, String> {}
}
