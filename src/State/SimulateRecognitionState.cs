/*
 * Produces recognition results without a camera. The constructor builds a result for every object
 * at once and reports them through ModuleContext.ObjectsRecognized. Each object's marker corners
 * come from its points pushed outward by the margins, and each recognized position is that corner
 * plus one fixed offset, so the transformator sees a pure shift. RecognizeMarkers returns false.
 */
using System.Collections.Generic;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Model;

using norraRia.easyMarker.Interop.Result;

namespace norraRia.easyMarker.State
{
	public class SimulateRecognitionState : BaseState
	{
		private IList<eMRecognizedObject> _recognizedObjects;


		public override bool RecognizeMarkers
		{
			get
			{
				return false;
			}
		}



		public SimulateRecognitionState(IList<PathObject> objects, ModuleContext context, eMVector offset)
			: base(context)
		{
			_recognizedObjects = new List<eMRecognizedObject>();

			for (int i = 0; i < objects.Count; i++)
			{
				// The list index is passed on and becomes ObjectIndex in the result.
				transformObject(i, objects[i], offset.X, offset.Y);
			}

			// This is called even when the list is empty, for example with no objects or no
			// transformator.
			_context.ObjectsRecognized(_recognizedObjects);
		}




		private void transformObject(int objIndex, PathObject obj, double offsetX, double offsetY)
		{
			var transf = _context.ObjectTransformator;

			// Without a transformator nothing is added for this object.
			if (transf == null)
				return;


			// Uses the same corner layout as RecognitionState: v0 is MinXMinY, v1 MaxXMinY, v2
			// MaxXMaxY and v3 MinXMaxY, with the margins pushed outward. Point values are taken as
			// stored, with no unit conversion.
			var v0 = new eMVector(obj.OriginalObject.Points.MinXMinY.X - obj.MarkerLeftMargin, obj.OriginalObject.Points.MinXMinY.Y - obj.MarkerTopMargin);
			var v1 = new eMVector(obj.OriginalObject.Points.MaxXMaxY.X + obj.MarkerRightMargin, obj.OriginalObject.Points.MinXMinY.Y - obj.MarkerTopMargin);
			var v2 = new eMVector(obj.OriginalObject.Points.MaxXMaxY.X + obj.MarkerRightMargin, obj.OriginalObject.Points.MaxXMaxY.Y + obj.MarkerBottomMargin);
			var v3 = new eMVector(obj.OriginalObject.Points.MinXMinY.X - obj.MarkerLeftMargin, obj.OriginalObject.Points.MaxXMaxY.Y + obj.MarkerBottomMargin);


			var lst = new List<eMRecognizedMarker>();

			// With offset (2, -1), for example, v0 = (7, 3) is recognized at (9, 2).
			lst.Add(new eMRecognizedMarker() { SourcePosition = v0, RecognizedPosition = v0 + new eMVector(offsetX, offsetY) });
			lst.Add(new eMRecognizedMarker() { SourcePosition = v1, RecognizedPosition = v1 + new eMVector(offsetX, offsetY) });
			lst.Add(new eMRecognizedMarker() { SourcePosition = v2, RecognizedPosition = v2 + new eMVector(offsetX, offsetY) });
			// v3 is included only when four markers are expected, and any other count gives three.
			if (_context.MarkersCountForObject == 4)
			{
				lst.Add(new eMRecognizedMarker() { SourcePosition = v3, RecognizedPosition = v3 + new eMVector(offsetX, offsetY) });
			}




			var transformedVectObj = transf.TransformObject(obj.OriginalObject.Points, lst);



			var ro = new eMRecognizedObject()
				{
					InputObject = obj.OriginalObject,
					Markers = lst,
					ObjectIndex = objIndex,
					OutputObject = transformedVectObj
				};



			_recognizedObjects.Add(ro);
		}
	}
}
