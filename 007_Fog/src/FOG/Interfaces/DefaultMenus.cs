namespace FOG.Interfaces
{
    /// <summary>
    /// Names of the menus a project structure answers through <see cref="IFogStructure.GetMenu"/>.
    /// </summary>
    public static class DefaultMenus
    {
        /// <summary>
        /// The project's top-level menu.
        /// </summary>
        public const string TOP_LEVEL = "TopLevel";
    }
}
