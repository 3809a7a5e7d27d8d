using System.Collections.Generic;
using System.Xml;

namespace norraRia.easyMarker.Interop.Settings
{
	/// <summary>
	/// What the host hands to InitModule. Settings is null when the host keeps no settings list;
	/// the module then keeps its own file in SettingsDirectory.
	/// </summary>
	public class eMModuleSettings
	{
		public string CultureName { get; set; }

		public IeMMachine Machine { get; set; }

		public string SettingsDirectory { get; set; }

		public List<XmlElement> Settings { get; set; }
	}
}
