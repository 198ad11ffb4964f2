namespace FOG.Interfaces
{
    /// <summary>
    /// Creates the constructor intersecting a catchment class with a runoff source class.
    /// </summary>
    public interface ICatchmentIntersectionConstructorFactory
    {
        IQuickIntersectionClassConstructor CreateIntersectionConstructor(IFogElement catchmentElement, IFogElement runoffSourceElement, IFogProgressBar progressBar);
    }
}
