/*
 * Shows a compiled help file found under the installation path stored in the global properties,
 * joined with the HelpFileSubpath a subclass supplies. Initialize resolves the path and must run
 * after HelpFileSubpath is set. ShowTopic and ShowContent throw InvalidOperationException while
 * the path is empty or the file is missing. Subclasses map topic codes to numeric ids, and a
 * negative id falls back to the table of contents.
 */
using FOG.Common.Properties;
using FOG.Interfaces;
using System;
using System.IO;
using System.Windows.Forms;

namespace FOG.Project
{
    /// <summary>
    /// Shows topics of a compiled help file located in the product installation folder
    /// </summary>
    public abstract class HelpSystem : IHelpSystem
    {
        readonly IFogConfigurationManager m_configurationManager;

        protected abstract int GetTopicIdByCode(FogHelpCodes topicCode);

        protected HelpSystem(IFogConfigurationManager configurationManager)
        {
            this.m_configurationManager = configurationManager;
        }

        #region IHelpSystem Members
        /// <summary>
        /// Some help resource
        /// </summary>
        protected string HelpFileSubpath { get; set; }

        public void Initialize()
        {
            this.HelpFilePath = this.GetHelpFilePath();
        }

        private string GetHelpFilePath()
        {
            string productInstallPath = this.GetProductInstallationPath();
            // Path.Combine throws ArgumentNullException if HelpFileSubpath is still null.
            return Path.Combine(productInstallPath, this.HelpFileSubpath);
        }

        protected string HelpFilePath
        {
            get;
            set;
        }
        /// <summary>
        /// Shows help of the current topic
        /// </summary>
        /// <param name="topicCode"></param>
        public void ShowTopic(FogHelpCodes topicCode)
        {
            this.ValidateHelpFile();

            int topicId = this.GetTopicIdByCode(topicCode);
            // For example, an id of -1 shows the table of contents instead of a topic.
            if (topicId >= 0)
            {
                Help.ShowHelp(null, this.HelpFilePath, HelpNavigator.TopicId, topicId.ToString());
            }
            else
            {
                this.ShowContent();
            }
        }
        /// <summary>
        /// Shows content of the help file
        /// </summary>
        public void ShowContent()
        {
            this.ValidateHelpFile();
            Help.ShowHelp(null, this.HelpFilePath, HelpNavigator.TableOfContents, "");
        }

        private void ValidateHelpFile()
        {
            // Checked on every call, so a help file removed after Initialize is still reported.
            if (string.IsNullOrEmpty(this.HelpFilePath) || !File.Exists(this.HelpFilePath))
            {
                throw new System.InvalidOperationException(
                    string.Format(Resources.CANT_FIND_HELP_FILE_TEMPLATE, this.HelpFilePath));
            }
        }
        #endregion
        /// <summary>
        /// Gets install path from global properties
        /// </summary>
        /// <returns></returns>
        private string GetProductInstallationPath()
        {
            object installPath = this.m_configurationManager.GlobalProperties.Get("Install path");

            // A missing value throws an error naming the application.
            if (installPath == null)
            {
                throw new System.Exception(string.Format(Resources.PRODUCT_IS_NOT_INSTALLED_OR_NO_REGISTRY_VALUES, 
                    this.m_configurationManager.Extension.ApplicationDescription.ApplicationName));
            }

            // A stored value that is not a string throws InvalidCastException here.
            return (string)installPath;
        }
    }

   
}
