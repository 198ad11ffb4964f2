/*
 * Keeps the longitudinal profile graphic in the page layout tied to the live profile, and drives
 * batch PDF export of sections. The graphic element is found by its Type string and gets its
 * drawer factory and mirror source from this class. The class rewires the element whenever a
 * document opens or is created, and refreshes it when the layout view becomes active. Batch export
 * loads each chosen section into the profile, fills named text elements from smart texts, zooms
 * the map and writes one PDF per section. Dispose must be called to detach the three document
 * event handlers subscribed in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Common.Utilities;
using FOG.GraphControls.Controls.Layout;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using ApplicationContext = FOG.Common.ApplicationContext;

namespace FOG.GraphControls.Management
{
	internal class ProfilePrintLayoutManager : IDisposable
	{
		/// <summary>
		/// Written as both Type and Name of an inserted element; FindProfileElementInLayout matches
		/// on Type only.
		/// </summary>
		private const string BITMAP_ELEMENT_NAME = "LongitudinalProfile";
		private const int DEFAULT_EXPORT_DPI = 300;

		private readonly IFogExtension m_fogExtension;
		private readonly ProfileManager m_profileManager;
		private readonly ApplicationContext m_appContext;

		#region Constructors

		public ProfilePrintLayoutManager(IFogExtension fogExtension, ProfileManager profileManager)
		{
			m_fogExtension = fogExtension;
			m_profileManager = profileManager;
			m_appContext = new ApplicationContext(m_fogExtension.Application);

			// These subscriptions keep this object reachable from the extension's document events
			// until Dispose removes them.
			m_fogExtension.DocumentEvents.OpenDocument += HandleDocumentChange;
			m_fogExtension.DocumentEvents.NewDocument += HandleDocumentChange;
			m_fogExtension.DocumentEvents.ActiveViewChanged += HandleActiveViewChange;

			InheritPreviousSessionLayoutElement();
		}

		#endregion Constructors

		private void ReinitializeSmartTexts()
		{
			// Each entry maps a text element name to a delegate that UpdateSmartTextElements calls
			// once per section, so date and time are read as each section is exported.
			m_smartTexts = new List<ProfilePrintSmartText>
			{
				new ProfilePrintSmartText(Resources.PROFILE_PRINT_SMART_SECTION_NAME, Resources.PROFILE_PRINT_SMART_SECTION_NAME_DESCRIPTION,
			                           delegate(IFOGLongitudinalSection section) { return section.Name; }),
				new ProfilePrintSmartText(Resources.PROFILE_PRINT_SMART_TODAY, Resources.PROFILE_PRINT_SMART_TODAY_DESCRIPTION,
				                          delegate(IFOGLongitudinalSection section) { return DateTime.Today.ToString("d"); }),
				new ProfilePrintSmartText(Resources.PROFILE_PRINT_SMART_NOW, Resources.PROFILE_PRINT_SMART_NOW_DESCRIPTION,
				                          delegate(IFOGLongitudinalSection section) { return DateTime.Now.ToString(""); }),
			};
			// Keyed by SmartElementName, so an entry whose name repeats an earlier one replaces
			// it. UpdateSmartTextElements needs this map, so this method must run before it.
			m_smartTextsBySmartName = new Dictionary<string, ProfilePrintSmartText>();
			foreach (var smartText in m_smartTexts)
				m_smartTextsBySmartName[smartText.SmartElementName] = smartText;
		}
		private Dictionary<string, ProfilePrintSmartText> m_smartTextsBySmartName;
		private IList<ProfilePrintSmartText> m_smartTexts;

		private IList<ProfilePrintSmartText> LayoutSmartTextsForBatchPrinting
		{
			get
			{
				return m_smartTexts;
			}
		}


		private IMxDocument Document
		{
			get { return m_appContext.MxDocument; }
		}

		private ICalveNia CurrentProject
		{
			get
			{
				return m_fogExtension.ProjectRepository.CurrentProject;
			}
		}

		/// <summary>
		/// Поиск элемента отображения графиков продольного профиля
		/// </summary>
		public IElement FindProfileElementInLayout()
		{
			IElement foundElement = null;
            IMxDocument doc = Document;
            if (doc != null)
			{
				var graphicsContainer = (IGraphicsContainer) doc.PageLayout;
				// Reset restarts enumeration so Next walks from the first element. The loop does
				// not stop at a match, so with several matches the last one enumerated is
				// returned.
				graphicsContainer.Reset();
				for (IElement element; ((element = graphicsContainer.Next()) != null); )
				{
					if (((IElementProperties) element).Type == BITMAP_ELEMENT_NAME)
						foundElement = element;
				}
			}
			return foundElement;
		}

		public void InheritPreviousSessionLayoutElement()
		{
			IElement element = FindProfileElementInLayout();
			// Only elements of the independent kind are rewired; an element of another kind is
			// left as is until MirrorProfileToLayoutElement replaces it.
			var independentElement = element as IIndependentProfileGraphicElement;
			if (independentElement != null)
				AssociateElementWithProfileProvider((IElement) independentElement);
			RefreshProfileElementInLayout();
		}
		/// <summary>
		/// Обновление настроек синхронизации элемента профиля с данными и экстентом карты
		/// </summary>
		public void UpdateSynchronizationSettings()
		{
			var independentElement = FindProfileElementInLayout() as IIndependentProfileGraphicElement;
			UpdateSynchronizationSettings(independentElement);
		}

		public void MirrorProfileToLayoutElement()
		{
			try
			{
				// Nothing happens while the data view is active.
				if (!IsCurrentActiveViewLayout())
					return;

				IElement profileElement = FindProfileElementInLayout();
				IEnvelope envelope = null;
				// An element of another kind is replaced. Its envelope is reused as placement
				// unless it is empty or has zero width or height, in which case the default
				// placement is used.
				if (profileElement != null && IsOldProfileElement(profileElement))
				{
					envelope = profileElement.Geometry != null ? profileElement.Geometry.Envelope : null;
					if (envelope != null && (envelope.IsEmpty || envelope.Width == 0 || envelope.Height == 0))
						envelope = null;
					DeleteElement(profileElement);
					profileElement = null;
				}

				// Reached both when no element existed and after an element of the other kind was
				// deleted.
				if (profileElement == null)
					InsertProfileElementIntoLayout(envelope);

				RefreshProfileElementInLayout();
			}
			catch (Exception ex)
			{
				// Any failure is shown to the user and not rethrown.
				m_appContext.ShowErrorMessage(Resources.ERROR_TRANSFER_PROFILE + Environment.NewLine + ex.Message);
			}
		}


		public void ConvertProfileElementToGraphics(IElement profileElement, IConvertToGraphicsSettings settings)
		{
			// Conversion always targets the page layout. An element that cannot convert to
			// graphics is ignored with no message.
			IActiveView activeView = (IActiveView) Document.PageLayout;
			if (profileElement != null)
			{
				var convertableElement = profileElement as IConvertableToGraphics;
				if (convertableElement != null)
				{
					convertableElement.ConvertToGraphics(activeView, settings);
					// The source element is deleted only after ConvertToGraphics returns, and only
					// when the settings ask for replacement.
					if (settings.ReplaceCurrentElement)
					{
						IGraphicsContainer graphicsContainer = (IGraphicsContainer) activeView;
						graphicsContainer.DeleteElement(profileElement);
					}
					// Only the graphics draw phase is redrawn, not the whole view.
					activeView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);
				}
			}
		}

		private void DeleteElement(IElement element)
		{
			IGraphicsContainer graphicsContainer = (IGraphicsContainer)Document.PageLayout;
			graphicsContainer.DeleteElement(element);
		}

		private bool IsOldProfileElement(IElement element)
		{
			if (element == null)
				return false;

			// Anything that does not implement IIndependentProfileGraphicElement counts as old, so
			// it gets replaced on the next mirror.
			return !(element is IIndependentProfileGraphicElement);
		}

		private void InsertProfileElementIntoLayout(IEnvelope envelope)
		{
			if (Document.ActiveView is IPageLayout)
			{
				IPage page = Document.PageLayout.Page;
				// Default placement scales the printable bounds to 85% about their center, then
				// divides YMax by 4. Example: bounds 0..8.5 x 0..11 become X 0.6375..7.8625 and Y
				// 0.825..10.175, and YMax then drops to 2.54375.
				if (page.PrintableBounds is IClone && envelope == null)
				{
					envelope = GeometryUtils.CreateCopy(page.PrintableBounds);
					envelope.Expand(0.85, 0.85, true);
					envelope.YMax = envelope.YMax/4;
				}
				
				IGraphicsContainer gContainer = (IGraphicsContainer) Document.PageLayout;
				IElement element = CreateNewProfileElement();
				// Gets the same wiring as an element found in an opened document.
				AssociateElementWithProfileProvider(element);
				element.Geometry = envelope;
				IElementProperties elementProperties = (IElementProperties) element;
				// FindProfileElementInLayout searches by this Type, so without it every mirror
				// call would insert another element.
				elementProperties.Type = BITMAP_ELEMENT_NAME;
				elementProperties.Name = BITMAP_ELEMENT_NAME;
				gContainer.AddElement(element, 0);
				
				((IActiveView)Document.PageLayout).Refresh();
			}
		}

		private IElement CreateNewProfileElement()
		{
			var newElement = new LongitudinalProfileDispayElement();
			// New elements start with the current work area synchronization flags.
			UpdateSynchronizationSettings(newElement as IIndependentProfileGraphicElement);
			return newElement;
		}

		private void UpdateSynchronizationSettings(IIndependentProfileGraphicElement independentProfileElement)
		{
			if (independentProfileElement != null)
			{
				// The work area settings must implement IProfileLayoutWorkAreaSettings or this
				// cast throws.
				var layoutSettings = (IProfileLayoutWorkAreaSettings) m_profileManager.Settings.WorkArea;
				independentProfileElement.SynchronizeByDataset = layoutSettings.UseMapProfileData.Value;
				independentProfileElement.SynchronizeByExtent = layoutSettings.UseMapProfileExtent.Value;
			}
		}

		public void RefreshProfileElementInLayout()
		{
			if (IsCurrentActiveViewLayout())
			{
				// The profile manager is notified before the layout is redrawn.
				m_profileManager.OnGraphChanged();
				((IActiveView) Document.PageLayout).Refresh();
			}
		}
		private void AssociateElementWithProfileProvider(IElement profileElement)
		{
			// With no open project, the standard drawer factory is used.
			var currentProject = m_fogExtension.ProjectRepository.CurrentProject;
			((IIndependentProfileGraphicElement) profileElement).DrawersFactory =
				currentProject != null
				? currentProject.GuiConfiguration.LayoutProfileDrawersFactory
				: new StandardLongitudinalProfileDrawerFactory();
			((IIndependentProfileGraphicElement) profileElement).MirrorSource = m_profileManager;
		}

		#region Expiramental functionality from PrintAndExportTool
		/// <summary>
		/// Альтернативный behavior - пробег по проекту не с проверкой запроса окна от пользователя
		/// (как это сделано в оригинальности), а с возможностью выбора из списка, путём выводя для пользователя
		/// диалога выбора продольного профиля.
		/// Пробег выполняется в конце, после выделения места под сохранение файла.
		/// </summary>
		public void BatchPrintExportProfiles()
		{
			// Sections are loaded before the dialog reads the collection.
			CurrentProject.Structure.LongitudinalSections.Load();
			
			ReinitializeSmartTexts();
			// If the layout has no profile element, the user may still continue; answering No ends
			// the run before the dialog appears.
			if (FindProfileElementInLayout() == null && m_appContext.ShowMessage(Resources.WANT_TO_PROCEED_WITHOUT_PROFILE_ELEMENT_IN_LAYOUT,
				Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			using (var dialog = new ProfileBatchPrintDialog())
			{
				// SmartTexts is set before ShowDialog, because the dialog's OnLoad reads it.
				dialog.SmartTexts = LayoutSmartTextsForBatchPrinting;
				dialog.LongitudinalSections = CurrentProject.Structure.LongitudinalSections;
				dialog.SetHelpFactory(m_fogExtension.HelpFactory);
				if (dialog.ShowDialog(m_appContext.ApplicationWnd) == DialogResult.OK)
				{
					string outputDirectory = dialog.OutputDirectory;
					var sectionsToBatch = dialog.SectionsToBatch;

					IFOGProgressDialogManager manager = new FOGProgressDialogManager();
					// The progress dialog is closed in finally, so an export exception still
					// closes it before the exception propagates.
					try
					{
						manager.Init(m_appContext.Application.hWnd, Resources.EXPORTING);
						manager.MaxRange = sectionsToBatch.Count;
						manager.Message = Resources.EXPORTING;
						foreach (var section in sectionsToBatch)
						{
							// Loading, text update and zoom all come before Export, so each PDF
							// shows that section's profile, texts and map extent.
							m_profileManager.LoadSectionToLongitudinalProfile(section);
							UpdateSmartTextElements(section);
							m_profileManager.ZoomMapToCurrentLongitudinalSection();
							string filePath = MakeAppropriateOutputFilePathForSection(section, outputDirectory);
							// Existing files at the same path are overwritten, and every export
							// uses 300 DPI.
							var exporter = new PageLayoutToPdfExporter(m_appContext)
								{
									PdfFilePath = filePath,
									Overwrite = true,
									ExportDpi = DEFAULT_EXPORT_DPI
								};
							exporter.Export();
							manager.Step();
						}
					}
					finally
					{
						manager.Close();
					}
				}
			}
		}
		private const string PDF_EXTENSION = ".pdf";

		private static string MakeAppropriateOutputFilePathForSection(IFOGLongitudinalSection section, string outputDirectory)
		{
			// Each invalid file name character becomes '_', so "A/B:1" gives "A_B_1.pdf". Sections
			// whose names sanitize to the same string write to one path, and the later export
			// replaces the earlier one.
			var fileName = section.Name;
			foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
				fileName = fileName.Replace(invalidFileNameChar, '_');
			fileName = fileName + PDF_EXTENSION;
			return Path.Combine(outputDirectory, fileName);
		}

		private void UpdateSmartTextElements(IFOGLongitudinalSection section)
		{
			// Text elements whose Name matches a smart name exactly (the dictionary's default
			// case-sensitive comparison) get new text; all other elements are left untouched.
			IGraphicsContainer graphicsContainer = (IGraphicsContainer) Document.PageLayout;
			graphicsContainer.Reset();
			for (IElement element; ((element = graphicsContainer.Next()) != null); )
			{
				ProfilePrintSmartText smartText;
				if (element is ITextElement && m_smartTextsBySmartName.TryGetValue(((IElementProperties) element).Name, out smartText))
					((ITextElement) element).Text = smartText.Action(section);
			}

		}
		#endregion Expiramental functionality from PrintAndExportTool

		public bool IsCurrentActiveViewLayout()
		{
			IMxDocument doc = Document;
			// Returns false when no document is available.
			return doc != null && (doc.ActiveView is IPageLayout);
		}

		private void HandleActiveViewChange()
		{
			// A refresh runs only when the view that became active is the page layout.
			if (IsCurrentActiveViewLayout())
				RefreshProfileElementInLayout();
		}

		private void HandleDocumentChange()
		{
			// An opened or new document may already contain a profile element, which needs its
			// factory and mirror source reattached.
			InheritPreviousSessionLayoutElement();
		}

		public void Dispose()
		{
			// Removes the three handlers added in the constructor.
			m_fogExtension.DocumentEvents.OpenDocument -= HandleDocumentChange;
			m_fogExtension.DocumentEvents.NewDocument -= HandleDocumentChange;
			m_fogExtension.DocumentEvents.ActiveViewChanged -= HandleActiveViewChange;
		}
	}
}
