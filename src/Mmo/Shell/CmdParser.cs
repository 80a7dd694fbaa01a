/*
 * Turns a raw input line into a Cmd. Tokens from CmdLexer are collected until it returns null. The
 * first token becomes the name and the rest go through ParseArguments.
 */
using System;
using System.Collections.Generic;

namespace Mmo.Shell
{
    public class CmdParser
    {
        private readonly string shortOptionPrefix = "-";
        private readonly string longOptionPrefix = "--";
        private readonly string longOptionDelimiter = "=";

        public Cmd Parse(string input)
        {
            if (input == null)
            {
                throw new NullReferenceException("input null");
            }
            CmdLexer lexer = new CmdLexer(input);
            List<string> items = new List<string>();
            string ident;
            while (true)
            {
                ident = lexer.NextIdent();
                if (ident == null)
                {
                    break;
                }
                items.Add(ident);
            }

            // A blank line yields no tokens and a null Cmd, which the shell treats as no input.
            if (items.Count == 0)
            {
                return null;
            }

            string name = items[0];
            List<string> arguments = items.GetRange(1, items.Count - 1);
            CmdArguments cmdArguments = ParseArguments(arguments);
            return new Cmd(input, name, cmdArguments);
        }

        private CmdArguments ParseArguments(List<string> items)
        {
            List<string> arguments = new List<string>();
            foreach (string arg in items)
            {
                // Option tokens are dropped rather than parsed. Any token starting with "-", which
                // includes those starting with "--", is skipped, so give -v 10 --all leaves the
                // single argument 10.
                if (!arg.StartsWith(longOptionPrefix) && !arg.StartsWith(shortOptionPrefix))
                {
                    arguments.Add(arg);
                }
            }

            return new CmdArguments(arguments);
        }
    }
}
