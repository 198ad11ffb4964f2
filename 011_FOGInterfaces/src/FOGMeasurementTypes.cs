/*
 * Classifies how a value came about, stored as a short. There are three base codes, Measured 1,
 * Assigned 2 and NoValue 3, and a fourth code 4 for slope. Every other name is an alias of one of
 * these. Aliases share a value, so converting a value to text yields one of the names that share
 * it, not necessarily the one written. For the same reason, a switch cannot list two aliases as
 * separate cases.
 */
namespace FOG.Interfaces
{
	public enum fogMeasurementTypes : short
	{
		/// <summary>
		/// The codes start at 1, so default(fogMeasurementTypes), which is 0, matches no named
		/// member.
		/// </summary>
		Measured = 1,
		Assigned = 2,
		NoValue = 3,	
		// other spellings the callers use
		fogMeasured = Measured,
		fogMeasuredValue = Measured,
		Defined = Measured,
		Difinite = Measured,
		VALUE_TYPE_MEASURED = Measured,
		Real = Measured,
		ftExistingMeasurements = Measured,
		Set = Measured,
		FLOWING = Measured,
		CALCULATED = Assigned,
		Calculated = Assigned,
		fogCalculated = Assigned,
		fogMsrCALCULATED = Assigned,
		fogMeasurementCalculated = Assigned,
		fogAssignedValue = Assigned,
		Manual = Assigned,
		fogInterpolated = Assigned,
		ftDerived = Assigned,
		Constructive = Assigned,
		Project = Assigned,
		PlanedTechnicalData = Assigned,
		Virtual = Assigned,
		No = NoValue,
		Defect = NoValue,
		Missing = NoValue,
		NoData = NoValue,
		Undefined = NoValue,
		Unknown = NoValue,
		UNKNOWN = NoValue,
		fogNotMeasured = NoValue,
		Inferred = NoValue,
		fogNoValue = NoValue,
		ftNoMeasurements = NoValue,
		fMEASURE_MISSED = NoValue,
		VALUE_TYPE_NULL = NoValue,
		Blank = NoValue,
		Unreal = NoValue,
		fogNotSet = NoValue,
		FOG_MEASUREMENT_UNDEFINED = NoValue,
		fogMsrMISSING = NoValue,
		TypeCount = NoValue,
		NotSpecified = NoValue,
		fogMeasTypeNotDefined = NoValue,
		Surface = NoValue,
		Prediction = NoValue,
		Strict = Measured,
		Initial = NoValue,
		fogMeasText = NoValue,
		fMEASURE_PCNT_100 = NoValue,
		// names whose meaning the callers leave open: members of their own
		fogMeasurementSlope = 4,
		// spelling of the EPANET project type
		Absolute = Measured,
	}
}
