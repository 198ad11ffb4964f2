using FOG.Interfaces;

namespace FOG.GraphControls
{
    /// <summary>
    /// Changes of the profile were accepted or declined; the names of the commands that made them.
    /// </summary>
    public delegate void OnChangeEvents(string commandNames);

    /// <summary>
    /// The element with the id is to be edited.
    /// </summary>
    public delegate void OnEditObject(string id);

    /// <summary>
    /// The picture on the drawing surface changed.
    /// </summary>
    public delegate void OnChangePicture();

    /// <summary>
    /// The selected elements of the profile.
    /// </summary>
    public delegate void OnSelectObject(IFOGLongitudinalSectionContent sectionObject);
}
