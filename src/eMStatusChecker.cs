/*
 * Reads, sets and rechecks the module's enabled flag, which is kept in the shared ModuleContext.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Model;
using System.Xml;

namespace norraRia.easyMarker
{
	[Export(typeof(IeMStatusChecker))]
	public class eMStatusChecker : IeMStatusChecker
	{
		private ModuleContext _context;

		[ImportingConstructor]
		public eMStatusChecker(ModuleContext context)
		{
			_context = context;
		}

		public bool IsModuleEnabled
		{
			get { return _context.IsEnabled; }
			set { _context.IsEnabled = value; }
		}

		/// <summary>
		/// Returns false when the context reports a failed update from the settings; otherwise
		/// returns the freshly updated enabled flag.
		/// </summary>
		public bool CheckIsModuleEnabled(List<XmlElement> settings)
		{
			// check settings first
			bool updateResult = _context.UpdateEnableStatus(settings);

			if (!updateResult)
				return false;

			return _context.IsEnabled;
		}
	}
}
