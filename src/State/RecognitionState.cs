/*
 * Moves the machine over each path object's corner markers one frame at a time and turns the found
 * positions into transformed objects. CameraImageUpdated is a state machine over markerState. It
 * moves the camera to a corner's expected position, waits for motion to stop, picks the nearest
 * confident marker, and optionally re-centres on it MarkerFixingCount times. CurrentMarkerFound
 * then records the marker and moves on to the next corner or object. When MarkersCountForObject
 * markers are recorded, the object goes through ObjectTransformator, and after the last object all
 * results go to ModuleContext.ObjectsRecognized.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using norraRia.easyMarker.Model;
using norraRia.easyMarker.Interop;
using System.Drawing;
using norraRia.easyMarker.Interop.Result;

namespace norraRia.easyMarker.State
{
	public class RecognitionState : BaseState
	{
		#region Privates
		/// <summary>
		/// Corner indices: walking CCW raises the index from 0 to 3, while walking CW goes from
		/// MinXMinY straight to MinXMaxY and then counts down.
		/// </summary>
		private enum markerPosition
		{
			MinXMinY = 0,
			MaxXMinY,
			MaxXMaxY,
			MinXMaxY,

			FirstMarker = MinXMinY,
			LastMarker = MinXMaxY
		}

		/// <summary>
		/// The steps for one marker, and each eligible frame advances at most one step. With
		/// MarkerFixingCount 2 the run is GoTo, MovingToCurrentMarker, MovedToCurrentMarker,
		/// FixingOnCurrentMarker, FixedOnCurrentMarker (count 1), FixingOnCurrentMarker,
		/// FixedOnCurrentMarker (count 2), Found.
		/// </summary>
		private enum markerState
		{
			Unknown = 0,
			GoTo,
			MovingToCurrentMarker,
			MovedToCurrentMarker,
			FixingOnCurrentMarker,
			FixedOnCurrentMarker,
			Found,
			SearchNeighbourhood,
			NotFound
		}

		/// <summary>
		/// SourcePosition is the expected corner, and FoundPosition is the center of the marker
		/// actually accepted.
		/// </summary>
		private struct foundMarker
		{
			public markerPosition MarkerIdx;
			public eMVector SourcePosition;
			public eMVector FoundPosition;
		}


		/// <summary>
		/// This is a struct, so changes must be made through the _currentObjectData field itself,
		/// because writes to a copy are lost.
		/// </summary>
		private struct objectData
		{
			public PathObject SourceObject;
			public markerPosition CurrentMarkerIdx;
			public markerState CurrentMarkerState;
			public IList<foundMarker> FoundMarkers;
			public int CurrentFixingNumber;
			private FindMarkerDir _findMarkerDir;



			/// <summary>
			/// False for a default instance, or when an empty object list made findFirstObject
			/// return null.
			/// </summary>
			public bool IsValid
			{
				get { return SourceObject != null; }
			}



			public objectData(PathObject src, FindMarkerDir findMarkerDir)
			{
				FoundMarkers = new List<foundMarker>();

				SourceObject = src;
				CurrentMarkerIdx = markerPosition.FirstMarker;
				CurrentMarkerState = markerState.GoTo;
				CurrentFixingNumber = 0;

				_findMarkerDir = findMarkerDir;
			}



			/// <summary>
			/// CCW goes 0→1→2→3 and CW goes 0→3→2→1, so with three markers CW visits MinXMinY,
			/// MinXMaxY and MaxXMaxY. The step and the fixing count are reset for the new corner.
			/// </summary>
			public void prepareForNextMarker()
			{
				if (_findMarkerDir == FindMarkerDir.CCW)
				{
					CurrentMarkerIdx = CurrentMarkerIdx + 1;
				}
				else if (_findMarkerDir == FindMarkerDir.CW)
				{
					if (CurrentMarkerIdx == markerPosition.FirstMarker)
					{
						CurrentMarkerIdx = markerPosition.MinXMaxY;
					}
					else
					{
						CurrentMarkerIdx--;
					}
				}

				CurrentMarkerState = markerState.GoTo;
				CurrentFixingNumber = 0;
			}
		}


		private IList<PathObject> _objects;
		private IList<eMRecognizedObject> _recognizedObjects;
		private objectData _currentObjectData;

		/// <summary>
		/// Every accepted marker center across all objects, kept so that one marker is not accepted
		/// for two corners.
		/// </summary>
		private eMVectorList _processedPositions;
		private int _processedObjects;
		/// <summary>
		/// Index in _objects of the first object, and the base that findNextObject counts from.
		/// </summary>
		private int _firstObjectIndex;

		/// <summary>
		/// Time of the last GoTo; it stays MinValue until the first eligible frame.
		/// </summary>
		private DateTime _lastGoTo;
		private bool _startFromCurrentPosition;
		/// <summary>
		/// Found position minus expected position of the latest first marker. It starts at zero and
		/// is added to every later GoTo target.
		/// </summary>
		private eMVector _firstMarkerOffset;
		#endregion
		#region Public Members
		public override bool RecognizeMarkers
		{
			get
			{
				return true;
			}
		}
		#endregion




		public RecognitionState(IList<PathObject> objects, bool startFromCurrentPosition, ModuleContext context)
			: base(context)
		{
			_objects = objects;
			_recognizedObjects = new List<eMRecognizedObject>();
			_processedObjects = 0;
			_startFromCurrentPosition = startFromCurrentPosition;

			// Starts with the object whose MinXMinY corner is nearest the origin. Later objects
			// follow it in list order, wrapping to the start of the list.
			PathObject po = findFirstObject();
			_firstObjectIndex = _objects.IndexOf(po);
			_currentObjectData = new objectData(po, _context.FindMarkerDirection);
			_processedPositions = new eMVectorList();
			_lastGoTo = DateTime.MinValue;
			_firstMarkerOffset = new eMVector();

			// Skips the first move, so the first eligible frame goes straight to
			// MovedToCurrentMarker.
			if (startFromCurrentPosition)
			{
				_currentObjectData.CurrentMarkerState = markerState.MovingToCurrentMarker;
			}
		}







		/// <summary>
		/// Picks the object whose MinXMinY corner is closest to the origin by squared length. Ties
		/// keep the earlier object, and an empty list gives null.
		/// </summary>
		private PathObject findFirstObject()
		{
			PathObject ret = null;
			foreach (var o in _objects)
			{
				if (ret == null)
				{
					ret = o;
				}
				else
				{
					if (o.OriginalObject.Points.MinXMinY.LengthSquared < ret.OriginalObject.Points.MinXMinY.LengthSquared)
					{
						ret = o;
					}
				}
			}

			return ret;
		}




		public override void CameraImageUpdated(CameraImage cameraImage, IEnumerable<Marker> markers)
		{
			base.CameraImageUpdated(cameraImage, markers);

			if (markers == null)
				return;



			// Stats are drawn before the gates below, so every frame that has markers shows them.
			drawStats(cameraImage.BitmapImage);



			// No work is done once every object is done, while the machine moves, or when there is
			// no current object.
			if (_processedObjects == _objects.Count)
				return;
			if (_context.Machine.IsMoving)
				return;
			if (!_currentObjectData.IsValid)
				return;





			// The first frame only starts the clock, so even the first move waits for
			// GoToPositionIntervalMS.
			if (_lastGoTo == DateTime.MinValue)
				_lastGoTo = DateTime.Now;


			// With 500 ms, for example, a frame 300 ms after the last GoTo returns here and one at
			// 600 ms goes on.
			if (_context.GoToPositionIntervalMS > (DateTime.Now - _lastGoTo).TotalMilliseconds)
				return;




			if (_currentObjectData.CurrentMarkerState == markerState.GoTo)
			{
				goToCurrentMarkerPosition();
				_currentObjectData.CurrentMarkerState = markerState.MovingToCurrentMarker;
			}
			else if (_currentObjectData.CurrentMarkerState == markerState.MovingToCurrentMarker)
			{
				_currentObjectData.CurrentMarkerState = markerState.MovedToCurrentMarker;
				// Resets every image-space marker once the machine has stopped at the new
				// position.
				resetAllMarkers(markers);
			}
			else
			{
				// A frame with no confident marker, or whose nearest one lies within 2 of an
				// accepted center, leaves the state unchanged.
				eMVector currentMarkerPos = getCurrentMarkerPosition();
				Marker m = findClosestMarkerTo(markers, currentMarkerPos, true);

				if (m == null || isAlreadyProcessed(m.Center))
					return;


				if (_currentObjectData.CurrentMarkerState == markerState.MovedToCurrentMarker)
				{
					if (_context.SelectedMarkerRecognitionPrecision.MarkerFixingCount > 0)
					{
						// Moves so that the camera sits over the marker's center, which corrects
						// the expected position.
						var pt = getCorrectedMachinePosition(m.Center);

						_context.Machine.GoTo(pt.X, pt.Y, _context.CameraSettings.CameraZ);
						_lastGoTo = DateTime.Now;
						_currentObjectData.CurrentMarkerState = markerState.FixingOnCurrentMarker;
					}
					else
					{
						_currentObjectData.CurrentMarkerState = markerState.Found;
					}
				}
				else if (_currentObjectData.CurrentMarkerState == markerState.FixingOnCurrentMarker)
				{
					_currentObjectData.CurrentMarkerState = markerState.FixedOnCurrentMarker;
					resetAllMarkers(markers);
				}
				else if (_currentObjectData.CurrentMarkerState == markerState.FixedOnCurrentMarker)
				{
					_currentObjectData.CurrentFixingNumber++;

					// Found is reached after MarkerFixingCount fixed frames, each of them preceded
					// by a re-centring move.
					if (_currentObjectData.CurrentFixingNumber >= _context.SelectedMarkerRecognitionPrecision.MarkerFixingCount)
					{
						_currentObjectData.CurrentMarkerState = markerState.Found;
					}
					else
					{
						var pt = getCorrectedMachinePosition(m.Center);
						_context.Machine.GoTo(pt.X, pt.Y, _context.CameraSettings.CameraZ);
						_lastGoTo = DateTime.Now;
						_currentObjectData.CurrentMarkerState = markerState.FixingOnCurrentMarker;
					}
				}
				else if (_currentObjectData.CurrentMarkerState == markerState.Found)
				{
					// Found is acted on one frame later, using the marker nearest the expected
					// position in that frame.
					CurrentMarkerFound(m.Center);
				}
			}
		}
		public override void CurrentMarkerFound(eMVector markerPosition)
		{
			// The expected position is read before prepareForNextMarker changes the index.
			eMVector srcPos = getCurrentMarkerPosition();

			_currentObjectData.FoundMarkers.Add(new foundMarker()
				{
					MarkerIdx = _currentObjectData.CurrentMarkerIdx,
					SourcePosition = srcPos,
					FoundPosition = markerPosition
				});
			_processedPositions.Add(markerPosition);

			if (_currentObjectData.CurrentMarkerIdx == RecognitionState.markerPosition.FirstMarker)
			{
				// For example, expected (10, 20) and found (11, 19.5) give an offset of (1, -0.5)
				// for the moves that follow.
				_firstMarkerOffset = markerPosition - srcPos;
			}





			if (hasCurrentAllMarkersFound())
			{
				// Transformation uses the markers of this object only, and the list is replaced
				// right after.
				transformCurrentObject();

				_processedObjects++;

				// Objects after the first are taken in list order from it, wrapping to the start.
				if (_processedObjects < _objects.Count)
				{
					PathObject po = findNextObject();
					// The new object starts at FirstMarker in GoTo, so the machine moves even if
					// startFromCurrentPosition was set.
					_currentObjectData = new objectData(po, _context.FindMarkerDirection);
				}
				else
				{
					allObjectsRecognized();
				}
			}
			else
			{
				_currentObjectData.prepareForNextMarker();
			}
		}






		private Font _statsFont = new System.Drawing.Font("Courier New", 10);
		public override void Dispose()
		{
			_statsFont.Dispose();
			base.Dispose();
		}
		private void drawStats(Bitmap bitmap)
		{
			// Shows "-1" as the marker when there is no current object.
			string txt = string.Format("proc objs: {0}, curr marker: {1}", _processedObjects, _currentObjectData.IsValid ? _currentObjectData.CurrentMarkerIdx.ToString() : "-1");

			using (Graphics gr = Graphics.FromImage(bitmap))
			{
				SizeF sz = gr.MeasureString(txt, _statsFont);


				gr.FillRectangle(Brushes.Black, new Rectangle(0, 0,
															(int)Math.Round(sz.Width),
															(int)Math.Round(sz.Height)));
				gr.DrawString(txt, _statsFont, Brushes.White, 0, 0);
			}
		}





		private void resetAllMarkers(IEnumerable<Marker> markers)
		{
			if (markers == null)
				return;


			foreach (var m in markers)
			{
				m.ImageSpaceMarker.Reset();
			}
		}







		private bool hasCurrentAllMarkersFound()
		{
			// The count must match exactly, so with MarkersCountForObject 3 the fourth corner is
			// never visited.
			return _currentObjectData.FoundMarkers.Count == _context.MarkersCountForObject;
		}


		private void transformCurrentObject()
		{
			var transf = _context.ObjectTransformator;

			// Without a transformator the object still counts as processed, but it adds no result.
			if (transf == null)
				return;


			// Markers keep the order they were found in, and that order depends on
			// FindMarkerDirection.
			var lst = _currentObjectData.FoundMarkers.Select(el => new eMRecognizedMarker()
				{
					SourcePosition = el.SourcePosition,
					RecognizedPosition = el.FoundPosition
				}).ToList();

			var transformedVectObj = transf.TransformObject(_currentObjectData.SourceObject.OriginalObject.Points, lst);



			var ro = new eMRecognizedObject()
				{
					InputObject = _currentObjectData.SourceObject.OriginalObject,
					Markers = lst,
					ObjectIndex = _objects.IndexOf(_currentObjectData.SourceObject),
					OutputObject = transformedVectObj
				};



			_recognizedObjects.Add(ro);
		}


		private void allObjectsRecognized()
		{
			_context.ObjectsRecognized(_recognizedObjects);
		}


		private bool isAlreadyProcessed(eMVector pt)
		{
			if (_processedPositions.Count == 0)
				return false;


			// Rejects any point within 2 units of an accepted center.
			return _processedPositions.Min(el => (el - pt).Length) <= 2;
		}




		/// <summary>
		/// Millimetre values pass through unchanged, pixel values go through CalculateDistanceMM,
		/// and any other space gives 0.
		/// </summary>
		private double getCoordMM(double input, eMObjectSpaceType inputSpace)
		{
			if (inputSpace == eMObjectSpaceType.ObjectSpaceType_Mm)
				return input;
			else if (inputSpace == eMObjectSpaceType.ObjectSpaceType_Pixels)
				return _context.CalculateDistanceMM(input);

			return 0;
		}









		private void goToCurrentMarkerPosition()
		{
			eMVector pt = getCorrectedMachinePosition(getCurrentMarkerPosition());

			// Shifts the target by the first-marker offset, so a placement error seen on the first
			// marker is applied ahead of time.
			pt = pt + _firstMarkerOffset;



			_context.Machine.GoTo(pt.X, pt.Y, _context.CameraSettings.CameraZ);
			_lastGoTo = DateTime.Now;
		}


		private void searchCurrentMarkerNeighbourHood()
		{
			_currentObjectData.CurrentMarkerState = markerState.SearchNeighbourhood;
		}

		private eMVector getCorrectedMachinePosition(eMVector input)
		{
			// For example, target (100, 50) with camera offset (20, -5) gives machine position
			// (80, 55).
			return input - _context.CameraSettings.OffsetVector;
		}
		/// <summary>
		/// Returns the corner converted to mm and pushed outward by the margins, which are added
		/// after conversion. For example, MinXMinY (10, 5) with left margin 3 and top margin 2
		/// gives (7, 3).
		/// </summary>
		private eMVector getCurrentMarkerPosition()
		{
			eMVector pos = new eMVector();

			var obj = _currentObjectData.SourceObject;
			var originalObject = obj.OriginalObject;

			switch (_currentObjectData.CurrentMarkerIdx)
			{
				case markerPosition.MinXMinY:
					{
						pos.X = getCoordMM(originalObject.Points.MinXMinY.X, originalObject.ObjectSpace) - obj.MarkerLeftMargin;
						pos.Y = getCoordMM(originalObject.Points.MinXMinY.Y, originalObject.ObjectSpace) - obj.MarkerTopMargin;
					}
					break;

				case markerPosition.MaxXMinY:
					{
						pos.X = getCoordMM(originalObject.Points.MaxXMaxY.X, originalObject.ObjectSpace) + obj.MarkerRightMargin;
						pos.Y = getCoordMM(originalObject.Points.MinXMinY.Y, originalObject.ObjectSpace) - obj.MarkerTopMargin;
					}
					break;

				case markerPosition.MaxXMaxY:
					{
						pos.X = getCoordMM(originalObject.Points.MaxXMaxY.X, originalObject.ObjectSpace) + obj.MarkerRightMargin;
						pos.Y = getCoordMM(originalObject.Points.MaxXMaxY.Y, originalObject.ObjectSpace) + obj.MarkerBottomMargin;
					}
					break;

				case markerPosition.MinXMaxY:
					{
						pos.X = getCoordMM(originalObject.Points.MinXMinY.X, originalObject.ObjectSpace) - obj.MarkerLeftMargin;
						pos.Y = getCoordMM(originalObject.Points.MaxXMaxY.Y, originalObject.ObjectSpace) + obj.MarkerBottomMargin;
					}
					break;
			}

			return pos;
		}



		/// <summary>
		/// Chooses the nearest marker by Euclidean distance. Ties keep the earlier marker, and the
		/// result is null when no marker passes the confidence check.
		/// </summary>
		private Marker findClosestMarkerTo(IEnumerable<Marker> markers, eMVector closestToPoint, bool checkMarkerConfidentiality)
		{
			Marker ret = null;
			double distToRet = -1;

			foreach (var m in markers)
			{
				if (checkMarkerConfidentiality)
				{
					if (!_context.IsMarkerConfident(m.ImageSpaceMarker))
						continue;
				}


				double dist = (m.Center - closestToPoint).Length;

				if (ret == null || dist < distToRet)
				{
					ret = m;
					distToRet = dist;
				}
			}

			return ret;
		}


		private PathObject findNextObject()
		{
			// For example, with 5 objects, first index 3 and 2 processed, this gives index 0.
			return _objects[(_firstObjectIndex + _processedObjects) % _objects.Count];
		}
	}
}
