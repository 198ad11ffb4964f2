/*
 * Interfaces for label expressions. Expressions nest as a tree: an expression can hold
 * subexpressions, and each one turns into VB expression text for a given target element. Before
 * the final expression is built, the caller gathers every subexpression that needs preparatory
 * code and emits that code for each of them. Each subexpression's code stays apart from the others
 * through its PreparatoryVariableName. Then ToVbExpression is called on the root. The smaller
 * interfaces add text, alias, field-name and numeric-format data to this base.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia.Settings.Labelling
{
  public interface ILabelExpression : IModifiableSetting, IFogClone
  {
    /// <summary>
    /// Redeclared so that implementers must give the display text.
    /// </summary>
    string ToString();

    /// <summary>
    /// Collects the subexpressions whose VB helper code has to be emitted before ToVbExpression is
    /// used.
    /// </summary>
    IEnumerable<ILabelExpression> GetAllSubexpressionsRequiringPreparatoryVbCode(IFogElement targetElement);

    /// <summary>
    /// Gives only this expression's own preparatory code, not that of its children;
    /// GetAllSubexpressionsRequiringPreparatoryVbCode is what collects the tree.
    /// </summary>
    string GetPersonalPreparatoryVbExpression(IFogElement targetElement);
		/// <summary>
		/// Name under which the preparatory code stores its result, so the main expression can
		/// refer to it.
		/// </summary>
		string PreparatoryVariableName { get; set; }
		bool HasPreparatoryVbExpression { get; }

    string ToVbExpression(IFogElement targetElement);

    /// <summary>
    /// The children in the order they were appended; AppendExpression, RemoveLastExpression and
    /// ClearAll change this sequence.
    /// </summary>
    IEnumerable<ILabelExpression> ContainedExpressions { get; }
    void AppendExpression(ILabelExpression expression);
		void RemoveLastExpression();
    void ClearAll();
    bool ContainsSubexpressions { get; }
  }

  public interface IMultiFieldLabelExpression: ILabelExpression
  {
    /// <summary>
    /// Every field an expression depends on, qualified for the target element, as opposed to the
    /// single field of ISingleFieldLabelExpression.
    /// </summary>
    IEnumerable<string> GetAllQualifiedFieldNames(IFogElement targetElement);
  }

  public interface IInternalFieldLabelExpression: IAliasLabelExpression
  {
    string InternalFieldName { get; set; }
  }

  public interface ITextLabelExpression: ILabelExpression
  {
    string Text { get; set; }
  }

  public interface ISingleFieldLabelExpression: IAliasLabelExpression
  {
    string GetQualifiedFieldName(IFogElement targetElement);
  }

  public interface IDatabaseFieldLabelExpression: ISingleFieldLabelExpression
  {
    string FieldName { get; set; }
  }

  public interface IAliasLabelExpression: ILabelExpression
  {
    string AliasName { get; set; }
  }

  /// <summary>
  /// Precision is the number of decimal places shown.
  /// </summary>
  public interface INumericFieldWithUnitsLabelExpression
  {
    /// <summary>
    /// This interface does not derive from ILabelExpression, so classes combine it with one of the
    /// expression interfaces.
    /// </summary>
    string Units { get; set; }
    int Precision { get; set; }
  }

  public interface IFormattedNumericFieldLabelExpression: INumericFieldWithUnitsLabelExpression
  {
    bool ShowUnits { get; set; }
    bool IncludeLeadingDigit { get; set; }
    bool GroupDigits { get; set; }
  }

	/// <summary>
	/// Stands apart from the expression hierarchy: any type that can name a field and qualify it
	/// for a target element.
	/// </summary>
	public interface IFieldNameProvider
	{
		string FieldIdentifier { get; set; }
		string ToQualifiedDatabaseFieldName(IFogElement targetElement);
	}
}
