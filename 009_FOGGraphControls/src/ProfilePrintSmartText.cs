/*
 * Pairs a text element name and a description, both shown in the batch dialog, with a delegate
 * that computes that element's text for a given longitudinal section.
 */
using FOG.Interfaces;

namespace FOG.GraphControls
{
	internal class ProfilePrintSmartText
	{
		public delegate string GetSmartString(IFOGLongitudinalSection section);

		public ProfilePrintSmartText(string name, string description, GetSmartString action)
		{
			SmartElementName = name;
			Description = description;
			Action = action;
		}

		public string SmartElementName { get; private set; }
		public string Description { get; private set; }
		public GetSmartString Action { get; set; }
	}
}
