namespace Evdania.Business.Framework
{
	using System.Reflection;
	using System.IO;
	using System.Windows.Forms;
	using System;
	using Evdania.Business.Framework;
	using Evdania.Extran.Database;

	public class ConfigurationLoadInfo
	{
		public static string StartupPath = Application.StartupPath;
		public static Version ProductVersion = new Version(7,3,0);
		public static string CompanyName = "evdania";
		public static string ProductName = "HE-Editor";
	}


	/// <summary>
	/// Programm Konfiguration
	/// </summary>
	public class Configuration 
	{
		private Configuration()
		{
			Exception e;

            FileInfo fi = new FileInfo(ConfigurationLoadInfo.StartupPath + "\\ProgramConfig.xml");       // Programm Verzeichnis
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            string folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\" + ConfigurationLoadInfo.CompanyName + "\\HYSTEM-EXTRAN\\" + ver.Major.ToString() + "." + ver.Minor.ToString() + "\\";

			if(!Directory.Exists(folderName))
			{
				Directory.CreateDirectory(folderName);
			}
			datei = folderName+"\\ProgramConfig.xml";
            FileInfo sharedFile = new FileInfo(datei);

			// Copy errors are swallowed, so loading proceeds with whatever shared file exists.
			if(!sharedFile.Exists || fi.LastWriteTime>sharedFile.LastWriteTime)
			{
				try
				{
					sharedFile=null;
					File.Copy(ConfigurationLoadInfo.StartupPath + "\\ProgramConfig.xml", datei,true);
				}
				catch(Exception)
				{
				}

			}

			ProgramConfig.LoadFromFile(datei,out Cfg,out e);
			if(e!=null)
			{
				Cfg=new ProgramConfig();
				Fehlermeldung = e.Message;
				if(e.InnerException!=null)
				{
					Fehlermeldung+="\t"+e.InnerException.Message;
				}
			}
		}

		/// <summary>
		/// dynamische Speicherfunktion der Konfigurationsdatei
		/// </summary>
		public static void Save()
		{
			Exception e;
			// The error reported by SaveToFile is rethrown to the caller instead of being stored.
			Cfg.SaveToFile(datei,out e);
			if(e!=null)
				throw e;

		}


		public static ProgramConfig Cfg;

		/// <summary>
		/// This initializer runs the private constructor; Cfg, datei and Fehlermeldung have no
		/// initializers, so the values it sets stay.
		/// </summary>
		private static Configuration me = new Configuration();
		private static string datei;

		public static string Fehlermeldung;

	}
}
