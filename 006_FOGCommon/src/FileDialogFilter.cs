namespace FOG.Common
{
    /// <summary>
    /// One entry of a file dialog filter: a file type name and its extension (with or without the
    /// leading dot).
    /// </summary>
    public sealed class FileDialogFilter
    {
        public FileDialogFilter(string name, string extension)
        {
            Name = name;
            Extension = extension;
        }

        public string Name { get; private set; }

        public string Extension { get; private set; }
    }
}
