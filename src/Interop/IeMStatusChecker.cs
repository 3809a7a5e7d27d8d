using System.Collections.Generic;
using System.Xml;

namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// Lets the host ask whether the module is enabled before it loads it.
	/// </summary>
	public interface IeMStatusChecker
	{
		bool IsModuleEnabled { get; set; }

		bool CheckIsModuleEnabled(List<XmlElement> settings);
	}
}
