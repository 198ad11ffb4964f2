/*
 * Option objects for the assignment operations: one flag per operation to run, plus one parameter
 * object per operation, all four created by the constructor.
 * AllocateDemandNodesToConsumersParameters also decides whether the global method is a snapping
 * one. It turns the global method and radius into a DirectAllocationParameters, which
 * EpanetConsumerAssigner hands to every single-class assigner.
 */
namespace FOG.Project.FOG4Epanet.Catchment
{
  internal sealed class EpanetAssignmentParameters
  {
    /// <summary>
    /// Creates all four parameter objects so that callers can set options on them right away.
    /// </summary>
    public EpanetAssignmentParameters()
    {
      Reassign = new ReassignFeaturesToDemandZoneParameters();
      Allocate = new AllocateDemandNodesToConsumersParameters();
      Transfer = new TransferDemandsToDemandNodesParameters();
      Reset = new ResetAllocatedDemandsParameters();
    }

    public bool CanUseSelectedDemandZones { get; set; }
    public bool CanUseSelectedConsumers { get; set; }
    public bool CanUseSelectedConnectionPoints { get; set; }
    public bool ReassignFeaturesToDemandZones { get; set; }
    public bool AllocateDemandNodesToConsumers { get; set; }
    public bool TransferDemandsToDemandNodes { get; set; }
    public bool ResetAllocatedDemands { get; set; }
    public ReassignFeaturesToDemandZoneParameters Reassign { get; set; }
    public AllocateDemandNodesToConsumersParameters Allocate { get; set; }
    public TransferDemandsToDemandNodesParameters Transfer { get; set; }
    public ResetAllocatedDemandsParameters Reset { get; set; }
  }

  internal sealed class ReassignFeaturesToDemandZoneParameters
  {
    public bool SelectedDemandZonesOnly { get; set; }
    public bool OverrideLockedRelationships { get; set; }
  }

  internal sealed class AllocateDemandNodesToConsumersParameters
  {
    public bool SelectedConsumersOnly { get; set; }
    public bool UseGlobalSettings { get; set; }
    public double GlobalSnappingRadius { get; set; }
    public DemandNodeAllocationMethod GlobalAllocationMethod { get; set; }

    /// <summary>
    /// True for any method except SnapToNode and SnapToPipeThenToNode; AllocateDemandNodes rejects
    /// global settings when this is true. For example, SnapToNode gives false.
    /// </summary>
    public bool IsGlobalAllocationMethodForManualAssignment
    {
      get
      {
        return GlobalAllocationMethod != DemandNodeAllocationMethod.SnapToNode &&
          GlobalAllocationMethod != DemandNodeAllocationMethod.SnapToPipeThenToNode;
      }
    }

    /// <summary>
    /// Null means no global override, so each consumer class's own settings apply. The radius is
    /// passed on unchanged.
    /// </summary>
    public DirectAllocationParameters CreateGlobalAllocationSettingsIfActual()
    {
      return UseGlobalSettings ?
        new DirectAllocationParameters(GlobalAllocationMethod, GlobalSnappingRadius) :
        null;
    }
  }

  internal sealed class TransferDemandsToDemandNodesParameters
  {
    public bool SelectedConsumersOnly { get; set; }
    public bool SelectedDemandNodesOnly { get; set; }
  }

  internal sealed class ResetAllocatedDemandsParameters
  {
    public bool SelectedDemandNodesOnly { get; set; }
    public bool ResetManuallyAssignedDemands { get; set; }
  }

  /// <summary>
  /// Values can only be set through the constructor, because the setters are private.
  /// </summary>
  internal sealed class DirectAllocationParameters
  {
    public DirectAllocationParameters(DemandNodeAllocationMethod method, double snappingRaduis)
    {
      Method = method;
      SnappingRadius = snappingRaduis;
    }

    public DemandNodeAllocationMethod Method { get; private set; }
    public double SnappingRadius { get; private set; }
  }
}
