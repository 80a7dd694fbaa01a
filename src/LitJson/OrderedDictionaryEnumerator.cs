/*
 * Adapts a generic enumerator of string-to-JsonData pairs to the non-generic IDictionaryEnumerator
 * interface. MoveNext and Reset pass straight through, and each current pair is converted when it
 * is asked for.
 */
using System.Collections;
using System.Collections.Generic;
namespace LitJson
{
	internal class OrderedDictionaryEnumerator : IDictionaryEnumerator, IEnumerator
	{
		private IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;
		public object Current
		{
			get
			{
				return this.Entry;
			}
		}
		public DictionaryEntry Entry
		{
			get
			{
				// Reads the current pair once and packs it into a new DictionaryEntry, so each
				// call to Current or Entry builds a fresh entry.
				KeyValuePair<string, JsonData> current = this.list_enumerator.Current;
				return new DictionaryEntry(current.Key, current.Value);
			}
		}
		public object Key
		{
			get
			{
				return this.list_enumerator.Current.Key;
			}
		}
		public object Value
		{
			get
			{
				return this.list_enumerator.Current.Value;
			}
		}
		public OrderedDictionaryEnumerator(IEnumerator<KeyValuePair<string, JsonData>> enumerator)
		{
			this.list_enumerator = enumerator;
		}
		public bool MoveNext()
		{
			return this.list_enumerator.MoveNext();
		}
		public void Reset()
		{
			this.list_enumerator.Reset();
		}
	}
}
