/*
 * Event data that carries one command string, set once in the constructor and readable through the
 * Command property.
 */
using System;
using System.Windows.Forms;

namespace Cymevio.Common.Shell
{
    public class CommandEnteredEventArgs : EventArgs
    {
        private string commandValue;

        public CommandEnteredEventArgs(string command)
        {
            Command = command;
        }

        public string Command
        {
            get { return commandValue; }
            private set { commandValue = value; }
        }
    }

}
