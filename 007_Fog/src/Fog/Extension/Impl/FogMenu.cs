using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;

namespace Fog.Extension.Impl
{
	/// <summary>
	/// Базовый класс для меню плагина
	/// </summary>
	public abstract class FogMenu : BaseMenu
	{
		#region ArcGIS Component Category Registration

		/// <summary>
		/// Required method for ArcGIS Component Category registration -
		/// Do not modify anything in this method! The only event you should use is the one with the comment
		/// 'Add any code that should run after registration.'
		/// </summary>
		/// <param name="registerType">Type, that should be registered under ArcGIS menus</param>
		[ComVisible(false)]
		[ComRegisterFunction]
		static void RegisterFunction(Type registerType)
		{
			// Menus register only in the MxCommandBars category, unlike commands, which also use
			// MxCommands and ControlsCommands.
			ArcGISCategoryRegistration(registerType);
		}

		/// <summary>
		/// Required method for ArcGIS Component Category unregistration -
		/// Do not modify anything in this method! The only event you should use is the one with the comment
		/// 'Add any code that should run after unregistration.'
		/// </summary>
		/// <param name="registerType">Type, that should be unregistered under ArcGIS menus</param>
		[ComUnregisterFunction]
		[ComVisible(false)]
		static void UnregisterFunction(Type registerType)
		{
			// This must stay the mirror of RegisterFunction so the menu is removed from the same
			// category it was added to.
			ArcGISCategoryUnregistration(registerType);
		}

		/// <summary>
		/// Required method for ArcGIS Component Category registration -
		/// Do not modify anything in this method!
		/// </summary>
		/// <param name="registerType">Type, that should be registered under ArcGIS menus</param>
		private static void ArcGISCategoryRegistration(Type registerType)
		{
			// The key is the class GUID in braces under HKEY_CLASSES_ROOT\CLSID. Unregistration
			// must build it in exactly the same format.
			string strRegKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
			MxCommandBars.Register(strRegKey);
		}

		/// <summary>
		/// Required method for ArcGIS Component Category unregistration -
		/// Do not modify anything in this method!
		/// </summary>
		/// <param name="registerType">Type, that should be unregistered under ArcGIS menus</param>
		private static void ArcGISCategoryUnregistration(Type registerType)
		{
			string strRegKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
			MxCommandBars.Unregister(strRegKey);
		}
		#endregion
	}
}
