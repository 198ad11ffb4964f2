/*
 * Seeds the 2D segment class table with default rows when it holds none.
 * CreateDefaultSegmentClasses gets the core structure from Fog2DStructureContext and checks the
 * segment class element. If it is empty, it writes the entries from CreateDefaultSegmentClass_List
 * inside one workspace edit, with one insert cursor per row, and commits under a named operation.
 * On any exception the edit is aborted and the exception rethrown, so no partial set remains.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Structure;
using FOG.Project.HystemExtran7;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.Objects
{
    public class SegmentClass2D
    {
       /// <summary>
       /// Carries the id, description and overflow height of one default row until they are copied
       /// into a row buffer.
       /// </summary>
       private struct SegementClassStruct
        {
           internal SegementClassStruct(int id, string description, double overflowHeight)
           {
               Id = id;
               Description = description;
               Overflow_Height = overflowHeight;
           }
           
           internal int Id;
           internal string Description;
           internal double Overflow_Height;
        }

       /// <summary>
       /// Two defaults: the open class with overflow height 0 and the closed class with overflow
       /// height 10000, each described by a resource string.
       /// </summary>
       private static List<SegementClassStruct> CreateDefaultSegmentClass_List()
       {
           List<SegementClassStruct> list = new List<SegementClassStruct>();

           list.Add(new SegementClassStruct(Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_OPEN, Resources.STR_DEFAULTVALUE_PERVIOUS, 0));
           list.Add(new SegementClassStruct(Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_CLOSED, Resources.STR_DEFAULTVALUE_IMPERVIOUS, 10000));

           return list;
       }
       internal static void CreateDefaultSegmentClasses()
       {
            HeCoreStructure heCoreStructure = Fog2DStructureContext.Instance.GetHeCoreStructure();
           // No core structure means nothing to seed; the method returns quietly.
           if (heCoreStructure == null)
           {
               return;
           }

           IFogElement segmentClasses = heCoreStructure[Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME];

           // Rows are inserted only into an empty table, so repeat calls add nothing and existing
           // classes stay as they are.
           if (segmentClasses.IsEmpty)
           {

               FogWorkspaceEditingOperation workSpaceEdit = null;
               try
               {
                   workSpaceEdit = FogWorkspaceEditingOperation.Create(segmentClasses.Workspace);
                   // The edit must be open before cursors are made; afterwards, success leads to
                   // StopEditing and failure to AbortEditing.
                   workSpaceEdit.StartEditing();
                   ITable segmentClassTable = segmentClasses.ESRITable;

                   var segmentClass_List = CreateDefaultSegmentClass_List();
                    foreach (var item in segmentClass_List)
                    {
                        // The cursor is per row and disposed in finally, whether or not InsertRow
                        // succeeds.
                        var insertCursor = FOGCursor.MakeInsertCursor(segmentClassTable, false);
                        try
                        {
                            var newRow = GdbUtils.CreateRowBuffer(segmentClasses.ESRITable); 
                            segmentClasses.SetRowValue(newRow, Flooding2DStructureConstants.SegmentClass.ID, item.Id);
                            segmentClasses.SetRowValue(newRow, Flooding2DStructureConstants.SegmentClass.DESCRIPTION, item.Description);
                            segmentClasses.SetRowValue(newRow, Flooding2DStructureConstants.SegmentClass.OVERFLOW_HEIGHT, item.Overflow_Height);
                            // The updater gets the buffer before insertion, so its changes to the
                            // row are stored along with the default values.
                            heCoreStructure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingRow(newRow,
                                segmentClasses.ESRITable);
                            insertCursor.InsertRow(newRow);

                        }
                        finally
                        {
                            if (insertCursor != null)
                            {
                                insertCursor.Dispose();
                            }
                        }
                    }
                   
                   workSpaceEdit.StopEditing(Resources.CREATE_DEFAULT_SEGMENTCLASSES);
               }
               catch (Exception)
               {
                   // workSpaceEdit is null only if Create threw; otherwise the open edit is rolled
                   // back, then the exception goes on to the caller.
                   if (workSpaceEdit != null)
                   {
                       workSpaceEdit.AbortEditing();
                   }
                   throw;
               }
           }
       }
    }
}
