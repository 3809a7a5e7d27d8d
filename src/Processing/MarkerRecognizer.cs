/*
 * Turns each 24-bit frame into a mask of marker pixels by comparing grey levels with the line
 * threshold. It then scans that one mask twice: a flood fill keeps round blobs as circles, and row
 * and column scans give runs as lines. Only the circles feed tracking. A circle joins the first
 * tracked marker whose averaged circle holds its centre, or else starts a new one. _markers is the
 * only state kept between RecognizeMarkers calls, and ResetMarkers and Dispose clear it. The three
 * integer settings are zero until LoadSettings runs, so the dark-marker mask stays empty until
 * then, because no grey is below 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using norraRia.easyMarker.Model;

namespace norraRia.easyMarker.Processing
{
	/// <summary>
	/// Finds round marker blobs and straight runs of marker pixels in the 24-bit frame, and
	/// tracks the blobs over the frames.
	/// </summary>
	[Export(typeof(IMarkerRecognizer))]
	public class MarkerRecognizer : IMarkerRecognizer
	{
		#region privates

		/// <summary>
		/// Serves both as the element name looked up in the host's list, ignoring case, and as the
		/// base of the settings file name.
		/// </summary>
		private const string SettingsName = "easyMarkerRecognizer";

		/// <summary>
		/// Light markers are chosen only by this id; any other id, 0 included, is matched as dark.
		/// </summary>
		private const int LightMarkerTypeId = 1;

		/// <summary>
		/// Each text is looked up in _culture at the moment it is read, so names follow the last
		/// SetCulture call.
		/// </summary>
		private static readonly ResourceManager _texts = new ResourceManager("norraRia.easyMarker.Processing.MarkerRecognizerTexts", typeof(MarkerRecognizer).Assembly);

		private CultureInfo _culture;

		/// <summary>
		/// The threshold is a grey level, 0 to 255 in the panel. The gap and the length are counted
		/// in pixels along a row or column.
		/// </summary>
		private int _lineThreshold;
		private int _maxLineGap;
		private int _minLineLen;

		/// <summary>
		/// True when the host keeps no settings list, so the settings go to a file.
		/// </summary>
		private bool _useSettingsFile;

		/// <summary>
		/// Markers stay in this list across frames until they go unseen too long or are cleared.
		/// </summary>
		private List<TrackedMarker> _markers = new List<TrackedMarker>();

		#endregion

		#region IMarkerRecognizer impl

		public IList<MarkerTypeInfo> AvailableMarkerTypes
		{
			get
			{
				// A new list is built on each read, so the names match the culture current at that
				// call.
				return new List<MarkerTypeInfo>
				{
					new MarkerTypeInfo(0, _texts.GetString("DarkMarker", _culture)),
					new MarkerTypeInfo(LightMarkerTypeId, _texts.GetString("LightMarker", _culture)),
				};
			}
		}

		public void SetCulture(CultureInfo culture)
		{
			_culture = culture;
		}

		public void LoadSettings(ModuleContext context, List<XmlElement> settings, int lineThreshold, int maxLineGap, int minLineLen)
		{
			// The host's values act as defaults; any saved attribute that parses replaces them
			// below.
			_lineThreshold = lineThreshold;
			_maxLineGap = maxLineGap;
			_minLineLen = minLineLen;
			// Recorded so that SaveSettings writes back to the same store the values came from.
			_useSettingsFile = settings == null;

			// When the list has no matching element, or the file is absent or BaseDirectory is
			// null, the passed values stay.
			XmlElement element = null;
			if (settings != null)
				element = settings.FirstOrDefault(el => el.Name.Equals(SettingsName, StringComparison.OrdinalIgnoreCase));
			else if (context.BaseDirectory != null && File.Exists(settingsFilePath(context)))
			{
				XmlDocument doc = new XmlDocument();
				// A malformed file throws here, since nothing in this method catches it.
				doc.Load(settingsFilePath(context));
				element = doc.DocumentElement;
			}

			if (element != null)
			{
				// Each attribute is read on its own, so a missing or non-integer one keeps only
				// its own current value.
				readValue(element, "LineThreshold", ref _lineThreshold);
				readValue(element, "MaxLineGap", ref _maxLineGap);
				readValue(element, "MinLineLen", ref _minLineLen);
			}
		}

		public void SaveSettings(ModuleContext context, out List<XmlElement> settings)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement element = doc.CreateElement(SettingsName);
			// Invariant culture matches what readValue parses, whatever UI culture is set.
			element.SetAttribute("LineThreshold", _lineThreshold.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("MaxLineGap", _maxLineGap.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("MinLineLen", _minLineLen.ToString(CultureInfo.InvariantCulture));
			doc.AppendChild(element);

			// The list is never null; it is empty in file mode, and the file is written only when
			// BaseDirectory is set.
			settings = new List<XmlElement>();
			if (!_useSettingsFile)
				settings.Add(element);
			else if (context.BaseDirectory != null)
				doc.Save(settingsFilePath(context));
		}

		/// <summary>
		/// Finds this frame's circles and lines, then gives every tracked marker.
		/// </summary>
		public IEnumerable<IImageSpaceMarker> RecognizeMarkers(MarkerRecognizerSettings settings, CameraImage cameraImage, ref MarkerRecognizerResult result)
		{
			Bitmap bitmap = cameraImage.BitmapImage;
			// One mask is shared by circle finding, line finding and writeMask.
			bool[] mask = findMarkerPixels(bitmap, settings.MarkerTypeId == LightMarkerTypeId);

			List<CircleInfo> circles = findCircles(mask, bitmap.Width, bitmap.Height);
			result.Circles = circles;
			// Lines are only reported in the result and are not tracked.
			result.Lines = findLines(mask, bitmap.Width, bitmap.Height);

			// The mask is written only after both searches, so overwriting the bitmap cannot
			// change this frame's detection.
			if (settings.RetrieveProcessedImage)
				writeMask(bitmap, mask);

			trackMarkers(circles, settings);

			// Returns a copy of all live markers, including those not seen this frame but not yet
			// dropped.
			return _markers.ToList<IImageSpaceMarker>();
		}

		public void ResetMarkers()
		{
			_markers.Clear();
		}

		public Control GetRecognizerControls(MarkerRecognizerSettings settings)
		{
			// Three rows match the three controls added below, which addValueControl places by
			// count.
			TableLayoutPanel panel = new TableLayoutPanel { ColumnCount = 2, RowCount = 3, AutoSize = true };
			// Each box writes straight into its field, so the next frame uses the new value; 255
			// is the top grey level.
			addValueControl(panel, "LineThreshold", _lineThreshold, 255, value => _lineThreshold = value);
			addValueControl(panel, "MaxLineGap", _maxLineGap, 10000, value => _maxLineGap = value);
			addValueControl(panel, "MinLineLength", _minLineLen, 10000, value => _minLineLen = value);
			return panel;
		}

		#endregion

		#region IDisposable impl

		/// <summary>
		/// Only the tracked markers are released; no other resource is held.
		/// </summary>
		public void Dispose()
		{
			_markers.Clear();
		}

		#endregion

		#region settings

		private static string settingsFilePath(ModuleContext context)
		{
			return Path.Combine(context.BaseDirectory, SettingsName + ".xml");
		}

		private static void readValue(XmlElement element, string name, ref int value)
		{
			int parsed;
			if (int.TryParse(element.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
				value = parsed;
		}

		private void addValueControl(TableLayoutPanel panel, string textName, int value, int maximum, Action<int> setValue)
		{
			Label label = new Label { Text = _texts.GetString(textName, _culture), AutoSize = true, Margin = new Padding(3, 6, 3, 0) };
			// Maximum is set before Value in the initializer, so values above the box's default
			// maximum of 100 can be taken.
			NumericUpDown box = new NumericUpDown { Maximum = maximum, Value = value };
			box.ValueChanged += (sender, e) => setValue((int)box.Value);
			// Each call adds two controls, so the rows come out as 0, 1 and 2.
			int row = panel.Controls.Count / 2;
			panel.Controls.Add(label, 0, row);
			panel.Controls.Add(box, 1, row);
		}

		#endregion

		#region image processing

		/// <summary>
		/// Marker pixels are those whose grey level is below the line threshold, or above it for
		/// light markers.
		/// </summary>
		private bool[] findMarkerPixels(Bitmap bitmap, bool lightMarkers)
		{
			int w = bitmap.Width;
			int h = bitmap.Height;
			// LockBits with this format gives three bytes per pixel whatever format the bitmap
			// itself has.
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			byte[] bytes = new byte[data.Stride * h];
			Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
			int stride = data.Stride;
			// The pixels are copied out first, so the bitmap is unlocked before the scan.
			bitmap.UnlockBits(data);

			bool[] mask = new bool[w * h];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					// Rows step by stride, not w * 3, because rows can be padded. For example,
					// width 201 needs 603 bytes, rounded up to a stride of 604.
					int i = y * stride + x * 3;
					// Plain mean of the three channels: (30 + 60 + 90) / 3 = 60.
					int grey = (bytes[i] + bytes[i + 1] + bytes[i + 2]) / 3;
					// A grey equal to the threshold is never a marker pixel in either mode.
					mask[y * w + x] = lightMarkers ? grey > _lineThreshold : grey < _lineThreshold;
				}
			}

			return mask;
		}

		/// <summary>
		/// Each 8-connected blob whose box is nearly square and whose area is near that of the
		/// circle in the box is a circle; its centre is the blob's centroid.
		/// </summary>
		private static List<CircleInfo> findCircles(bool[] mask, int w, int h)
		{
			List<CircleInfo> circles = new List<CircleInfo>();
			bool[] visited = new bool[mask.Length];
			// An explicit stack keeps large blobs from needing deep recursion.
			Stack<int> stack = new Stack<int>();

			for (int start = 0; start < mask.Length; start++)
			{
				if (!mask[start] || visited[start])
					continue;

				long count = 0, sumX = 0, sumY = 0;
				// Starting the minimums at w and h and the maximums at 0 lets the first pixel set
				// the box.
				int minX = w, minY = h, maxX = 0, maxY = 0;
				// Pixels are marked when pushed, not when popped, so each pixel enters the stack
				// at most once.
				visited[start] = true;
				stack.Push(start);
				while (stack.Count > 0)
				{
					int p = stack.Pop();
					int px = p % w, py = p / w;
					count++;
					sumX += px;
					sumY += py;
					minX = Math.Min(minX, px);
					maxX = Math.Max(maxX, px);
					minY = Math.Min(minY, py);
					maxY = Math.Max(maxY, py);

					// The neighbour window is clamped to the image, so x never wraps into the next
					// row.
					for (int ny = Math.Max(py - 1, 0); ny <= Math.Min(py + 1, h - 1); ny++)
					{
						for (int nx = Math.Max(px - 1, 0); nx <= Math.Min(px + 1, w - 1); nx++)
						{
							int n = ny * w + nx;
							if (mask[n] && !visited[n])
							{
								visited[n] = true;
								stack.Push(n);
							}
						}
					}
				}

				int bw = maxX - minX + 1;
				int bh = maxY - minY + 1;
				// Pixel count over the area of the ellipse inscribed in the box. In a 10 by 10 box
				// that area is about 78.5, so 78 pixels give 0.99, while a full square of 100
				// gives 1.27 and is rejected.
				double fill = count / (Math.PI * bw * bh / 4.0);
				// Aspect example: a 20 by 24 box has a difference of 4, which is within 1 + 0.2 *
				// 24 = 5.8, so it passes. Boxes narrower than 3 pixels are dropped.
				if (Math.Min(bw, bh) >= 3 && Math.Abs(bw - bh) <= 1 + 0.2 * Math.Max(bw, bh) && fill > 0.8 && fill < 1.2)
				{
					// The radius is that of a disc with the same area: 78 pixels give about 4.98.
					circles.Add(new CircleInfo
					{
						Center = new PointF((float)sumX / count, (float)sumY / count),
						Radius = (float)Math.Sqrt(count / Math.PI)
					});
				}
			}

			return circles;
		}

		/// <summary>
		/// Runs of marker pixels along each row and each column, gaps up to the maximum line gap
		/// bridged, that are at least the minimum line length long.
		/// </summary>
		private List<LineInfo> findLines(bool[] mask, int w, int h)
		{
			List<LineInfo> lines = new List<LineInfo>();
			// The lambdas run only inside findRuns during the same iteration, so each sees the
			// current y or x.
			for (int y = 0; y < h; y++)
				findRuns(lines, w, i => mask[y * w + i], i => new Point(i, y));
			for (int x = 0; x < w; x++)
				findRuns(lines, h, i => mask[i * w + x], i => new Point(x, i));
			return lines;
		}

		private void findRuns(List<LineInfo> lines, int length, Func<int, bool> isMarker, Func<int, Point> toPoint)
		{
			int runStart = -1, runEnd = -1;
			// Going one past the end acts as a sentinel that closes the last run.
			for (int i = 0; i <= length; i++)
			{
				bool marker = i < length && isMarker(i);
				// i - runEnd - 1 counts the gap pixels. With a gap of 2, a run ending at 5 takes a
				// marker at 8.
				if (marker && runStart >= 0 && i - runEnd - 1 <= _maxLineGap)
				{
					runEnd = i;
				}
				else if (marker || i == length)
				{
					// Length includes the bridged gaps; with a minimum of 0, a single pixel counts
					// as a line.
					if (runStart >= 0 && runEnd - runStart + 1 >= _minLineLen)
						lines.Add(new LineInfo { Start = toPoint(runStart), End = toPoint(runEnd) });
					// Non-marker pixels never reach here, except at the sentinel, where the run is
					// reset to -1.
					runStart = marker ? i : -1;
					runEnd = i;
				}
			}
		}

		/// <summary>
		/// Overwrites the frame with the analysed image: marker pixels white, the rest black.
		/// </summary>
		private static void writeMask(Bitmap bitmap, bool[] mask)
		{
			int w = bitmap.Width;
			int h = bitmap.Height;
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			// A fresh buffer starts zeroed, so padding bytes and non-marker pixels are black.
			byte[] bytes = new byte[data.Stride * h];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					byte value = mask[y * w + x] ? (byte)255 : (byte)0;
					int i = y * data.Stride + x * 3;
					bytes[i] = bytes[i + 1] = bytes[i + 2] = value;
				}
			}
			Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
			bitmap.UnlockBits(data);
		}

		#endregion

		#region tracking

		/// <summary>
		/// Each circle joins the tracked marker it lies within, or starts one; every marker then
		/// records whether it was seen, and one unseen for MaxMarkerLifeTicks frames is dropped.
		/// </summary>
		private void trackMarkers(IEnumerable<CircleInfo> circles, MarkerRecognizerSettings settings)
		{
			// A set, so a marker hit by two circles in one frame is recorded as seen once but
			// still gets both samples.
			HashSet<TrackedMarker> seen = new HashSet<TrackedMarker>();
			foreach (CircleInfo circle in circles)
			{
				// Markers are searched in list order; one added for an earlier circle can take
				// later circles in the same frame.
				TrackedMarker marker = _markers.FirstOrDefault(el => el.Contains(circle));
				if (marker == null)
				{
					marker = new TrackedMarker(circle);
					_markers.Add(marker);
				}
				marker.AddSample(circle, settings.MaxMarkerDataCount);
				seen.Add(marker);
			}

			foreach (TrackedMarker marker in _markers)
				marker.RecordFrame(seen.Contains(marker), settings.MaxMarkerDataCount);

			// A seen marker has 0 unseen ticks, so a MaxMarkerLifeTicks of 0 or less drops every
			// marker each frame.
			_markers.RemoveAll(el => el.UnseenTicks >= settings.MaxMarkerLifeTicks);
		}

		#endregion
	}
}
