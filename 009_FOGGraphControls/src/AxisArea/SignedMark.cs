using FOG.Interfaces;

namespace FOG.GraphControls.AxisArea
{
	/// <summary>
	/// A labelled (major) mark: its device position and its text.
	/// </summary>
	internal sealed class SignedMark : ISignedMark
	{
		public SignedMark(int mark, string label)
		{
			Mark = mark;
			Label = label;
		}

		public int Mark { get; set; }

		public string Label { get; set; }
	}
}
