using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Common.Utilities.Quick.Intersections;
using FOG.Interfaces;
using FOG.Project.Topology.Fixing;
using FOG.Project.Topology.Rules;
using FOG.Project.Topology.Validators;
using System.Windows;
using FOG.Common.Utilities;
using FOG.Project.Catchment.Split;

namespace FOG.Project.Topology
{
  /// <summary>
  /// Base class for topologies.
  /// </summary>
  public abstract class FogTopology : IFogTopology
  {
    /// <summary>
    /// Description of all the aviable rules types
    /// </summary>
    private IFogTopologyRuleTypeInfo[] m_ruleTypeDescriptions;

    /// <summary>
    /// Rules are keyed by Name with a culture-aware, case-insensitive comparer, so adding a second
    /// rule whose name differs only in case throws.
    /// </summary>
    protected readonly TopologyRuleCollection m_rules = new TopologyRuleCollection();

    protected FogTopology(ICalveNia project)
    {
      Project = project;
      // Errors and the intersection constructor are created here, before Initialize runs, so
      // Validate and Fix can touch Errors on a topology that was never initialized.
      Context = new ApplicationContext(project.ConfigurationManager.Application);
      Errors = InstantiateTopologyErrorContainer();
      IntersectionClassConstructor = new QuickIntersectionClassConstructor();
    }

    /// <summary>
    /// Call after construction. Until then RuleTypesInfo is null and ErrorCorrectionStrategies
    /// holds whatever the IntersectionClassConstructor setter built in the constructor.
    /// </summary>
    public virtual void Initialize()
    {
      InitializeRuleTypeDescriptions();
      InstantiateErrorCorrectionStrategies();
    }

    /// <summary> Constructor for quick intersections of topology error classes
    /// </summary>
    private IQuickIntersectionClassConstructor m_intersectionClassConstructor;

    /// <summary>
    /// Constructor for quick intersections of topology error classes
    /// </summary>
    public IQuickIntersectionClassConstructor IntersectionClassConstructor
    {
      get { return m_intersectionClassConstructor; }
      set
      {
        // Assign the field before rebuilding the strategies, because the longest-edge strategy
        // captures the constructor value at the moment it is created.
        m_intersectionClassConstructor = value;
        // Any active strategy picked from the old list is not replaced here and keeps the
        // constructor it was built with.
        InstantiateErrorCorrectionStrategies();
      }
    }

    /// <summary>
    /// Initializes the descriptions of the rule types that may be applied.
    /// </summary>
    private void InitializeRuleTypeDescriptions()
    {
      // The first entry is a placeholder with no prototype and an empty description, so consumers
      // must allow a null RulePrototype.
      m_ruleTypeDescriptions = new IFogTopologyRuleTypeInfo[]
      {
        new FogTopologyRuleTypeInfo { RulePrototype = null, Description = string.Empty },
        new FogTopologyRuleTypeInfo { RulePrototype = new FogTopologyGapRule(), Description = FOG.Common.Properties.Resources.TOPOLOGY_AREA_NO_GAPS_DESCRIPTION},
        new FogTopologyRuleTypeInfo { RulePrototype = new FogTopologyOverlapRule(), Description = FOG.Common.Properties.Resources.TOPOLOGY_AREA_NO_OVERLAP_DESCRIPTION},
      };
    }

    /// <summary>
    /// The list is rebuilt from scratch on every call, which drops any strategies added from
    /// outside.
    /// </summary>
    protected virtual void InstantiateErrorCorrectionStrategies()
    {
      ErrorCorrectionStrategies = new List<IFogTopologyErrorCorrectionStrategy>
      {
        new FogTopologyErrorCorrectionByGreatestAreaStrategy(),
        new FogTopologyErrorCorrectionByLongestEdgeStrategy(IntersectionClassConstructor)
      };
    }

    /// <summary>
    /// Project which owns this topology
    /// </summary>
    public ICalveNia Project { get; private set; }

    /// <summary>
    /// Structure of the project
    /// </summary>
    public IFogStructure Structure
    {
      get { return Project.Structure; }
    }

    /// <summary>
    /// Application context of the project
    /// </summary>
    public ApplicationContext Context { get; private set; }

    protected virtual FogTopologyValidator InstantiateTopologyValidator(IEnvelope areaToValidate)
    {
      return new FogTopologyValidator(this) { CurrentExtent = areaToValidate };
    }

    protected FogTopologyCorrector InstantiateTopologyCorrector()
    {
      return new FogTopologyCorrector(this, Structure);
    }

    private IFogTopologyErrors InstantiateTopologyErrorContainer()
    {
      return new FogTopologyErrors();
    }

    /// <summary>
    /// Gets rule types that may be applied while building a topology.
    /// </summary>
    public IEnumerable<IFogTopologyRuleTypeInfo> RuleTypesInfo { get { return m_ruleTypeDescriptions; } }

    /// <summary>
    /// Gets the default topology groups. None by default.
    /// </summary>
    public virtual IEnumerable<IFogTopologyGroup> GetDefaultTopologyGroups()
    {
      return Enumerable.Empty<IFogTopologyGroup>();
    }

    /// <summary>
    /// Adds rule to topology
    /// </summary>
    public void AddRule(IFogTopologyRule topologyRule)
    {
      if(topologyRule == null) throw new ArgumentNullException("topologyRule");
      m_rules.Add(topologyRule);
    }

    public void RemoveRule(IFogTopologyRule topologyRule)
    {
      if (topologyRule == null) throw new ArgumentNullException("topologyRule");
      m_rules.Remove(topologyRule);
    }


    /// <summary>
    /// Gets all rules exists in topology
    /// </summary>
    public IEnumerable<IFogTopologyRule> AllRules { get { return m_rules; } }

    /// <summary>
    /// Gets rules applicable to featureclass
    /// </summary>
    public IEnumerable<IFogTopologyRule> this[IFeatureClass featureClass]
    {
      // Feature classes are compared by reference, so only the same COM instance matches.
      get { return m_rules.Where(rule => rule.TopologyFeatureClasses.Any(topoFeatureClass => topoFeatureClass.FeatureClass == featureClass)); }
    }

    /// <summary>
    /// Clears rules and loaded errors
    /// </summary>
    public void Clear()
    {
      m_rules.Clear();
      Errors.Clear();
    }

    /// <summary>
    /// Performs topology validation in the defined area. Found errors will be stored in Errors property.
    /// </summary>
    /// <param name="areaToValidate">Area to validate.</param>
    public void Validate(IEnvelope areaToValidate)
    {
      // Errors are cleared before the active-rule check, so validating with no active rules leaves
      // an empty error set instead of stale results.
      Errors.Clear();

      bool topologyContainsActiveRules = m_rules.Any(rule => rule.Active);
      if (!topologyContainsActiveRules) return;

      try
      {
        var validator = InstantiateTopologyValidator(areaToValidate);
        IFogTopologyErrors foundErrors;
        using (IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(Project.OwnerHWnd.Handle.ToInt32()))
        {
          validator.ProgressDialog = progressBar;
          foundErrors = validator.Validate();
          Errors.Add(foundErrors);
        }
      }
      catch (System.Exception)
      {
        // Clearing on failure means a partial result set is never exposed.
        Errors.Clear();
        throw;
      }

      // Errors whose shape is null or empty are dropped after validation. This runs only on the
      // normal path and not in ValidateForTest.
      RemoveErrorsWithEmptyShape(); // hack for AR-109
    }

    private void RemoveErrorsWithEmptyShape()
    {
      // The matches are copied into an array first so that removing from Errors does not change
      // the sequence being enumerated.
      var errorsWithEmptyShape = Errors.Where(e => e.Shape.IsNullOrEmpty()).ToArray();
      foreach (IFogTopologyError error in errorsWithEmptyShape)
      {
        Errors.Remove(error);
      }
    }

    /// <summary>
    /// Same flow as Validate, but with a no-op element geometry check, demo mode, no progress
    /// dialog and no empty-shape filtering.
    /// </summary>
    public void ValidateForTest(IEnvelope areaToValidate)
    {
      Errors.Clear();

      bool topologyContainsRules = m_rules.Any(rule => rule.Active);
      if (!topologyContainsRules) return;

      try
      {
        var validator = InstantiateTopologyValidator(areaToValidate);
        validator.GeometryValidator = new ElementGeometryValidatorForTest();
        validator.IntersectionClassConstructor = IntersectionClassConstructor;
        validator.IsDemoMode = true;
        validator.ProgressDialog = null;
        var foundErrors = validator.Validate();
        Errors.Add(foundErrors);
      }
      catch (System.Exception)
      {
        Errors.Clear();
        throw;
      }
    }

    /// <summary>
    /// This checker accepts every element and feature class without doing anything.
    /// </summary>
    private class ElementGeometryValidatorForTest : IFogElementGeometryValidator
    {
      public void Validate(IFogElement[] elements, IFogProgressBar progressBar)
      {}

      public void Validate(IFeatureClass[] feaureClasses, IFogProgressBar progressBar)
      {}
    }

    /// <summary>
    /// Collections of topology rules
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Count = {Count}")]
    protected class TopologyRuleCollection : KeyedCollection<string, IFogTopologyRule>
    {
      public TopologyRuleCollection()
        : base(StringComparer.CurrentCultureIgnoreCase)
      { }

      /// <summary>
      /// When implemented in a derived class, extracts the key from the specified element.
      /// </summary>
      /// <param name="item">The element from which to extract the key.</param>
      /// <returns>The key for the specified element.</returns>
      protected override string GetKeyForItem(IFogTopologyRule item)
      {
        return item.Name;
      }
    }

    #region ERROR CORRECTION BRANCH

    /// <summary>
    /// List of possible topology error corrections strategies
    /// </summary>
    public IList<IFogTopologyErrorCorrectionStrategy> ErrorCorrectionStrategies { get; set; }

    /// <summary>
    /// This must be set before fixing, because the corrector dereferences it with no null check.
    /// </summary>
    public IFogTopologyErrorCorrectionStrategy ActiveErrorCorrectionStrategy { get; set; }

    /// <summary>
    /// Gets the errors found after last topology validation.
    /// </summary>
    public IFogTopologyErrors Errors { get; private set; }

    /// <summary>
    /// Tryies to fix all the found errors.
    /// </summary>
    public void FixTopologyErrors()
    {
      FixTopologyErrors(Errors);
    }

    /// <summary>
    /// Tryies to fix all the errors in passed collection. Adds its resolution to edit operation
    /// after finish.
    /// </summary>
    /// <param name="errors">Errors to fix.</param>
    public void FixTopologyErrors(IEnumerable<IFogTopologyError> errors)
    {
      // Errors marked as exceptions are skipped, and nothing is opened when no fixable error
      // remains.
      var errorsToFix = errors.Where(error => !error.IsException).ToList();
      if (errorsToFix.Count == 0) return;
      FogWorkspaceEditingOperation editOperation = FogWorkspaceEditingOperation.Create(Structure.Workspace);

      try
      {
        using (IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(Project.OwnerHWnd.Handle.ToInt32()))
        {
          var corrector = InstantiateTopologyCorrector();
          corrector.ProgressDialog = progressBar;

          // Editing starts inside the progress scope, so one edit session covers both the
          // correction pass and the multipart explode pass and can be undone as one step.
          editOperation.StartEditing();

          var foundErrors = corrector.Correct(errorsToFix);

          // The edit is committed before errors are removed from Errors. If it throws, the edit is
          // aborted and Errors is left as it was.
          editOperation.StopEditing(FOG.Common.Properties.Resources.TOPOLOGY_FIX_ERRORS);

          foreach (IFogTopologyError error in foundErrors)
          {
            // Only errors the corrector reports as fixed leave the collection. Errors that were
            // not fixed stay visible.
            Errors.Remove(error);
          }

        }
      }
      catch (System.Exception)
      {
        editOperation.AbortEditing();
        throw;
      }

      // The refresh runs only on success, because the catch block rethrows.
      Context.ActiveView.Refresh();
    }

    #endregion
  }
}
