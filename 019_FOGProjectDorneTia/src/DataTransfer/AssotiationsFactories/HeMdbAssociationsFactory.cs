/*
 * Pairs structure element fields with columns of named database tables, one rule set per element
 * kind, and registers each set with the base factory through AddAssociation. Each Create method
 * builds a HeTableAssociations for one element and tags it with a content type. It then fills a
 * TableFieldAssociations with field-to-column pairs, attaches that as the main table and registers
 * the result. Subcatchment and outlet rules are built here; the other element kinds are left to
 * subclasses.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.DataTransfer.AssotiationsFactories
{
    public abstract class HeMdbAssociationsFactory : HeAssociationsFactory
    {
        protected HeMdbAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
        }

        /// <summary>
        /// Builds the subcatchment rule set, which pairs five structure fields with columns of the
        /// "Teileinzugsgebiet" table and is tagged with the Subcatchment content type.
        /// </summary>
        protected void CreateSubcatchmentTableRules()
        {
            HeTableAssociations associations;

            associations = new HeTableAssociations(
                                HeStructureConstants.Subcatchments.ELEMENT_NAME,
                                this.Structure);

            // ContentType holds a short, so the enum value is cast.
            associations.ContentType = (short) HeContentType.Subcatchment;

            TableFieldAssociations subcatchmentFields =
                new TableFieldAssociations(HeStructureConstants.Subcatchments.ELEMENT_NAME,
                                            "Teileinzugsgebiet",
                                            this.Structure);

            subcatchmentFields.Add(HeStructureConstants.Subcatchments.NAME, "Name");

            subcatchmentFields.Add(HeStructureConstants.Subcatchments.POPULATION_DENSITY, "Einwohnerdichte");

            subcatchmentFields.Add(HeStructureConstants.Subcatchments.WATER_CONSUMPTION, "Wasserverbrauch");

            subcatchmentFields.Add(HeStructureConstants.Subcatchments.AVG_HOURLY_USAGE, "Stundenmittel");

            subcatchmentFields.Add(HeStructureConstants.Subcatchments.INFILTRATION_WATER, "Fremdwasserzuschlag");

            // The main table name must match the table name given to the TableFieldAssociations
            // above.
            associations.AddMainTable("Teileinzugsgebiet", subcatchmentFields);
            this.AddAssociation(associations);
        }


        /// <summary>
        /// Builds the outlet rule set: the ID, type and water level map straight to columns of the
        /// "Auslaß" table, while the one-way flag goes through a converter.
        /// </summary>
        protected void CreateOutletTableRules()
        {
            HeTableAssociations objectAssociations;
            objectAssociations = new HeTableAssociations(
                                    HeStructureConstants.Outlets.ELEMENT_NAME,
                                    this.Structure);
            objectAssociations.ContentType = (short)HeContentType.Junction;

            TableFieldAssociations objFields =
                new TableFieldAssociations(HeStructureConstants.Outlets.ELEMENT_NAME,
                                            "Auslaß",
                                            this.Structure);           

            objFields.Add(HeStructureConstants.Outlets.OUTLET_ID, "Name");
            // ONE_WAY has no column of its own; this Add overload returns a converter, which
            // derives the flag from the "Typ" column through the lookup below, so a stored 1 gives
            // false and a 2 gives true.
            FieldDataConverter converter = objFields.Add(HeStructureConstants.Outlets.ONE_WAY);
            converter.AddField("Typ", new Dictionary<short, bool>()
                                            {
                                                {1,false},
                                                {2,true}
                                            });
            objFields.Add(HeStructureConstants.Outlets.TYPE, "Außenwasserstandskennziffer");
            objFields.Add(HeStructureConstants.Outlets.WATER_LEVEL, "Außenwasserstand");


            objectAssociations.AddMainTable("Auslaß", objFields);
            this.AddAssociation(objectAssociations);
        }

        /// <summary>
        /// Each abstract builder below supplies the rules for one more element kind; this class
        /// builds none of them, so every subclass must implement all of them.
        /// </summary>
        protected abstract void CreatePipeTableRules();

        protected abstract void CreateManholeTableRules();

        protected abstract void CreateWeirTableRules();

        protected abstract void CreatePumpTableRules();

        protected abstract void CreateThrottleRules();

        protected abstract void CreateQControllerRules();

        protected abstract void CreateHControllerRules();

        protected abstract void CreateConnectionPointTableRules();

        protected abstract void CreateOrificeTableRules();

        protected abstract void CreateBasinTableRules();

        protected abstract void CreateRaingaugeRules();
    }
}
