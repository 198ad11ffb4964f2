/*
 * Carries an optional message from map selection processing, shown only when not empty.
 */
namespace FOG.Project.Objects
{
    using FOG.Interfaces;

    public class FogObjectMapSelectionProcessorResult : IFogObjectMapSelectionProcessorResult
    {
        public string Message { get; set; }

        /// <summary>
        /// False for both a null and an empty Message.
        /// </summary>
        public bool ShowMessage
        {
            get
            {
                return string.IsNullOrEmpty(Message) == false;
            }
        }
    }
}
