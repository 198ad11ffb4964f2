using System;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace CalveNia.HE7Flooding2D.Utilities
{
    static class XmlTools
    {
        /// <summary>
        /// add a new attribut to a node with a value
        /// </summary>
        /// <param name="node">the node</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute value</param>
        public static void AddAttributeToNode(XmlNode node, string name, string value)
        {
            // node.OwnerDocument is null when node is itself an XmlDocument, so node must be an
            // element.
            XmlAttribute dblAttribute = node.OwnerDocument.CreateAttribute(name);
            dblAttribute.Value = value;
            node.Attributes.Append(dblAttribute);
        }

        /// <summary>
        /// add a new attribut to a node with a value
        /// </summary>
        /// <param name="node">the node</param>
        /// <param name="name">the name of the attribute</param>
        /// <param name="value">the value of the attribute value</param>
        public static void AddAttributeToNode(XmlNode node, string name, int value)
        {
            // Convert.ToString uses the current culture, while the double helpers write
            // culture-independent text.
            AddAttributeToNode(node, name, Convert.ToString(value));
        }

        /// <summary>
        /// add a child node with a nullable double value
        /// </summary>
        /// <param name="doc">the parent document</param>
        /// <param name="node">the child node</param>
        /// <param name="childNodeName">the name of the child node</param>
        /// <param name="value">nullable double value</param>
        public static void AddDoubleChildNodeToNode(XmlDocument doc, XmlNode node, string childNodeName, double? value)
        {
            // Three decimals are the default precision.
            AddDoubleChildNodeToNode(doc, node, childNodeName, value, 3);
        }

        /// <summary>
        /// add a child node with a nullable double value, with exact length behind the comma
        /// </summary>
        /// <param name="doc">the parent document</param>
        /// <param name="node">the child node</param>
        /// <param name="childNodeName">the name of the child node</param>
        /// <param name="value">nullable double value</param>
        /// <param name="length">digit to add exactly</param>
        public static void AddDoubleChildNodeToNode(XmlDocument doc, XmlNode node, string childNodeName, double? value, uint length)
        {
            // A null value adds nothing, unlike CreateChildNodeWithValue, which writes an empty
            // element.
            if (value == null)
            {
                return;
            }
            XmlElement dblNode = doc.CreateElement(childNodeName);
            dblNode.InnerText = ConversionTools.FormatDouble((double)value, length);
            node.AppendChild(dblNode);
        }

        /// <summary>
        /// create a chield node to a parent node
        /// </summary>
        /// <param name="doc">the parent document</param>
        /// <param name="parent">the parent node</param>
        /// <param name="childNodeName">name of the child node</param>
        /// <param name="value">string value of the child node</param>
        /// <returns></returns>
        public static XmlNode CreateChildNodeWithValue(XmlDocument doc, XmlNode parent, string childNodeName, string value)
        {
            // Only null skips the node. An empty string still creates an empty element.
            if (value == null)
                return null;

            XmlNode childNode = doc.CreateElement(childNodeName);
            childNode.InnerText = value;
            parent.AppendChild(childNode);

            return childNode;
        }

        /// <summary>
        /// create a chield node to a parent node
        /// </summary>
        /// <param name="doc">the parent document</param>
        /// <param name="parent">the parent node</param>
        /// <param name="childNodeName">name of the child node</param>
        /// <param name="value">integer value of the child node</param>
        /// <returns></returns>
        public static XmlNode CreateChildNodeWithValue(XmlDocument doc, XmlNode parent, string childNodeName, int value)
        {
            return CreateChildNodeWithValue(doc, parent, childNodeName, Convert.ToString(value));
        }

        /// <summary>
        /// create a chield node to a parent node
        /// </summary>
        /// <param name="doc">the parent document</param>
        /// <param name="parent">the parent node</param>
        /// <param name="childNodeName">name of the child node</param>
        /// <param name="value">double value of the child node</param>
        /// <param name="length">digit to add exactly</param>
        /// <returns></returns>
        public static XmlNode CreateChildNodeWithValue(XmlDocument doc, XmlNode parent, string childNodeName, double? value, uint length)
        {
            if(value.HasValue)
            {
                return CreateChildNodeWithValue(doc, parent, childNodeName, ConversionTools.FormatDouble((double)value, length));
            }
            // A missing double still produces an element, with empty text, so the element is
            // always present in the output.
            return CreateChildNodeWithValue(doc, parent, childNodeName, "");
        }

        /// <summary>
        /// selects a xmlnode with a xpath and returns the value as integer
        /// </summary>
        /// <param name="navigator">the navigation node</param>
        /// <param name="path">the xpath to the node</param>
        /// <returns>int value</returns>
        public static int? GetSingleIntValueFromPath(XPathNavigator navigator, string path)
        {
            XPathNavigator node = navigator.SelectSingleNode(path);
            if(node==null)
            {
                return null;
            }
            try
            {
                // A missing node and a value that cannot be parsed both give null.
                return node.ValueAsInt;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// selects a xmlnode with a xpath and returns the value as double
        /// </summary>
        /// <param name="navigator">the navigation node</param>
        /// <param name="path">the xpath to the node</param>
        /// <returns>double value</returns>
        public static double? GetSingleDoubleValueFromPath(XPathNavigator navigator, string path)
        {
            XPathNavigator node = navigator.SelectSingleNode(path);
            if (node == null)
            {
                return null;
            }
            try
            {
                return node.ValueAsDouble;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// selects a xmlnode with a xpath and returns the value as string
        /// </summary>
        /// <param name="navigator">the navigation node</param>
        /// <param name="path">the xpath to the node</param>
        /// <returns>string value</returns>
        public static string GetSingleStringFromPath(XPathNavigator navigator, string path)
        {
            XPathNavigator node = navigator.SelectSingleNode(path);
            if (node == null)
            {
                return null;
            }
            try
            {
                return node.Value;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// selects a xmlnode with a xpath and returns the value as DateTime
        /// </summary>
        /// <param name="navigator">the navigation node</param>
        /// <param name="path">the xpath to the node</param>
        /// <returns>DateTime value</returns>
        public static DateTime? GetSingleDateTimeFromPath(XPathNavigator navigator, string path)
        {
            XPathNavigator node = navigator.SelectSingleNode(path);
            if (node == null)
            {
                return null;
            }
            try
            {
                // ValueAsDateTime expects XML Schema date-time text. Any other format gives null.
                DateTime? result = node.ValueAsDateTime;
                return result;
            }
            catch
            {
                return null;
            }
        }
    }
}
