namespace norraRia.easyMarker.Processing
{
	/// <summary>
	/// One kind of marker the recognizer finds; TypeId is stored as MarkerTypeId.
	/// </summary>
	public class MarkerTypeInfo
	{
		public MarkerTypeInfo(int typeId, string name)
		{
			TypeId = typeId;
			Name = name;
		}

		public int TypeId { get; private set; }

		public string Name { get; private set; }
	}
}
