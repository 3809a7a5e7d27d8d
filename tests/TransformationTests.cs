/*
 * Checks the object transforms: the module's TransformObject given four, three or two markers,
 * FFDTransformator with markers in reversed order, and ObjectRotator about the first marker. Each
 * marker is recognized at its source plus a known offset, so the expected points can be worked out
 * by hand.
 */
using System.Collections.Generic;
using System.Linq;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Interop.Result;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.Transformation;
using Xunit;

namespace norraRia.easyMarker.Tests
{
	public class TransformationTests
	{
		/// <summary>
		/// The corners of a 110 by 60 box enclosing the (10,10)-(110,60) rectangle.
		/// </summary>
		private static readonly eMVector[] _corners = { new eMVector(5, 5), new eMVector(115, 5), new eMVector(115, 65), new eMVector(5, 65) };

		private static List<eMRecognizedMarker> markers(int count, double dx, double dy)
		{
			// Corners are taken in order, so a lower count drops the last ones.
			return _corners.Take(count).Select(el => new eMRecognizedMarker { SourcePosition = el, RecognizedPosition = el + new eMVector(dx, dy) }).ToList();
		}

		[Fact]
		public void ModuleTransformMovesObjectByMarkerOffset()
		{
			ModuleContext context;
			using (eMModule module = TestSupport.NewModule(out context))
			{
				eMVectorIdxList input = TestSupport.Rectangle(10, 10, 100, 50).Points;
				// An extra inner point with index 7 checks that indices pass through.
				input.Add(new eMVectorIdx(new eMVector(30, 40), 7));

				TestSupport.AssertMoved(input, module.TransformObject(input, markers(4, 2, -1)), 2, -1);
				TestSupport.AssertMoved(input, module.TransformObject(input, markers(4, 0, 0)), 0, 0);
				// The fourth marker is completed from the other three.
				TestSupport.AssertMoved(input, module.TransformObject(input, markers(3, 2, -1)), 2, -1);
				// Two markers are too few and give an empty list.
				Assert.Empty(module.TransformObject(input, markers(2, 2, -1)));
			}
		}

		[Fact]
		public void FfdFollowsMarkersTurnedInOtherOrder()
		{
			// Markers handed in clockwise still span the same grid.
			var list = markers(4, 0, 0);
			// Reversed, the order is (5,65), (115,65), (115,5), (5,5), and only (5,65) is raised
			// by 10.
			list.Reverse();
			list[0].RecognizedPosition = list[0].SourcePosition + new eMVector(0, 10);
			eMVectorIdxList input = new eMVectorIdxList { new eMVectorIdx(new eMVector(5, 65), 0), new eMVectorIdx(new eMVector(60, 35), 1) };

			var output = new FFDTransformator().TransformObject(input, list);

			// Only the corner at (5, 65) moved: it takes the whole move, the centre a quarter.
			Assert.Equal(75, output[0].Point.Y, 6);
			Assert.Equal(37.5, output[1].Point.Y, 6);
			Assert.Equal(60, output[1].Point.X, 6);
		}

		[Fact]
		public void RotatorTurnsObjectAboutFirstMarker()
		{
			// Recognized markers turned 90 degrees counterclockwise about the first one.
			var list = new List<eMRecognizedMarker>
			{
				new eMRecognizedMarker { SourcePosition = new eMVector(0, 0), RecognizedPosition = new eMVector(0, 0) },
				new eMRecognizedMarker { SourcePosition = new eMVector(10, 0), RecognizedPosition = new eMVector(0, 10) },
				new eMRecognizedMarker { SourcePosition = new eMVector(10, 10), RecognizedPosition = new eMVector(-10, 10) },
			};
			eMVectorIdxList input = new eMVectorIdxList { new eMVectorIdx(new eMVector(5, 0), 3), new eMVectorIdx(new eMVector(5, 5), 4) };

			// (5,0) lies halfway along the first edge, so a quarter turn takes it to (0,5) and
			// (5,5) to (-5,5), with indices 3 and 4 kept.
			var output = new ObjectRotator().TransformObject(input, list);

			Assert.Equal(new[] { 3, 4 }, output.Select(el => el.Index));
			Assert.Equal(0, output[0].Point.X, 4);
			Assert.Equal(5, output[0].Point.Y, 4);
			Assert.Equal(-5, output[1].Point.X, 4);
			Assert.Equal(5, output[1].Point.Y, 4);

			// Turned the other way, the majority of the markers says clockwise.
			list[1].RecognizedPosition = new eMVector(0, -10);
			list[2].RecognizedPosition = new eMVector(10, -10);
			// Now (5,0) goes to (0,-5).
			Assert.Equal(-5, new ObjectRotator().TransformObject(input, list)[0].Point.Y, 4);

			// With one marker there is no direction, and the rotator returns null.
			Assert.Null(new ObjectRotator().TransformObject(input, list.Take(1).ToList()));
		}
	}
}
