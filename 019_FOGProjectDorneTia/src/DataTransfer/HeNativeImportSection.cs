/*
 * Numbers native import sections explicitly from 0 to 23, so moving a member never changes its
 * value.
 */
namespace FOG.Project.DorneTia.DataTransfer
{
  public enum HeNativeImportSection
  {
    /// <summary>
    /// KostraData is 0, so an unset field of this type reads as KostraData.
    /// </summary>
    KostraData = 0,
    SoilTypes = 1,
		Evaporations = 2,
		Pollutants = 3,
		RunoffParameters = 4,
		Streets = 5,
		CrossSectionsSections = 6,
		Raingauges = 7,
		RainSeries = 8, 
		RainRaster = 9, 
		DryWeatherFlowPattern = 10,
		SettlementType = 11,
		Rules = 12,
		NetworkElements = 13,
		Areas = 14,
		ExternalAreas = 15,
		PointSources = 16,
		CrossSectionLists = 17,
		Groups = 18,
		HystemParameterSets = 19,
		ExtranParameterSets = 20,
		Extran2DParameterSets = 21,
		ZebevParameterSets = 22,
		OtterKoenigerParameterSets = 23
  }
}
