/*
 * Seeds the 2D ground class table with default rows when it holds none. CreateDefaultGoundClass_2D
 * gets the core structure from the shared Fog2DStructureContext and checks the ground class
 * element. Only if that element is empty does it open a workspace edit, write each entry from
 * CreateDefaultGroundClass_2D_List through its own insert cursor, and commit the edit under a
 * named operation. Any exception aborts the edit and is rethrown, so a partial set of defaults is
 * never committed.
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
    public class GroundClass2D
    {
       /// <summary>
       /// Carries the values of one default row until they are copied, field by field, into a row
       /// buffer.
       /// </summary>
       private struct GroundclassStruct
        {
            public GroundclassStruct(int id, string description, double manningSticklerCoefficient)
           {
               Id = id;
               Description = description;
               ManningSticklerCoefficient = manningSticklerCoefficient;
           }
           
            internal int Id;
            internal string Description;
            internal double ManningSticklerCoefficient;
        }

       /// <summary>
       /// Builds the list of defaults: a single default class whose coefficient of 80 lies inside
       /// the 1 to 200 range that GroundClassValidator.ValidateManningStrickler accepts.
       /// </summary>
       private static List<GroundclassStruct> CreateDefaultGroundClass_2D_List()
       {
           List<GroundclassStruct> list = new List<GroundclassStruct>();

           list.Add(new GroundclassStruct(Flooding2DStructureConstants.Groundclasses.DEFAULT_CLASS, Resources.STR_DEFAULTVALUE_DEFAULT, 80));

           return list;
       }
       internal static void CreateDefaultGoundClass_2D()
        {
            HeCoreStructure he7Structure = Fog2DStructureContext.Instance.GetHeCoreStructure();
            // With no core structure loaded there is nothing to seed, so the method returns
            // without error.
            if (he7Structure == null)
           {
               return;
            }
            var soilParameter2DElement = he7Structure[Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME];

            // Defaults are written only when the table has no rows, so calling this again on a
            // filled table adds no duplicates and leaves user entries untouched.
            if (soilParameter2DElement.IsEmpty)
            {
            
               FogWorkspaceEditingOperation workSpaceEdit = null;
               try
               {
                   workSpaceEdit = FogWorkspaceEditingOperation.Create(soilParameter2DElement.Workspace);
                   // Editing is started before any cursor is made; from here on, every path ends
                   // in either StopEditing or AbortEditing.
                   workSpaceEdit.StartEditing();
                   ITable soilParameter2DTable = soilParameter2DElement.ESRITable;

                   var soilParameter2D_List = CreateDefaultGroundClass_2D_List();
                    foreach (var item in soilParameter2D_List)
                    {
                         // A fresh cursor is made for each row and disposed in the finally block,
                         // even when the insert throws.
                         var insertCursor = FOGCursor.MakeInsertCursor(soilParameter2DTable, false);
                        try
                        {
                            var newRow = GdbUtils.CreateRowBuffer(soilParameter2DElement.ESRITable);
                            soilParameter2DElement.SetRowValue(newRow, Flooding2DStructureConstants.Groundclasses.ID, item.Id);
                            soilParameter2DElement.SetRowValue(newRow, Flooding2DStructureConstants.Groundclasses.DESCRIPTION, item.Description);
                            soilParameter2DElement.SetRowValue(newRow, Flooding2DStructureConstants.Groundclasses.MANNING_STRICKLER_COEFFICIENT, item.ManningSticklerCoefficient);
                             // The row updater sees the buffer before InsertRow, so whatever it
                             // sets on the new row is stored with it.
                             he7Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingRow(newRow,
                                soilParameter2DElement.ESRITable);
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
                   
                   workSpaceEdit.StopEditing(Resources.CREATE_DEFAULT_SOILTYPES_2D);
               }
               catch (Exception)
               {
                   // workSpaceEdit is still null if Create threw; otherwise the edit is rolled
                   // back before the exception is rethrown to the caller.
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
