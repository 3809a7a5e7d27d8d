using System;

namespace norraRia.easyMarker.Interop.Settings
{
	/// <summary>
	/// One camera interface on offer; Type is handed to the service locator to create it.
	/// </summary>
	public interface IeMCameraInterfaceInfo
	{
		string Name { get; }

		Type Type { get; }

		int ExposuresSteps { get; }
	}
}
