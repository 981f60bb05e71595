using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Engine;
using NHibernate.Id;
using NHibernate.Mapping;
using NHibernate.Type;
using NHibernate.Util;
using MappingException = NHibernate.MappingException;

namespace Cysaren.DataModel.Service
{
	[Serializable]
	public class ExtendedConfiguration : Configuration
	{
		public Dialect Dialect
		{
			get { return Dialect.GetDialect(Properties); }
		}

		public ExtendedConfiguration(TimeSpan pCommandTimeout)
		{
			this.DataBaseIntegration(db =>
			{
				db.LogSqlInConsole = false;
				db.LogFormattedSql = true;
			});

			// Read committed is the isolation level used for every session built from this
			// configuration.
			SetProperty(NHibernate.Cfg.Environment.Isolation, IsolationLevel.ReadCommitted.ToString());
			// The timeout is truncated to whole seconds and written with invariant digits. For
			// example, 90.7 s becomes "90", and anything under one second becomes "0".
			SetProperty(NHibernate.Cfg.Environment.CommandTimeout, ((int)pCommandTimeout.TotalSeconds).ToString(NumberFormatInfo.InvariantInfo));
		}

		protected ExtendedConfiguration(SerializationInfo pInfo, StreamingContext pContext)
			: base(pInfo, pContext)
		{
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected IEnumerable<IPersistentIdentifierGenerator> IterateGenerators(Dialect pDialect)
		{
			if (s_IterateGeneratorsMethodInfo == null)
			{
				// Reads a non-public instance method of the base Configuration through reflection
				// and caches the lookup. If that method is absent, the lookup returns null and
				// Invoke then fails.
				s_IterateGeneratorsMethodInfo = typeof(Configuration).GetMethod("IterateGenerators", BindingFlags.NonPublic | BindingFlags.Instance);
			}

			return ((IEnumerable<IPersistentIdentifierGenerator>)s_IterateGeneratorsMethodInfo.Invoke(this, new object[]
			                                                                                               {
			                                                                                               pDialect
			                                                                                               }));
		}

		public ICollection<Table> TableMappings
		{
			get { return tables.Values; }
		}

		/// <summary>
		/// Adds an XML mapping file, retrying file processing if I/O issues are encountered
		/// (e.g. when the same mapping file is accessed concurrently).
		/// </summary>
		/// <param name="pXmlMappingPath">Parameter passed to the original method -- no changes</param>
		/// <param name="pRetries">Number of retries before overall failure; e.g. 5, 10, etc.</param>
		/// <returns>Parameter passed to the original method -- no changes</returns>
		public Configuration AddFile(string pXmlMappingPath, int pRetries)
		{
			// The counter starts at 1 so the first failed attempt counts as retry 1. The loop only
			// leaves by returning a result or by rethrowing.
			for (int i = 1; true; i++)
			{
				try
				{
					return base.AddFile(pXmlMappingPath);
				}
				catch (MappingException e)
				{
					// Only I/O failures wrapped in a MappingException are retried, and only while
					// i <= pRetries. With pRetries of 0 or less the first failure is rethrown, and
					// any other mapping error is always rethrown at once.
					if (i <= pRetries && e.InnerException is IOException)
					{
						// Give some thread sleep time and retry
						Thread.Sleep(Math.Max(i * 10, 100));
						continue;
					}

					throw;
				}
			}
		}

		/// <summary>
		/// Where the classes named in a mapping file are defined.
		/// </summary>
		public enum TypeDefinitionLocation
		{
			/// <summary>
			/// Each class is named with the assembly that defines it, as in the hbm.xml written
			/// for one assembly of mapped classes.
			/// </summary>
			AssemblyLocalization
		}

		/// <summary>
		/// Adds an XML mapping file whose classes are found as <paramref name="pTypeDefinitionLocation"/>
		/// says. The file may be read by another process at the same time, so I/O failures are
		/// retried.
		/// </summary>
		public Configuration AddFile(string pXmlMappingPath, TypeDefinitionLocation pTypeDefinitionLocation)
		{
			return AddFile(pXmlMappingPath, c_AddFileRetries);
		}

		/// <summary>
		/// Generate DDL representation of specified database table.
		/// </summary>
		public string GenerateTableCreationScript(Table pTable)
		{
			if (pTable == null)
			{
				throw new ArgumentNullException("pTable");
			}

			// Mappings must be built before the DDL is generated, so that table and column types
			// are resolved.
			BuildMappings();

			Dialect dialect = Dialect.GetDialect(Properties);

			string defaultCatalog = PropertiesHelper.GetString(NHibernate.Cfg.Environment.DefaultCatalog, Properties, null);
			string defaultSchema = PropertiesHelper.GetString(NHibernate.Cfg.Environment.DefaultSchema, Properties, null);

			// Supplies the dialect with identifier and property types that are looked up in this
			// configuration's class mappings.
			Mapping mapping = new Mapping(this);

			string result = pTable.SqlCreateString(dialect, mapping, defaultCatalog, defaultSchema);

			return result;
		}

		public PersistentClass GetClassMapping<TClass>()
		{
			return GetClassMapping(typeof(TClass));
		}

		public Table GetTable(string pTableName)
		{
			// The name match is an exact, case-sensitive ordinal comparison. When no table
			// matches, the result is null.
			return TableMappings.FirstOrDefault(t => t.Name.Equals(pTableName));
		}

		public Table GetTableForEntity<TEntity>()
		{
			PersistentClass persist = GetClassMapping(typeof(TEntity));
			// An entity that is not mapped gives null instead of throwing.
			return persist == null ? null : persist.Table;
		}

		public Table GetTableForEntity(string pEntityName)
		{
			PersistentClass persist = GetClassMapping(pEntityName);
			return persist == null ? null : persist.Table;
		}

		public IDictionary<string, string> DetermineConnectionProperties()
		{
			IDictionary<string, string> properties = new Dictionary<string, string>();
			Dialect dialect = Dialect.GetDialect(Properties);
			// Dialect defaults are copied first, so any key set in Properties overrides them. For
			// example, a command timeout set in Properties wins over the dialect's own value.
			foreach (KeyValuePair<string, string> pair in dialect.DefaultProperties)
			{
				properties[pair.Key] = pair.Value;
			}
			if (Properties != null)
			{
				foreach (KeyValuePair<string, string> pair in Properties)
				{
					properties[pair.Key] = pair.Value;
				}
			}
			return properties;
		}

		public virtual void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
		{
			base.GetObjectData(pInfo, pContext);
		}

		internal void Serialize(string pTemp)
		{
			// FileMode.Create overwrites any existing file at this path.
			using (FileStream stream = File.Open(pTemp, FileMode.Create))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, this);
			}
		}

		internal static ExtendedConfiguration Deserialize(string pTemp)
		{
			using (FileStream stream = File.Open(pTemp, FileMode.Open))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				// If the file holds a different type, the result is null instead of an exception.
				return formatter.Deserialize(stream) as ExtendedConfiguration;
			}
		}

		protected class Mapping : IMapping
		{
			/// <summary>Parent Configuration; used for all mapping operations</summary>
			private ExtendedConfiguration m_Configuration;

			/// <summary>
			/// Ctor
			/// </summary>
			/// <param name="pConfiguration">Parent Configuration; used for all mapping operations</param>
			public Mapping(ExtendedConfiguration pConfiguration)
			{
				m_Configuration = pConfiguration;
			}

			/// <summary>Lookup class mapping; throw if none</summary>
			/// <param name="pClassName">Class to find; FQN</param>
			/// <returns>Mapping for the class</returns>
			private PersistentClass GetMapping(string pClassName)
			{
				// This lookup expects the entity name, which is the full class name. A missing
				// entry is reported as "Unknown entity".
				PersistentClass result = m_Configuration.classes[pClassName];
				if (result == null)
				{
					throw new MappingException("Unknown entity: " + pClassName);
				}
				return result;
			}

			public string GetIdentifierPropertyName(string className)
			{
				PersistentClass persistentClass = GetMapping(className);
				if (!persistentClass.HasIdentifierProperty)
				{
					return null;
				}
				return persistentClass.IdentifierProperty.Name;
			}

			public IType GetIdentifierType(string className)
			{
				return GetMapping(className).Identifier.Type;
			}

			public IType GetReferencedPropertyType(string className, string propertyName)
			{
				PersistentClass persistentClass = GetMapping(className);
				NHibernate.Mapping.Property property = persistentClass.GetProperty(propertyName);
				if (property == null)
				{
					throw new MappingException("Property does not exist: " + persistentClass.MappedClass.FullName + '.' + propertyName);
				}
				return property.Type;
			}

			/// <summary>The dialect of the parent configuration.</summary>
			public Dialect Dialect
			{
				get { return m_Configuration.Dialect; }
			}

			public bool HasNonIdentifierPropertyNamedId(string className)
			{
				// An identifier property named exactly "id" makes this return true, and the match
				// is case-sensitive.
				return "id".Equals(GetIdentifierPropertyName(className));
			}
		}

		/// <summary>Retries of a mapping file that could not be read</summary>
		private const int c_AddFileRetries = 10;

		/// <summary>Cached reference to reflected method</summary>
		private MethodInfo s_IterateGeneratorsMethodInfo;

	}
}
