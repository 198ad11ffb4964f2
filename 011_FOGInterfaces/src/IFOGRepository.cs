using System.IO;

namespace FOG.Interfaces
{
  /// <summary>
  /// Hi level operation layer. Was an mxd-association older.
  /// </summary>
  public interface IFOGRepository
  {
    /// <summary>
    /// Возвращает истину, если имя или идентификатор открытых проектов совпадает с искомым
    /// </summary>
    /// <param name="project"></param>
    /// <returns></returns>
    bool Contains(ICalveNia project);

    /// <summary>
    /// Возвращает истину, если полное имя MXD-файла совпадает с проектом, уже загруженным в текущую сессию
    /// </summary>
    /// <param name="mxdFileName"></param>
    /// <returns></returns>
    bool Contains(string mxdFileName);

    /// <summary>
    /// True when the repository is a workspace instead of a single project.
    /// </summary>
    bool IsWorkspace { get;  }
    IFogConfigurationManager ConfigurationManager { get; }
    /// <summary>
    /// Разово хранит количество открытых проектов
    /// </summary>
    int ProjectsCount { get; }
    /// <summary>
    /// Проект, с которым работаем в данный момент
    /// </summary>
    ICalveNia CurrentProject { get; }
    /// <summary>
    /// Вызывает коллбэк, который должен открывать проект
    /// </summary>
    /// <param name="project"></param>
    void OpenProject(ICalveNia project);

    /// <summary>
    /// Получить один из кэшированых проектов
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    ICalveNia GetProject(int index);
    
    /// <summary>
    /// Загружает проект из указанного полного пути файла карты
    /// </summary>
    /// <param name="mxdFileName"></param>
    /// <returns></returns>
    void LoadProject(string mxdFileName);
    
    /// <summary>
    /// Удалить проект из склада
    /// </summary>
    /// <param name="project"></param>
    void DeleteProject(ICalveNia project);

    /// <summary>
    /// Removes the project from the list of known projects.
    /// </summary>
    void RemoveProjectFromProjectList(ICalveNia project);
  }

  /// <summary>
  /// Repository kept on a server folder, with mapping between local and server paths.
  /// </summary>
  public interface IFOGServerRepository : IFOGRepository
  {
    DirectoryInfo ServerDir { get; }
    bool CanUploadProject(ICalveNia testProject);
    /// <summary>
    /// Version of the project copy on the server.
    /// </summary>
    string ServerProjectVersion(ICalveNia testProject);
    /// <summary>
    /// Поиск индекса проукта
    /// </summary>
    int GetProjectIndex(ICalveNia testProject);
    /// <summary>
    /// Index of the project whose map document is at the given path.
    /// </summary>
    int GetProjectIndex(string mxdFilePath);
    /// <summary>
    /// Поиск проекта по идентификатору
    /// </summary>
    /// <param name="mxdFilePath"></param>
    /// <returns></returns>
    ICalveNia GetProject(string mxdFilePath);
    /// <summary>
    /// Reloads the server workspace from the folder and path given.
    /// </summary>
    bool ReloadServerWorkspace(DirectoryInfo serverDir, string workspacePath);
    /// <summary>
    /// True when a project with the same path and model name is on the server.
    /// </summary>
    bool ContainsByTheSamePath(ICalveNia testProject, string newModelName);
    /// <summary>
    /// True when both projects carry the same GUID.
    /// </summary>
    bool EqualGUIDs(ICalveNia testProject1, ICalveNia testProject2);
    /// <summary>
    /// Converts between server and local project paths.
    /// </summary>
    string GetLocalPathFromServerProject(ICalveNia serverProject);
    string GetServerPathFromLocalProject(ICalveNia testProject, string newModelName);
  }
}
