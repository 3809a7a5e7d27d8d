/*
 * Serializable camera configuration, which holds the interface name, the mounting offset, the
 * working height and orientation, and the exposure step.
 */
using System.Runtime.Serialization;
using norraRia.easyMarker.Interop;

namespace norraRia.easyMarker.Model
{
	[DataContract(Name="CameraSettings", Namespace="norraRia.easyMarker.Model")]
	public class CameraSettings
	{
		[DataMember]
		public string CameraInterfaceName { get; set; }
		[DataMember]
		public double CameraOffsetX { get; set; }
		[DataMember]
		public double CameraOffsetY { get; set; }
		[DataMember]
		public int CameraZ { get; set; }
		[DataMember]
		public CameraOrientationMode OrientationMode { get; set; }

		/// <summary>
		/// This property is not a DataMember, so it is rebuilt from the two offset fields on every
		/// read. RecognitionState subtracts it from target positions before moving the machine.
		/// </summary>
		public eMVector OffsetVector
		{
			get { return new eMVector(CameraOffsetX, CameraOffsetY); }
		}

		[DataMember]
		public int ExposureStep { get; set; }
	}
}
