/*
 * Builds the overlap topology rules that the plugin host uses to check the 2D flooding data.
 * GetTopologyRules picks the element names for each rule and passes them to GetTopologyRule.
 * GetTopologyRule looks up each name through DatabaseTools.GetIFogElement in the shared core
 * structure and wraps that element's ESRI feature class as an editable topology feature class. The
 * two group helpers use the same lookup but build FogTopologyGroup objects that hold the raw
 * feature classes. Every lookup reads the core structure from the structure context, so that
 * structure must be available before any of these methods run.
 */
using FOG.Interfaces;
using FOG.Project.Topology;
using FOG.Project.Topology.Rules;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.HystemExtran7;
using System;
using System.Collections.Generic;

namespace CalveNia.HE7Flooding2D.Topology
{
    class TopologyProvider :  ITopologyProvider
    {
        /// <summary>
        /// the type of the plugin
        /// </summary>
        public PluginMethodType MethodType
        {
            get
            {
                return PluginMethodType.TOPOLOGY_PROVIDER;
            }
        }

        /// <summary>
        /// create topology rules
        /// </summary>
        /// <returns></returns>
        public List<IFogTopologyRule> GetTopologyRules()
        {
            List<IFogTopologyRule> result = new List<IFogTopologyRule>();
            // Each rule gets its own list of element names, and the order of the names sets the
            // order of the feature classes in that rule.
            List<string> boundarieElements = new List<string>() { Flooding2DStructureConstants.Boundaries.ELEMENT_NAME };
            var boundarieOverlapRule = GetTopologyRule(Resources.OVERLAP_BOUNDARIES, boundarieElements, true);
            result.Add(boundarieOverlapRule);
            List<string> groundclassElements = new List<string>() { Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME };
            var groundclassOverlapRule = GetTopologyRule(Resources.OVERLAP_GROUNDCLASS_AREAS, groundclassElements, true);
            result.Add(groundclassOverlapRule);
            // Buildings and measures are checked together, so both feature classes go into one
            // overlap rule.
            List<string> buildingsAndMeasuresElements = new List<string>() { Flooding2DStructureConstants.Buildings.ELEMENT_NAME, Flooding2DStructureConstants.Measures.ELEMENT_NAME };
            var buildingsAndMeasuresOverlapRule = GetTopologyRule(Resources.OVERLAP_BUILDINGS_AND_MEASURES, buildingsAndMeasuresElements, true);
            result.Add(buildingsAndMeasuresOverlapRule);
            List<string> buildingsAndSiteareasElements = new List<string>() { Flooding2DStructureConstants.Buildings.ELEMENT_NAME, He7StructureConstants.Greens.ELEMENT_NAME, He7StructureConstants.Roads.ELEMENT_NAME, He7StructureConstants.Waters.ELEMENT_NAME };
            // This rule covers buildings plus the greens, roads and waters elements and is the
            // only one created with active set to false. The other three rules are active by
            // default.
            var buildingsAndSiteareasOverlapRule = GetTopologyRule(Resources.OVERLAP_BUILDINGS_SITE_AREAS, buildingsAndSiteareasElements, false);
            result.Add(buildingsAndSiteareasOverlapRule);
            // The list always holds four rules, in this order: boundaries, ground class areas,
            // buildings with measures, and buildings with site areas.
            return result;
        }

        /// <summary>
        /// create complex topology rule
        /// </summary>
        /// <param name="ruleName">name of resource for rule name as translation</param>
        /// <param name="elementNames">list of elementnames</param>
        /// <param name="active">true if rule is per default active</param>
        /// <returns>the created rule</returns>
        private FogTopologyRule GetTopologyRule(string ruleName, IEnumerable<string> elementNames, bool active)
        {
            // The variable is declared as the base FogTopologyRule, but the instance is always an
            // overlap rule.
            FogTopologyRule rule = new FogTopologyOverlapRule();
            List<IFogElement> elements = new List<IFogElement>();
            IFogElement element;
            foreach (string elementName in elementNames)
            {
                // Each name is resolved through the shared core structure, so the element list has
                // one entry per name, in the same order.
                Utilities.DatabaseTools.GetIFogElement(elementName, out element);
                elements.Add(element);
            }
            IFogTopologyFeatureClass[] classes;
            {
                // The inner block only limits the scope of tempClasses. The rule is filled in and
                // returned from inside it.
                List<IFogTopologyFeatureClass> tempClasses = new List<IFogTopologyFeatureClass>();
                foreach (IFogElement fogElement in elements)
                {
                    FogTopologyFeatureClass buildingClass = new FogTopologyFeatureClass();
                    buildingClass.FeatureClass = fogElement.ESRIFeatureClass;
                    // Every feature class that goes into the rule is marked editable.
                    buildingClass.IsEditable = true;
                    tempClasses.Add(buildingClass);
                }
                classes = tempClasses.ToArray();
                rule.Classes = classes;
                // The rule's name is the resource string passed in by the caller, not a fixed
                // text.
                rule.Name = ruleName;
                rule.Active = active;
                // Every rule built here is scoped as a DATASET rule.
                rule.Type = FogTopologyRuleType.DATASET;
                return rule;
            }
        }


        /// <summary>
        /// create page with elements that contain geometric values
        /// </summary>
        /// <param name="elementName">the element of the page</param>
        /// <returns></returns>
        private FogTopologyGroup GetTopologyGroupContainingOnlyOneElement(string elementName)
        {
            IFogElement element;
            Utilities.DatabaseTools.GetIFogElement(elementName, out element);
            List<ESRI.ArcGIS.Geodatabase.IFeatureClass> classes = new List<ESRI.ArcGIS.Geodatabase.IFeatureClass>() { element.ESRIFeatureClass };
            // The group is named after the element's DBName and holds only that element's one
            // feature class.
            FogTopologyGroup group = new FogTopologyGroup() { Name = element.DBName, Classes = classes };
            return group;
        }

        /// <summary>
        /// create complex page with elementsnames
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="elementNames"></param>
        /// <returns></returns>
        private FogTopologyGroup GetTopologyGroup(string groupName, IEnumerable<string> elementNames)
        {
            List<ESRI.ArcGIS.Geodatabase.IFeatureClass> elements = new List<ESRI.ArcGIS.Geodatabase.IFeatureClass>();
            foreach (string elementName in elementNames)
            {
                IFogElement element;
                Utilities.DatabaseTools.GetIFogElement(elementName, out element);
                elements.Add(element.ESRIFeatureClass);
            }
            // Unlike the single-element variant, the group name comes from the caller, and the
            // feature classes keep the order of elementNames.
            FogTopologyGroup group = new FogTopologyGroup() { Name = groupName, Classes = elements };
            return group;
        }
    }
}
