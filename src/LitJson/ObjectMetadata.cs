/*
 * Holds the mapping data for one type: its element type, whether it acts as a dictionary, and its
 * property map keyed by name. All three are plain settable fields.
 */
using System;
using System.Collections.Generic;
namespace LitJson
{
	internal struct ObjectMetadata
	{
		private Type element_type;
		private bool is_dictionary;
		private IDictionary<string, PropertyMetadata> properties;
		public Type ElementType
		{
			get
			{
				// An unset element type falls back to JsonData.
				if (this.element_type == null)
				{
					return typeof(JsonData);
				}
				return this.element_type;
			}
			set
			{
				this.element_type = value;
			}
		}
		public bool IsDictionary
		{
			get
			{
				return this.is_dictionary;
			}
			set
			{
				this.is_dictionary = value;
			}
		}
		public IDictionary<string, PropertyMetadata> Properties
		{
			get
			{
				return this.properties;
			}
			set
			{
				this.properties = value;
			}
		}
	}
}
