using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Cysaren.DataModel.Attributes;
using Jam.Diagnostics;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Logging;
using Jam.Utils;

namespace Cysaren.ServerSentinel.Libraries
{
	/// <summary>
	/// Single process-wide instance that loads plug-in libraries through MEF and remembers which
	/// assemblies supplied them.
	/// </summary>
	public class LibraryManager
	{
		#region Properties
		readonly HashSet<Assembly> libraryAssemblies = new HashSet<Assembly>();

		///<summary>
		///  Gets the assemblies that contain ILibrary instances.
		///</summary>
		///<value>
		///  The assemblies that contain ILibrary instances.
		///</value>
		public IReadOnlyCollection<Assembly> LibraryAssemblies => libraryAssemblies.ToList().AsReadOnly();

		///<summary>
		///  Gets the libraries that have been loaded.
		///</summary>
		///<value>
		///  The libraries that have been loaded.
		///</value>
		public IReadOnlyCollection<ILibrary> Libraries => libraries.AsReadOnly();

		[ImportMany(typeof(ILibrary))]
		readonly List<ILibrary> libraries = new List<ILibrary>();

		///<summary>
		///  Gets the single instance of the <see cref="LibraryManager" /> class.
		///</summary>
		///<value>
		///  The instance of the <see cref="LibraryManager" /> class.
		///</value>
		public static LibraryManager Instance => instance.Value;

		static readonly Lazy<LibraryManager> instance = new Lazy<LibraryManager>(() => new LibraryManager());
		#endregion

		LibraryManager()
		{
		}

		///<summary>
		///  Gets the type information for types in a specific assembly.
		///</summary>
		///<exception cref="System.BadImageFormatException"></exception>
		///<exception cref="System.IO.FileNotFoundException"></exception>
		public static List<SentinelTypeInformation> GetTypeInformation(string pAssemblyPath)
		{
			// The assembly is loaded inside AppDomainExecutor so inspecting it doesn't load it
			// into the calling domain; results must cross the domain boundary, which is why
			// SentinelTypeInformation is serializable.
			return AppDomainExecutor.Execute<string, List<SentinelTypeInformation>>(pAssemblyPath, pParameters =>
			{
				// Loggers are set up again because this code runs in its own domain.
				LogHelper.InitializeGuiLoggers();

				Assembly assembly;
				try
				{
					assembly = Assembly.LoadFrom(pParameters);
				}
				catch (BadImageFormatException)
				{
					Logger.DebugFormat("The file {0} is not a .NET assembly.", pParameters);
					throw;
				}

				try
				{
					// Keeps only concrete, visible, non-hidden Sensor or Action subclasses; an
					// empty list is a valid result, logged but not an error.
					var result = assembly
						.GetExportedTypes()
						.Where(type => type.IsSubclassOf(typeof(Sensors.Sensor)) || type.IsSubclassOf(typeof(Actions.Action)))
						.Where(type => !type.IsAbstract)
						.Where(type => !type.CheckForVisibility(Visibility.None))
						.Where(type => !type.IsHidden())
						.Select(type => new SentinelTypeInformation
						{
							Description = type.GetDescription(),
							Icon = type.GetIcon(IconSize.Small),
							Name = type.GetDisplayName(),
						})
						.ToList();

					if (!result.Any())
					{
						Logger.DebugFormat("Found no exported subclass of Sensor or Action subclasses suitable for instantiation in {0}.", Path.GetFileName(pParameters));
					}

					return result;
				}
				catch (FileNotFoundException e)
				{
					// GetExportedTypes throws FileNotFoundException when an assembly this one
					// references can't be found; e.FileName names that dependency.
					Logger.DebugFormat("Unable to load file {0} because someone has gone and deleted {1} which explodes the GetExportedTypes call.", pParameters, e.FileName);
					throw;
				}
			});
		}

		///<summary>
		///  Loads libraries installed in the application directory.
		///</summary>
		///<exception cref="System.Reflection.ReflectionTypeLoadException"></exception>
		public void LoadLibraries()
		{
			Stopwatch stopwatch = Stopwatch.StartNew();

			try
			{
				// The "Libraries" path is relative, so it resolves against the process's current
				// directory.
				// One catalog of the loadable types per file (as DirectoryCatalog, which under Mono fails on
				// an assembly holding WPF types).
				using (var catalog = new AggregateCatalog(Directory.GetFiles("Libraries", "*.dll").Select(LoadableTypesCatalog)))
				using (var container = new CompositionContainer(catalog))
				{
					// SatisfyImportsOnce fills the ImportMany list; the container and catalog are
					// disposed right after, so library lifetimes are not held by MEF.
					container.SatisfyImportsOnce(this);
				}
			}
			catch (ReflectionTypeLoadException e)
			{
				Logger.Error(e.Message);
				e.LoaderExceptions.ForEach(exception => Logger.Error(exception.Message));
				throw;
			}

			// Every library is initialized before any assembly is recorded; if an Initialize
			// throws, no assemblies are recorded on that call.
			libraries.ForEach(library => library.Initialize());

			libraries.ForEach(library =>
			{
				// Keep track of the assemblies we know contain libraries so we don't repeatedly try
				// to get type information from them.
				libraryAssemblies.Add(library.GetType().Assembly);
			});

			Logger.DebugFormat("LibraryManager.LoadLibraries executed in {0} milliseconds.", stopwatch.ElapsedMilliseconds);
		}

		private static TypeCatalog LoadableTypesCatalog(string pFile)
		{
			try
			{
				// Only the library classes: ILibrary's [InheritedExport] is the only export, and MEF would read the
				// members of every other type, which fails under Mono on a member naming a WPF type.
				return new TypeCatalog(Persistence.NHibernateUtils.GetLoadableTypes(Assembly.LoadFrom(pFile)).Where(typeof(ILibrary).IsAssignableFrom));
			}
			catch (BadImageFormatException)
			{
				// Not an assembly (a native library): no types.
				return new TypeCatalog();
			}
		}

		///<summary>
		///  Shutdown all libraries.
		///</summary>
		///<exclude />
		public void Shutdown()
		{
			// Runs Shutdown on every loaded library in load order; an exception stops the rest.
			libraries.ForEach(pLibrary => pLibrary.Shutdown());
		}

		static readonly ILog Logger = LogManager.GetLogger(typeof(LibraryManager));
	}
}
