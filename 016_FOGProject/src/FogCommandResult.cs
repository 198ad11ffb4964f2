/*
 * Collects messages from a command run and later shows them together in one dialog. Callers add
 * text through AddIfNotReported, which can also clear the success flag. Message joins the stored
 * text, and Show picks an information or an error box from Success. Only the setter can make
 * Success true, so the caller sets it before any errors are reported.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project
{
    public class FogCommandResult : ICommandResult
    {
        /// <summary>
        /// Case-insensitive set under the current culture, so "Error" and "error" are kept once and
        /// a repeated message is never reported twice.
        /// </summary>
        private readonly HashSet<string> m_messages = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

        public FogCommandResult()
        { }

        #region ICommandResult

        public void AddIfNotReported(string message, bool error = false)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            // An error clears Success even when the message is empty, so a failure can be recorded
            // without any text.
            if (error)
                Success = false;

            // Empty strings are not stored, so they never add a blank line to Message.
            if (message.Length > 0)
                m_messages.Add(message);
        }

        /// <summary>
        /// Command name.
        /// </summary>
        public string CommandName { get; set; }
        
        /// <summary>
        /// Message collection.
        /// </summary>
        public string Message
        {
            get 
            {
                var sb = new StringBuilder();

                foreach(var m in m_messages) 
                {
                    sb.AppendLine(m);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Flag shows whether the skill finished his work successfully.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Show the message.
        /// </summary>
        /// <param name="parent">Parent window.</param>
        public void Show(IWin32Window parent)
        {
            var message = Message;
            // Nothing is shown when no messages were added, whatever the value of Success.
            if (!string.IsNullOrEmpty(message))
            {
                if (Success)
                    CommonUtils.ShowInfoMessage(parent, message);
                else
                    CommonUtils.ShowErrorMessage(parent, message);
            }
        }

        #endregion ICommandResult
    }
}
