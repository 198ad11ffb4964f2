using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
	/// <summary>
	/// A pipe in the profile with from and to levels, statuses, and changed values pending
	/// acceptance.
	/// </summary>
	public interface IPipeObject : IConstructObject, IFogNetworkPathPipe, INetworkIdentifiableEx, INetworkIdentifiable
	{
		/// <summary>
		/// Length along the profile; FixUpX is where the pipe starts.
		/// </summary>
		double Length { get; set; }

		double FixUpX { get; set; }

    /// <summary>
    /// The map geometry this pipe comes from.
    /// </summary>
    IGeometry AssociatedGeometry { get; set; }

    /// <summary>
    /// Height of the pipe section; top is bottom plus height.
    /// </summary>
    double Height { get; set; }

		double Roughness { get; set; }

		/// <summary>
		/// From and to refer to the level definition, which can be reversed against the geometry.
		/// </summary>
		double FromLevel { get; set; }

		/// <summary>
		/// Angles at each end, matched to the manhole pipe angles.
		/// </summary>
		double FromGeometryAngle { get; set; }

		fogMeasurementTypes FromLevelStatus { get; set; }
    
    double ToLevel { get; set; }

		double ToGeometryAngle { get; set; }

    fogMeasurementTypes ToLevelStatus { get; set; }

		/// <summary>
		/// Gets or sets the slope of the pipe if defined in the input file, null otherwise. Slope may differ from calculated value.
		/// </summary>
		/// <value>
		/// The slope.
		/// </value>
		double? Slope { get; set; }

		/// <summary>
		/// Gets or sets the type of the pipe if defined in the input file. Generally, it should be only "Adma" for Adma pipes - detection of Adma pipes is based on this but may be not necessary.
		/// </summary>
		/// <value>
		/// The pipe type.
		/// </value>
		string Type { get; set; }

		/// <summary>
		/// Gets or sets the type of the pipe level location. Usually set by level averaging procedures, only for internal use.
		/// </summary>
		/// <value>
		/// The type of the assignment.
		/// </value>
		PipeLevelLocationType AssignmentType { get; set; }

		/// <summary>
		/// Gets a value indicating whether the orientation of pipe geometry is reverse compared to pipe levels definition.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is reverse orientation; otherwise, <c>false</c>.
		/// </value>
		bool IsReverseOrientation { get; }

		/// <summary>
		/// True when changed values are pending; the Changed properties hold them until accepted.
		/// </summary>
		bool IsChanged { get;  set; }

		double HeightChanged { get; set; }

		double FromLevelChanged { get; set; }

		fogMeasurementTypes FromLevelStatusChanged { get; set; }

    double ToLevelChanged { get; set; }

		fogMeasurementTypes ToLevelStatusChanged { get; set; }
		
		/// <summary>
		/// End position along the profile, at FixUpX plus Length.
		/// </summary>
		double FixUpNextX { get; }
		  
		/// <summary>
		/// Deltas are the level difference between the two ends, for top and for bottom.
		/// </summary>
		double DeltaTop { get;  }
		
    double DeltaBottom { get; }

		/// <summary>
		/// Top and bottom at each end; top equals bottom plus Height.
		/// </summary>
		double FromLevelTop { get; set; }

    double FromLevelBottom { get; set; }

    double ToLevelTop { get; set; }

    double ToLevelBottom { get; set; }

    /// <summary>
    /// The same values for the changed levels.
    /// </summary>
    double DeltaTopChanged { get;  }

    double DeltaBottomChanged { get; }

    double FromLevelTopChanged { get; set; }

    double FromLevelBottomChanged { get; set; }

    double ToLevelTopChanged { get; set; }

    double ToLevelBottomChanged { get; set; }

		/// <summary>
		/// Rolls one end's changed level back to the stored one.
		/// </summary>
		void RallbackToLevel();

		void RallbackFromLevel();

		/// <summary>
		/// AcceptChanges and DeclineChanges return whether anything was pending.
		/// </summary>
		bool AcceptChanges();

		bool DeclineChanges();

		/// <summary>
		/// Sets all values at once; the overload without OID and manhole IDs keeps those.
		/// </summary>
		void Set(int oid,
			   string id,
			   string fromManholeID,
			   string toManholeID,
			   double length,
			   double height,
			   double roughness,
			   double fromLevel,
			   double toLevel,
			   fogMeasurementTypes fromLevelStatus,
			   fogMeasurementTypes toLevelStatus,
			   double fromAngle,
			   double toAngle);

		void Set(string id,
			   double length,
			   double height,
			   double roughness,
			   double fromLevel,
			   double toLevel,
			   fogMeasurementTypes fromLevelStatus,
			   fogMeasurementTypes toLevelStatus,
			   double fromAngle,
			   double toAngle);

		/// <summary>
		/// Level at a distance from the start, read on a straight line between the ends; for 0 to
		/// 10 m at 100 and 99, 5 m gives 99.5.
		/// </summary>
		double GetTopPointAtDistance(double distanceAlongPipe);

		double GetBottomPointAtDistance(double distanceAlongPipe);
	}
}
