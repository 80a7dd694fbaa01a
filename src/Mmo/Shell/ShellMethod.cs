/*
 * Marks a shell command method; an empty Key falls back to the method name.
 */
using System;

namespace Mmo.Shell
{
    public class ShellMethod : System.Attribute
    {
        public string Key { set; get; }

        public ShellMethod()
        {
        }

        public ShellMethod(string key)
        {
            Key = key;
        }
    }
}
