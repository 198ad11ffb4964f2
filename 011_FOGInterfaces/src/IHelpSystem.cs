/*
 * Help system with an initialization call, a content view and topic display by help code.
 */
namespace FOG.Interfaces
{
    public interface IHelpSystem
    {
        void Initialize();
        void ShowContent();
        void ShowTopic(FogHelpCodes topicId);
    }
}
