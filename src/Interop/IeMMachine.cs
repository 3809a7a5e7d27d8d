namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// The machine that the host hands in; positions are in mm.
	/// </summary>
	public interface IeMMachine
	{
		eMVector Position { get; }

		bool IsMoving { get; }

		void GoTo(double x, double y, double z);
	}
}
