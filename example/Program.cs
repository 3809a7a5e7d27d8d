using System;
using System.Windows.Forms;

namespace norraRia.easyMarker.ExampleHost
{
	internal static class Program
	{
		/// <summary>
		/// Arguments: the objects to recognize, each "x,y,width,height" in mm.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new HostForm(args.Length > 0 ? args : new[] { "10,10,100,50" }));
		}
	}
}
