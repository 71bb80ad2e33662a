/*
 * Wraps the Visual Studio automation object: OnConnect registers with the host each command
 * gathered so far by AddCommand, and the host's later status queries and runs find their actions
 * by full name. OnConnect must come first for the document members to have a dte to use.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;

namespace VSIntegration
{
    public class VisualStudioIDE
    {
        private readonly List<(string Name, string Text, Action Run)> commands = new List<(string, string, Action)>();
        private DTE2 dte;
        private string commandPrefix;

        public string ActiveDocumentPath => dte.ActiveDocument.FullName;

        public string SelectedText => ((TextSelection)dte.ActiveDocument.Selection).Text;

        public void AddCommand(string name, string text, Action run)
        {
            commands.Add((name, text, run));
        }

        public void OnConnect(DTE2 application, AddIn addIn, string prefix)
        {
            dte = application;
            commandPrefix = prefix;
            foreach (var command in commands)
            {
                object[] contextGuids = { };
                // The command text serves as both button text and tooltip, and the empty array
                // gives no UI context GUIDs.
                dte.Commands.AddNamedCommand(addIn, command.Name, command.Text, command.Text, true, 0, ref contextGuids, 0);
            }
        }

        public void OnQueryStatus(string commandName, ref vsCommandStatus status)
        {
            // For an unknown name, status keeps whatever value the caller passed in.
            if (Find(commandName) != null)
            {
                status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
            }
        }

        public void OnExec(string commandName)
        {
            Find(commandName)?.Invoke();
        }

        /// Takes a zero-based offset; the host counts from 1.
        public void MoveCaretTo(int offset)
        {
            ((TextSelection)dte.ActiveDocument.Selection).MoveToAbsoluteOffset(offset + 1);
        }

        /// <summary>
        /// A full name is prefix, dot and name, as in FortranCodeNavAddIn.Connect.GoToDefinition;
        /// with no match, Find yields the default tuple, whose null Run makes OnExec do nothing.
        /// </summary>
        private Action Find(string commandName) => commands.Find(c => commandPrefix + "." + c.Name == commandName).Run;
    }
}
