using System.Diagnostics.CodeAnalysis;
using System.IO;
using System;
using System.Security;

namespace FOG.Interfaces
{
    /// <summary>
    /// Creates, finds and checks the folder tree of city, model, site and computation catalogues.
    /// </summary>
    public interface IFOGFileSystem
    {
        #region - Свойства -
        /// <summary>
        /// Configuration manager used by the file system operations.
        /// </summary>
        IFogConfigurationManager ConfigurationManager { get; }
        #endregion

        #region - Методы ввода-вывода -
        /// <summary>
        /// Получить коллекцию всех городских каталогов (включая столичные и областные)
        ///  </summary>
        /// <param name="strRootPath">Корневой каталог</param>
        /// <returns>Массив городских папок</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        DirectoryInfo[] GetAllCityFolders(string strRootPath);

        /// <summary>
        /// Создать новый каталог для города в корневой директории,
        /// используется при конверировании Мaпинфо проекта
        /// </summary>
        /// <param name="pRootDir"></param>
        /// <param name="strNewFolderName">Имя директории Map Info с расширением *.cat</param>
		/// <exception cref="ArgumentNullException">pRootDir == null or strNewFolderName == null</exception>
		/// <exception cref="ArgumentException">
		/// strNewFolderName отсутствует.
		/// 
		/// По исходному коду вызывается <see cref="M:Delete"/>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// pRootDirectory.Length больше, чем определено в системе.
		/// 
		/// По исходному коду вызывается <see cref="Directory.GetDirectories(string, string)"/>
		/// </exception>
		/// <exception cref="IOException">
		/// Произошла ошибка операционной системы (например, задано имя несуществующего диска).
		/// 
		/// По исходному коду вызывается <see cref="Directory.GetDirectories(string, string)"/>
		/// </exception>
		/// <exception cref="NotSupportedException">pRootDirectory - неверное значение null.</exception>
		/// <exception cref="SecurityException">У вызывающего объекта отсутствует соответствующее разрешение.</exception>
		/// <exception cref="UnauthorizedAccessException">У вызывающего объекта отсутствует необходимое разрешение.</exception>
		/// <returns>Созданный каталог</returns>

		/// <summary>
		/// Создать директорию города в указанной директории
		/// </summary>
		/// <param name="directoryInfo">Каталог, в котором необходимо создать новый подкаталог</param>
		/// <param name="strNewFolderName">Имя создаваемого подкаталога</param>
		/// <returns>Созданный каталог</returns>

		/// <summary>
		/// Получить данные о расчётах в каталоге города
		/// </summary>
		/// <param name="pCityDir">Каталог, с которым работаем</param>
		/// <returns>Массив информации о расчётах в городе</returns>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        DirectoryInfo[] GetAllModelCatalogueFolders(DirectoryInfo pCityDir);
        /// <summary>
        /// Создать папку для модели
        /// </summary>
        /// <param name="strNewFolderName"></param>
		/// <exception cref="ArgumentNullException">pRootDir == null or strNewFolderName == null</exception>
		/// <exception cref="ArgumentException">
		/// strNewFolderName отсутствует.
		/// 
		/// По исходному коду вызывается <see cref="M:Delete"/>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// pRootDirectory.Length больше, чем определено в системе.
		/// 
		/// По исходному коду вызывается <see cref="Directory.GetDirectories(string, string)"/>
		/// </exception>
		/// <exception cref="IOException">
		/// Произошла ошибка операционной системы (например, задано имя несуществующего диска).
		/// 
		/// По исходному коду вызывается <see cref="Directory.GetDirectories(string, string)"/>
		/// </exception>
		/// <exception cref="NotSupportedException">pRootDirectory - неверное значение null.</exception>
		/// <exception cref="SecurityException">У вызывающего объекта отсутствует соответствующее разрешение.</exception>
		/// <exception cref="UnauthorizedAccessException">У вызывающего объекта отсутствует необходимое разрешение.</exception>
		/// <returns>Созданную папку</returns>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo CreateModelCatalogueFolder(DirectoryInfo pRootDir, string strNewFolderName);

        /// <summary>
        /// Создать папку для базы данных условий
        /// </summary>
        /// <param name="strNewFolderName"></param>
		/// <exception cref="ArgumentNullException">pRootDir == null or strNewFolderName == null</exception>
		/// <exception cref="ArgumentException">
		/// strNewFolderName отсутствует.
		/// 
		/// По исходному коду вызывается <see cref="M:Delete"/>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// pRootDirectory.Length больше, чем определено в системе.
		/// 
		/// По исходному коду вызывается <see cref="Directory.GetDirectories(string, string)"/>
		/// </exception>
		/// <exception cref="IOException">
		/// Произошла ошибка операционной системы (например, задано имя несуществующего диска).
		/// 
		/// По исходному коду вызывается <see cref="Directory.GetDirectories(string, string)"/>
		/// </exception>
		/// <exception cref="NotSupportedException">pRootDirectory - неверное значение null.</exception>
		/// <exception cref="SecurityException">У вызывающего объекта отсутствует соответствующее разрешение.</exception>
		/// <exception cref="UnauthorizedAccessException">У вызывающего объекта отсутствует необходимое разрешение.</exception>
		/// <returns>Созданную папку</returns>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo CreateSiteCatalogueFolder(DirectoryInfo pRootDir, string strNewFolderName);

		/// <summary>
		/// Создать папку для вычислений
		/// </summary>
		/// <param name="pRootDir"></param>
		/// <param name="strNewFolderName"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo CreateComputationCatalogueFolder(DirectoryInfo pRootDir, string strNewFolderName);

		/// <summary>
		/// Получить данные о базах данных условий в каталоге города
		/// </summary>
		/// <param name="pCityDir">Каталог, с которым работаем</param>
		/// <returns>Массив информации о базах данных условий в городе</returns>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        DirectoryInfo[] GetAllSiteCatalogueFolders(DirectoryInfo pCityDir);

		/// <summary>
		/// Lists computation catalogue folders inside a city folder.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		DirectoryInfo[] GetAllComputationCatalogueFolders(DirectoryInfo pCityDir);

        /// <summary>
        /// Получить данные о промежуточных каталогах для испольбзования в конструкторе MapInfo
        /// </summary>
        /// <param name="pRootDir">Каталог, с которым работаем</param>
        /// <param name="strSearchPattern">Паттерн подкаталогов</param>
        /// <returns>Массив информации о подкаталогах</returns>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        DirectoryInfo[] GetSubFolders(DirectoryInfo pRootDir, string strSearchPattern);

		/// <summary>
		/// Создать подкатегорию
		/// </summary>
		/// <param name="pRootDir">Каталог, в котором создаём</param>
		/// <param name="strNewFolderName">Новый подкаталог</param>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
        DirectoryInfo CreateSubFolder(DirectoryInfo pRootDir, string strNewFolderName);

		/// <summary>
		/// Создать каталог по его полному имени
		/// </summary>
		/// <param name="strFullNewFolderName">Полный путь и имя нового каталога</param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo CreateFolder(string strFullNewFolderName);
		/// <summary>
		/// Creates a site folder; createUrbanSiteGdb also creates its geodatabase.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo CreateSiteFolder(string strNewFolderName, bool createUrbanSiteGdb);

		/// <summary>
		/// Проверка согласованности для проектов
		/// </summary>
		/// <param name="pRootFolder"></param>
		/// <returns></returns>

		/// <summary>
		/// Checks a project from its map document path instead of from its folder.
		/// </summary>

		/// <summary>
		/// Returns true only when the site folder has the expected structure.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		bool IsSiteFolderConsistent(DirectoryInfo pRootFolder);

		/// <summary>
		/// Returns true only when the computation folder has the expected structure.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		bool IsComputationFolderConsistent(DirectoryInfo pRootFolder);
		#endregion
		#region - Методы открытия -
		/// <summary>
		/// The Get...FromFullPath methods walk up from a file path to the folder of the named
		/// level.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo GetCityFolderFromFullPath(string fullMxdPath);
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo GetModelCatalogueFolderFromFullPath(string fullMxdPath);
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo GetComputationCatalogueFolderFromFullPath(string fullPath);
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo GetComputationSubCatalogueFolderFromFullPath(string fullPath);
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo GetSiteCatalogueFolderFromFullPath(string fullPath);
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo GetSiteSubCatalogueFolderFromFullPath(string fullPath);
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo GetSiteFolderFromFullPath(string fullPath);
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		DirectoryInfo GetComputationFolderFromFullPath(string fullPath);
		#endregion

		/// <summary>
		/// Подтвердить действия по созданию каталога
		/// </summary>
		void AcceptDirectoryCreation();

		/// <summary>
		/// Отменить действия по созданию каталога
		/// </summary>
		void UndoDirectoryCreation();

		/// <summary>
		/// Creates the city directory under the root and returns its full path.
		/// </summary>
		string CreateCityDirectory(string rootDirectoryFullPath, string newDirectoryName);

		/// <summary>
		/// Creates the model database directory at the given location.
		/// </summary>
		DirectoryInfo CreateNewModelDatabaseDirectory(string rootLocation);

		/// <summary>
		/// Path of the project at its workspace location under the root.
		/// </summary>
		string ConstructProjectPath(string rootLocation, ICalveNiaWorkspaceLocation workspaceLocation);

		/// <summary>
		/// Checks the project folder structure, from its folder or from its map document path.
		/// </summary>
		bool IsProjectDirectoryStructureConsistent(DirectoryInfo rootFolder);
		bool IsProjectDirectoryStructureConsistent(string mxdFilePath);
	}
}
