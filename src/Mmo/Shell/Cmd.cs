/*
 * Holds one parsed shell command: the raw input text, the command name and its positional
 * arguments. CmdArguments wraps the argument list. Callers test an index with Has before reading
 * it with Get, because Get throws on any index outside the list.
 */
using System.Collections.Generic;
using Mmo;

namespace Mmo.Shell
{
    public class Cmd
    {
        public string Text;
        public string Name;
        public CmdArguments Arguments;
        public Cmd(string text, string name, CmdArguments arguments)
        {
            this.Text = text;
            this.Name = name;
            this.Arguments = arguments;
        }
    }

    public class CmdArguments
    {
        private List<string> _items;

        public CmdArguments(List<string> items)
        {
            _items = items;
        }

        public string Get(int index)
        {
            CheckIndex(index);
            return _items[index];
        }

        private void CheckIndex(int index)
        {
            if (index < 0 || index > _items.Count - 1)
            {
                throw new System.Exception("index error:" + index);
            }
        }

        public bool Has(int index)
        {
            return index > -1 && index < _items.Count;
        }

        /// <summary>
        /// The list is rendered through the sequence path of NullSafeToString, joined with a comma
        /// separator.
        /// </summary>
        public override string ToString()
        {
            return "[items=" + ObjectUtils.NullSafeToString(_items, true) + "]";
        }
    }
}
