using System;
using System.Reflection;
using UnityEngine;
using System.Collections.Generic;

using Mmo;

namespace Mmo.Shell
{
    /// Central class holding a shell session.
    public class Shell
    {
        /// <summary>
        /// Sentinel that tells no-input apart from a command that really returned null.
        /// </summary>
        public static readonly object NoInput = new object();

        private IDictionary<string, MethodTarget> methodTargets = new Dictionary<string, MethodTarget>();

        /// <summary>
        /// Must be set before Initialize, or the shell ends up with no commands.
        /// </summary>
        public MethodTargetRegistrar Registrar { set; get; }

        /// Initializes the shell object with the built-in commands and user defined commands
        public void Initialize()
        {
            // Each call to Initialize subscribes again, so calling it twice runs every command
            // twice.
            DebugLogView.GmCommandReceived += OnInput;
            ConfigurableCommandRegistry helper = new ConfigurableCommandRegistry();

            if (Registrar != null)
            {
                Registrar.Invoke(helper);
            }

            // Replaces the current table wholesale; commands registered earlier are lost.
            methodTargets = helper.ListCommands;
        }

        public void OnInput(string input)
        {
            object value = Evaluate(input);
            if (value == NoInput)
            {
                Debug.Log(string.Format("[Shell] Evaluate no input."));
                return;
            }

            // A thrown exception comes back as the value, so it is logged here instead of being
            // raised.
            Exception e = value as Exception;
            if (e != null)
            {
                Debug.Log(string.Format("[Shell] Evaluate cmd error {0}.", e.Message));
                return;
            }
			
            Debug.Log(string.Format("[Shell] Evaluate {0}.", value));
        }

        /*
         * Evaluates the input and returns its result. input is checked for being a command and executed if possible.
         *
         * input the command to be executed may be empty or <tt>null</tt>
         * Returns the result of the command execution, NoInput if the command was not found or
         * an Exception if the command failed.
         */
        private object Evaluate(string input)
        {
            if (input == null)
            {
                return NoInput;
            }

            CmdParser parser = new CmdParser();
            Cmd cmd = parser.Parse(input);
            if (cmd == null)
            {
                return NoInput;
            }

            if (!this.methodTargets.ContainsKey(cmd.Name))
            {
                // An unknown name is reported as NoInput, the same as blank input.
                Debug.Log(string.Format("[Shell] Not found cmd handler {0} -- {1}", cmd.Name, input));
                return NoInput;
            }

            MethodTarget target = this.methodTargets[cmd.Name];
            object result;
            try
            {
				MethodInfo method = target.Method;

                object[] args = ResolveArgs(method, cmd);

				// Exceptions thrown by the command arrive wrapped in TargetInvocationException, so
				// the logged message is the wrapper's.
				result = method.Invoke(target.Bean, args);


            } catch (Exception e)
            {
                Debug.LogError(string.Format("[Shell] Invoke Error {0}", e));
                return e;
            }
            return result;
        }

        private object[] ResolveArgs(MethodInfo method, Cmd cmd)
        {
            ParameterInfo[] ps = method.GetParameters();
            // Parameters with no argument, or whose conversion fails, stay null; a value-type
            // parameter left null makes Invoke throw.
            object[] args = new object[ps.Length];
			for (int i = 0; i < args.Length; i++)
			{
				ParameterInfo parameter = ps[i];
                if (cmd.Arguments.Has(i)) {
                    try
                    {
                        // Arguments map to parameters by position only; extra arguments are
                        // ignored.
                        args[i] = ConvertUtils.ConvertTo(cmd.Arguments.Get(i), parameter.ParameterType);
                    } catch (Exception e)
                    {
                        Debug.LogError(string.Format("[Shell] Parse Arg Error {0}", e));
                    }
				}
            }
            return args;
        }
    }
}
