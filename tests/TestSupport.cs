using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Interop.Settings;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace norraRia.easyMarker.Tests
{
	/// <summary>
	/// A machine that records where it was sent.
	/// </summary>
	internal class RecordingMachine : IeMMachine
	{
		public List<eMVector> Visited = new List<eMVector>();

		public eMVector Position { get; set; }

		public bool IsMoving
		{
			get { return false; }
		}

		public void GoTo(double x, double y, double z)
		{
			Position = new eMVector(x, y);
			Visited.Add(Position);
		}
	}

	internal static class TestSupport
	{
		/// <summary>
		/// A module composed from the module's assembly as the service locator composes it, with
		/// a context of its own, initialized and validated as a host does.
		/// </summary>
		public static eMModule NewModule(out ModuleContext context, List<XmlElement> settings = null, IeMMachine machine = null)
		{
			CompositionContainer container = new CompositionContainer(new AssemblyCatalog(typeof(eMModule).Assembly));
			context = container.GetExportedValue<ModuleContext>();
			eMModule module = (eMModule)container.GetExportedValue<IeMModule>();
			Init(module, settings ?? new List<XmlElement>(), machine ?? new RecordingMachine());
			return module;
		}

		public static void Init(eMModule module, List<XmlElement> settings, IeMMachine machine)
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			module.InitModule(new eMModuleSettings { CultureName = "en-US", Machine = machine, SettingsDirectory = folder, Settings = settings });
			module.SetMachineID("test-machine");
		}

		/// <summary>
		/// Points the camera stand-in at a picture with one dark dot at its centre and opens it.
		/// </summary>
		public static void UseDotCamera(eMModule module)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			using (Bitmap picture = Dots(200, 150, Color.White, Color.Black, 10, new Point(100, 75)))
				picture.Save(path, ImageFormat.Png);
			Environment.SetEnvironmentVariable(PictureCamera.PictureVariable, path);
			Assert.Equal(eMCameraStatus.Success, module.initializeCamera(typeof(PictureCamera), false).CameraStatus);
		}

		/// <summary>
		/// Round dots whose pixels lie symmetric about their centre pixels.
		/// </summary>
		public static Bitmap Dots(int width, int height, Color ground, Color dot, int radius, params Point[] centres)
		{
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					bitmap.SetPixel(x, y, centres.Any(c => (x - c.X) * (x - c.X) + (y - c.Y) * (y - c.Y) <= radius * radius) ? dot : ground);
			return bitmap;
		}

		/// <summary>
		/// A new frame of the picture, as the frame grabber hands one over.
		/// </summary>
		public static CameraImage Frame(Bitmap picture)
		{
			return new CameraImage { BitmapImage = picture.Clone(new Rectangle(Point.Empty, picture.Size), PixelFormat.Format24bppRgb) };
		}

		public static eMObject Rectangle(double x, double y, double width, double height)
		{
			return new eMObject
			{
				ObjectSpace = eMObjectSpaceType.ObjectSpaceType_Mm,
				Points = new eMVectorIdxList
				{
					new eMVectorIdx(new eMVector(x, y), 0),
					new eMVectorIdx(new eMVector(x + width, y), 1),
					new eMVectorIdx(new eMVector(x + width, y + height), 2),
					new eMVectorIdx(new eMVector(x, y + height), 3),
				}
			};
		}

		public static void AssertMoved(eMVectorIdxList input, eMVectorIdxList output, double dx, double dy, double precision = 1e-6)
		{
			Assert.Equal(input.Count, output.Count);
			for (int i = 0; i < input.Count; i++)
			{
				Assert.Equal(input[i].Index, output[i].Index);
				Assert.InRange(output[i].Point.X - input[i].Point.X - dx, -precision, precision);
				Assert.InRange(output[i].Point.Y - input[i].Point.Y - dy, -precision, precision);
			}
		}

		/// <summary>
		/// Runs the message loop until done or the timeout.
		/// </summary>
		public static void Pump(Func<bool> done, int timeoutMs = 3000)
		{
			DateTime until = DateTime.Now.AddMilliseconds(timeoutMs);
			while (!done() && DateTime.Now < until)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}
	}
}
