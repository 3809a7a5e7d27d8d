/*
 * Serializable settings for marker recognition, covering the line detection limits, the
 * recognition mode, marker lifetime and history size, and the marker's offset, type and diameter.
 */
using System.Runtime.Serialization;

namespace norraRia.easyMarker.Processing
{
	[DataContract(Name="MarkerRecognizerSettings", Namespace="norraRia.easyMarker.Processing")]
	public class MarkerRecognizerSettings
	{
		[DataMember]
		public int LineThreshold { get; set; }
		[DataMember]
		public int MinLineLen { get; set; }
		[DataMember]
		public int MaxLineGap { get; set; }
		[DataMember]
		public bool RetrieveProcessedImage { get; set; }
		[DataMember]
		public MarkerRecognitionMode RecognitionMode { get; set; }
		[DataMember]
		public int MaxMarkerLifeTicks { get; set; }
		[DataMember]
		public int MaxMarkerDataCount { get; set; }
		/// <summary>
		/// The X value is stored under the data member name "MarkerDistanceFromObject", so changing
		/// that name breaks reading settings that were saved earlier.
		/// </summary>
		[DataMember(Name="MarkerDistanceFromObject")]
		public double MarkerDistanceFromObjectX { get; set; }
		/// <summary>
		/// This value is nullable, unlike the X value, so serialized settings may leave it unset.
		/// </summary>
		[DataMember]
		public double? MarkerDistanceFromObjectY { get; set; }
		[DataMember]
		public int MarkerTypeId { get; set; }
		[DataMember]
		public double MarkerDiameterMM { get; set; }
		[DataMember]
		public double MarkerDiameterToleranceMM { get; set; }
	}
}
