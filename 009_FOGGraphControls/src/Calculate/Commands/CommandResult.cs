/*
 * Collects the outcome of one command: a success flag that starts true and becomes false on the
 * first error, plus a set of distinct messages that Show presents as either an information or an
 * error box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.GraphControls.Calculate.Commands
{
    class CommandResult : ICommandResult
    {
        public CommandResult()
        {
            Success = true;
        }
        /// <summary>
        /// Messages are compared case-insensitively under the current culture, so a repeated
        /// message is stored once. HashSet enumeration order is not guaranteed, so Message may not
        /// list them in the order they were added.
        /// </summary>
        private readonly HashSet<string> m_messages = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

        public string CommandName { get; set; }

        public string Message
        {
            get
            {
                var messages = new StringBuilder();
                foreach (string str in m_messages)
                {
                    messages.AppendLine(str);
                }
                return messages.ToString();
            }
        }

        public void Show(IWin32Window parent)
        {
            string message;
            // With no messages nothing is shown, even when Success is false.
            if (!string.IsNullOrEmpty(message = Message))
            {
                if (Success)
                {
                    CommonUtils.ShowInfoMessage(parent, message);
                }
                else
                {
                    CommonUtils.ShowErrorMessage(parent, message);
                }
            }
        }

        public bool Success { get; set; }

        public void AddIfNotReported(string message, bool error)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            if (error)
            {
                Success = false;
            }
            // An empty message with error set still fails the result but adds no text.
            if (message.Length > 0)
            {
                m_messages.Add(message);
            }
        }
    }
}
