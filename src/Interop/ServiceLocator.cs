using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;

namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// The module's MEF container. Its catalog covers the folder of the module's assembly, so parts
	/// in assemblies beside the module, such as camera interfaces, are found. There is one
	/// container, so shared parts such as the ModuleContext are the same for every caller.
	/// </summary>
	public class ServiceLocator
	{
		private static readonly Lazy<ServiceLocator> _instance = new Lazy<ServiceLocator>(() => new ServiceLocator());

		private CompositionContainer _container;

		private ServiceLocator()
		{
			// CodeBase is where the module was loaded from, also when the host shadow-copies it.
			string folder = Path.GetDirectoryName(new Uri(typeof(ServiceLocator).Assembly.CodeBase).LocalPath);
			_container = new CompositionContainer(new DirectoryCatalog(folder), true);
		}

		public static ServiceLocator Instance
		{
			get { return _instance.Value; }
		}

		public T GetInstance<T>()
		{
			return _container.GetExportedValue<T>();
		}

		/// <summary>
		/// The part exported under the type's own contract; null when there is none.
		/// </summary>
		public object GetInstance(Type type)
		{
			return _container.GetExportedValues<object>(AttributedModelServices.GetContractName(type)).FirstOrDefault();
		}

		public IEnumerable<T> GetInstances<T>()
		{
			return _container.GetExportedValues<T>();
		}
	}
}
