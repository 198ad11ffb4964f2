namespace FOG.GraphControls
{
    /// <summary>
    /// Events of the longitudinal profile dialog: changes accepted or declined, an element to
    /// edit, a new picture on the surface, a new selection.
    /// </summary>
    public interface ILongitudalProfileDialogEvents
    {
        event OnChangeEvents OnChangeAccept;

        event OnChangeEvents OnChangeDecline;

        event OnEditObject OnEditPipe;

        event OnEditObject OnEditManhole;

        event OnChangePicture OnChangeSurfacePicture;

        event OnSelectObject OnSelectObjects;
    }
}
