// Stand-in for the host's object factory (tsObjectFactory/tsFactoryManager) and suite manager
// (tsGoldSuiteManager). Without COM, CreateObjectEx finds the class whose [Guid] is the CLSID.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Interop.tsFactoryManager;

namespace Interop.tsObjectFactory
{
	public class FactoryClass : Factory, IFactoryManager
	{
		public FactoryClass(string dataFolder)
		{
			DataFolder = string.IsNullOrEmpty(dataFolder) ? DefaultDataFolder : dataFolder;
		}

		/// <summary>AB_DATA_FOLDER, or the running program's folder.</summary>
		public static string DefaultDataFolder
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("AB_DATA_FOLDER");
				return string.IsNullOrEmpty(folder) ? AppDomain.CurrentDomain.BaseDirectory : folder;
			}
		}

		public string DataFolder { get; private set; }

		public string DeveloperID { get; set; }

		public object CreateObjectEx(Guid clsid, Guid iid)
		{
			Type type = FindType(t => t.IsDefined(typeof(System.Runtime.InteropServices.GuidAttribute), false) && t.GUID == clsid);
			if (type == null)
			{
				throw new System.Runtime.InteropServices.COMException("Class not registered: " + clsid.ToString("B"));
			}
			object created = Activator.CreateInstance(type);
			IRequireFactoryManager needsFactory = created as IRequireFactoryManager;
			if (needsFactory != null)
			{
				needsFactory.SetFactoryManager(this);
			}
			return created;
		}

		public void AddInitializer(string progId, IObjectInitializer initializer)
		{
		}

		/// <summary>Finds a class of the loaded assemblies, or of those in the program's folder.</summary>
		public static Type FindType(Predicate<Type> match)
		{
			foreach (Assembly assembly in ProgramAssemblies())
			{
				Type[] types;
				try { types = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type type in types)
				{
					if (type != null && type.IsClass && !type.IsAbstract && !type.IsImport && match(type))
					{
						return type;
					}
				}
			}
			return null;
		}

		private static IEnumerable<Assembly> ProgramAssemblies()
		{
			List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				AssemblyName name;
				try { name = AssemblyName.GetAssemblyName(file); }
				catch (BadImageFormatException) { continue; }
				if (!assemblies.Exists(a => a.GetName().Name == name.Name))
				{
					assemblies.Add(Assembly.LoadFrom(file));
				}
			}
			return assemblies;
		}
	}
}

namespace Interop.tsGoldSuiteManager
{
	/// <summary>The suite manager is a factory over the default data folder.</summary>
	public class SuiteManagerClass : Interop.tsObjectFactory.FactoryClass, SuiteManager
	{
		public SuiteManagerClass() : base(null) { }

		public void InitializeSecurity() { }
	}
}
