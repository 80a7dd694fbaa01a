/*
 * Mutable carrier for a query's sort, offset, row count and criteria object; each property is a
 * plain wrapper over its field.
 */
using System;

namespace Mmo.Data
{

	/**
	 * Query carrier object holding sort, paging and criteria.
	 */
	public class KeyValueQuery {


		private Sort _sort;
		/// <summary>
		/// -1 for offset and rows is the value before either is set; sort and criteria start null.
		/// </summary>
		private long _offset = -1L;
		private int _rows = -1;
		private Object _criteria;

		public Sort sort {
            get { return _sort; }
            set { _sort = value; }
        }

		public long offset { 
			
			get {

				return _offset;
            }
			
			set
            {
				_offset = value;
            }
        }
		public int rows {
            get
            {
                return _rows;
            }
            set
            {
				_rows = value;
            }
        }

		public Object criteria {
            get {

				return _criteria;
			}
            set
            {
				_criteria = value;
            }
        }
	}
}
