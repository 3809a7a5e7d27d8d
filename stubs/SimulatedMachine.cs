// Stand-in for the cutting machine (a device): it moves at once and writes each move to the
// console.
using System;
using norraRia.easyMarker.Interop;

namespace norraRia.easyMarker.Stubs
{
	/// <summary>
	/// A machine that is at once where it is sent.
	/// </summary>
	public class SimulatedMachine : IeMMachine
	{
		public eMVector Position { get; private set; }

		public bool IsMoving
		{
			get { return false; }
		}

		public string MachineID
		{
			get { return "simulated-" + Environment.MachineName; }
		}

		public void GoTo(double x, double y, double z)
		{
			Position = new eMVector(x, y);
			Console.WriteLine("machine: go to ({0}; {1}; {2})", x, y, z);
		}
	}
}
