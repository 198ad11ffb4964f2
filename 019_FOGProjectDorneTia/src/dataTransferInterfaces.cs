/*
 * Declares a section converter type option, CAD layer info naming layer, field and table, and a
 * dataset association that carries it.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
  public interface IHeConvertSectionOptions
  {
    Type SectionConverterType { get; }
  }

  internal interface IHeCadLayerDatasetInfo
  {
    string LayerName { get; }
    string LayerFieldName { get; }
    string TableName { get; }
  }

  internal interface IHeDataTransferDatasetAssociation: IDataTransferDatasetAssociation
  {
    IHeCadLayerDatasetInfo LayerInfo { get; set; }
  }
}
