/*
 * Holds a camera interface's display name, its implementing type and its number of exposure steps,
 * set through the constructor; only subclasses can change them afterwards.
 */
using norraRia.easyMarker.Interop.Settings;
using System;

namespace norraRia.easyMarker
{
	public class eMCameraInterfaceInfo : IeMCameraInterfaceInfo
	{
		public eMCameraInterfaceInfo(string name, Type interfaceType, int exposuresSteps)
		{
			Name = name;
			Type = interfaceType;
			ExposuresSteps = exposuresSteps;
		}

		public string Name { get; protected set; }
		
		public Type Type { get; protected set; }

		public int ExposuresSteps { get; protected set; }
	}
}
