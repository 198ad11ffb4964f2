namespace FOG.Common.Controls
{
    /// <summary>
    /// The file path of a FilePathControl changed.
    /// </summary>
    public delegate void FilePathChanged(string filePath);
}
