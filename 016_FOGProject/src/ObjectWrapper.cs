/*
 * Pairs a value with display text; ToString returns the text, so list controls show the label.
 */
using FOG.Common;

using FOG.Interfaces;

namespace FOG.Project
{
	public sealed class ObjectWrapper : IObjectWrapper
	{
		public ObjectWrapper(object vValue, string vText)
		{
			Value = vValue;
			Text = vText;
		}

		#region IObjectWrapper
		public object Value { get; set; }
		public string Text { get; set; }
		#endregion

		public override string ToString()
		{
			return Text;
		}
	}
}
