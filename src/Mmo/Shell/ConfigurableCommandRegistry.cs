/*
 * Collects shell commands by name before a Shell takes them over. Shell.Initialize reads
 * ListCommands, which returns the live dictionary rather than a copy.
 */
using System;
using System.Collections.Generic;

namespace Mmo.Shell
{
    public class ConfigurableCommandRegistry
    {
        private IDictionary<string, MethodTarget> commands =
            new Dictionary<string, MethodTarget>();

        /// Return the map of command targets keyed by their names.
        public IDictionary<string, MethodTarget> ListCommands
        {
            get
            {
                return this.commands;
            }
        }

        //
        // Command Registration
        //
        public void Register(string name, MethodTarget target)
        {
            // A duplicate name throws an ArgumentException naming both targets and keeps the first
            // registration in place.
            if (this.commands.ContainsKey(name))
            {
                MethodTarget oldTarget = this.commands[name];
                throw new System.ArgumentException(string.Format(
                    "Illegal registration for command '{0}': Attempt to register both '{1}' and '{2}'", name, target, oldTarget));
            }

            this.commands[name] = target;
        }
    }
}
