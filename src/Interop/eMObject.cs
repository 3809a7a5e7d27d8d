namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// Units of an object's points.
	/// </summary>
	public enum eMObjectSpaceType
	{
		ObjectSpaceType_Mm,
		ObjectSpaceType_Pixels
	}

	/// <summary>
	/// One object handed in for recognition: its points and the units they are given in.
	/// </summary>
	public class eMObject
	{
		public eMVectorIdxList Points { get; set; }

		public eMObjectSpaceType ObjectSpace { get; set; }
	}
}
