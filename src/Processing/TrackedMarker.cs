using System.Collections.Generic;
using System.Linq;
using norraRia.easyMarker.Interop;

namespace norraRia.easyMarker.Processing
{
	/// <summary>
	/// A marker followed over the frames: its position and size average its samples, and each
	/// frame records whether it was seen.
	/// </summary>
	internal class TrackedMarker : IImageSpaceMarker
	{
		private Queue<bool> _records = new Queue<bool>();
		private Queue<CircleInfo> _samples = new Queue<CircleInfo>();

		public TrackedMarker(CircleInfo circle)
		{
			Center = new eMVector(circle.Center.X, circle.Center.Y);
			Radius = circle.Radius;
		}

		public eMVector Center { get; private set; }

		public double Radius { get; private set; }

		/// <summary>
		/// Frames in a row in which the marker was not seen.
		/// </summary>
		public int UnseenTicks { get; private set; }

		public bool Contains(CircleInfo circle)
		{
			return (new eMVector(circle.Center.X, circle.Center.Y) - Center).Length <= Radius;
		}

		public void AddSample(CircleInfo circle, int maxDataCount)
		{
			_samples.Enqueue(circle);
			while (_samples.Count > maxDataCount)
				_samples.Dequeue();

			Center = new eMVector(_samples.Average(el => el.Center.X), _samples.Average(el => el.Center.Y));
			Radius = _samples.Average(el => el.Radius);
		}

		/// <summary>
		/// Records one frame, keeping the last maxDataCount records.
		/// </summary>
		public void RecordFrame(bool seen, int maxDataCount)
		{
			_records.Enqueue(seen);
			while (_records.Count > maxDataCount)
				_records.Dequeue();

			UnseenTicks = seen ? 0 : UnseenTicks + 1;
		}

		public int GetMarkerConfidentialityPercent(int maxDataCount)
		{
			return _records.Count(el => el) * 100 / maxDataCount;
		}

		/// <summary>
		/// Clears the records and samples; the position and size stay until the next sample.
		/// </summary>
		public void Reset()
		{
			_records.Clear();
			_samples.Clear();
		}
	}
}
