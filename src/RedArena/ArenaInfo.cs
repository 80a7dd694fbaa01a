/*
 * Wraps a server arena payload and turns its target, defense and attack entry lists into
 * ArenaMemberInfo wrappers once, at construction. ArenaMemberInfo exposes an entry's id and a
 * hexadecimal form of its user id, and ArenaInfo parses the ticket-ready time string into a
 * DateTime.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace RedArena
{
    public class ArenaInfo
    {
        private PsArena _source;
        private List<ArenaMemberInfo> _targetUsers;
        private List<ArenaMemberInfo> _defenseRecords;
        private List<ArenaMemberInfo> _attackRecords;

        /// <summary>
        /// The source itself must not be null, but each of its three lists may be; a null list
        /// becomes an empty one, so the list properties never return null.
        /// </summary>
        public ArenaInfo(PsArena source)
        {
            _source = source;

            _targetUsers = ConvertMember(source.targetUsers);
            _defenseRecords = ConvertMember(source.defenseRecords);
            _attackRecords = ConvertMember(source.attackRecords);
        }

        public PsArena source
        {
            get
            {
                return _source;
            }
        }

        public List<ArenaMemberInfo> targetUsers
        {
            get
            {
                return _targetUsers;
            }
        }

        public List<ArenaMemberInfo> defenseRecords
        {
            get
            {
                return _defenseRecords;
            }
        }

        public List<ArenaMemberInfo> attackRecords
        {
            get
            {
                return _attackRecords;
            }
        }

        /// <summary>
        /// The string must match the exact pattern and is parsed with the current culture; on a
        /// mismatch or null input TryParseExact fails and the result is DateTime.MinValue.
        /// </summary>
        public DateTime addTicketReadyDate
        {
            get
            {
                DateTime newTime = DateTime.MinValue;
                //yyyy-MM-dd HH:mm:ss
                DateTime.TryParseExact(_source.addTicketReadyTime, "yyyy-MM-dd HH:mm:ss", null, DateTimeStyles.None, out newTime);
                return newTime;
            }
        }

        /// <summary>
        /// Builds a new list in source order, with one wrapper per entry.
        /// </summary>
        private List<ArenaMemberInfo> ConvertMember(List<PsArenaRecordEntry> sources)
        {
            if (sources == null)
            {
                return new List<ArenaMemberInfo>(0);
            }
            List<ArenaMemberInfo> entries = new List<ArenaMemberInfo>();
            foreach (PsArenaRecordEntry item in sources)
            {
                entries.Add(new ArenaMemberInfo(item));
            }
            return entries;
        }
    }
    public class ArenaMemberInfo
    {
        private PsArenaRecordEntry _source;

        public ArenaMemberInfo(PsArenaRecordEntry source)
        {
            _source = source;
        }

        /// <summary>
        /// Formats the user id in lowercase base 16, so 255 becomes ff.
        /// </summary>
        public string displayUsername
        {
            get
            {
                return Convert.ToString(_source.userId, 16);
            }
        }

        public PsArenaRecordEntry source
        {
            get
            {
                return _source;
            }
        }

        public string id
        {
            get
            {
                return source.id;
            }
        }
    }
}
