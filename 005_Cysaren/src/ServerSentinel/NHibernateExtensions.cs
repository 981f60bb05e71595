/*
 * Gathers NHibernate helper extensions. They register conformist mappings from an assembly, read
 * and write the schema version stored as an ApplicationSettings row, and reach a session's or
 * factory's Dialect. They also render the SQL behind Criteria, HQL, LINQ and QueryOver queries,
 * and resolve the entity name under which a sensor's data is stored. Entity names are cached per
 * sensor type in a static concurrent dictionary, so later lookups skip the metadata query. The
 * Criteria and LINQ renderers both build the SQL text through ReplaceAll and then pass it through
 * the shared BasicFormatter.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Sensors;
using NHibernate;
using NHibernate.AdoNet.Util;
using NHibernate.Cfg;
using NHibernate.Criterion;
using NHibernate.Dialect;
using NHibernate.Engine;
using NHibernate.Exceptions;
using NHibernate.Hql;
using NHibernate.Hql.Ast.ANTLR;
using NHibernate.Impl;
using NHibernate.Linq;
using NHibernate.Loader.Criteria;
using NHibernate.Mapping;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Persister.Entity;
using NHibernate.SqlCommand;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Metadata;
using System.Xml.Serialization;
using Cysaren.DataModel.CodeGeneration;

namespace Cysaren.ServerSentinel
{
    public static partial class NHibernateExtensions
    {
        /// <summary>
        /// Name of the stored setting that holds the database schema version.
        /// </summary>
        private const string c_Setting_DatabaseSchemaVersionKey = "DatabaseSchemaVersion";

        /// <summary>
        /// Shared by the GetGeneratedSql overloads that substitute parameter values, and used to
        /// pretty-print their output.
        /// </summary>
        private static readonly BasicFormatter s_Formatter = new BasicFormatter();
        /// <summary>
        /// Keyed by sensor type only, so the first session factory that resolves a type fixes the
        /// name that every later caller gets.
        /// </summary>
        private static readonly ConcurrentDictionary<Type,String> s_EntityNames = new ConcurrentDictionary<Type, String>();

        public static void AddMappingsFromAssembly(this ModelMapper pModelMapper, Assembly pAssembly)
        {
           // Grouping calls GetGenericTypeDefinition on each base type, which throws for a
           // non-generic base. Every matching concrete type must therefore derive from a
           // constructed generic mapping class.
           var mappingTypes = Persistence.NHibernateUtils.GetLoadableTypes(pAssembly)
             .Where(t => t.ImplementsInterface<IConformistHoldersProvider>())
             .Where(t => !t.IsAbstract)
             .GroupBy(t => t.BaseType.GetGenericTypeDefinition());

            foreach(var mappingGroup in mappingTypes)
            {
                // Union-subclass mappings are passed through OrderHierarchical, which is keyed on
                // the mapped entity type, the generic argument of each base class. All other
                // groups are added in the order they were found.
                if(mappingGroup.Key == typeof(UnionSubclassMapping<>))
                {
                    pModelMapper.AddMappings(mappingGroup
                        .OrderHierarchical(t => t.BaseType, t => t.BaseType.GenericTypeArguments[0]));
                    continue;
                }
                pModelMapper.AddMappings(mappingGroup);
            }
        }

        /// <summary>
        /// Checks whether an exception is a SQL exception and returns its
        /// most inner part or null if pException is not a SQL exception
        /// </summary>
        public static DbException ExtractedDbException(this Exception pException)
        {
            return ADOExceptionHelper.ExtractDbException(pException);
        }

        public static Version GetDatabaseVersion(this ISession pSession)
        {
            // Single throws when the setting row is missing or duplicated, and Version.Parse
            // throws on text that is not a version. For example, "2.1.0" yields 2.1.0.
            var theVersionValue = pSession.Query<ApplicationSettings>().Where(pSetting => pSetting.Name == c_Setting_DatabaseSchemaVersionKey).Select(pSetting => pSetting.Value).Single();
            return Version.Parse(theVersionValue);
        }

        public static void SetDatabaseVersion(this ISession pSession, Version pNewVersion)
        {
            // SingleOrDefault lets a missing row be created here instead of failing. SaveOrUpdate
            // only schedules the insert or update; nothing is flushed or committed in this method.
            var theVersionSetting = pSession.Query<ApplicationSettings>().Where(pSetting => pSetting.Name == c_Setting_DatabaseSchemaVersionKey).SingleOrDefault();
            if(theVersionSetting == null)
            {
                theVersionSetting = new ApplicationSettings(c_Setting_DatabaseSchemaVersionKey, pNewVersion.ToString());
            }
            else
            {
                theVersionSetting.Value = pNewVersion.ToString();
            }
            pSession.SaveOrUpdate(theVersionSetting);
        }

        public static Dialect GetDialect(this ISession pSession)
        {
            // All three GetDialect overloads reach the same Dialect held by the session factory.
            return pSession.GetSessionImplementation().Factory.Dialect;
        }

        public static Dialect GetDialect(this IStatelessSession pSession)
        {
            return pSession.GetSessionImplementation().Factory.Dialect;
        }

        public static Dialect GetDialect(this ISessionFactory pSessionFactory)
        {
            return ((ISessionFactoryImplementor)pSessionFactory).Dialect;
        }

        /// <summary>
        /// Queries Nhibernates underlying SQL string. Alias for 'Generate SQL' from Ayende's profiler
        /// </summary>
        public static String GetGeneratedSql(this ICriteria pCriteria)
        {
            // These casts require the criteria, session and factory to be NHibernate's own
            // implementation classes; any other implementation raises InvalidCastException.
            var theBaseCriteria = (CriteriaImpl)pCriteria;
            var theSession = (SessionImpl)theBaseCriteria.Session;
            var theFactory = (SessionFactoryImpl)theSession.SessionFactory;
            // Only the first implementor of the entity name drives the loader, so the SQL shown is
            // for that class alone.
            var theImplementors = theFactory.GetImplementors(theBaseCriteria.EntityOrClassName);
            var theLoader = new CriteriaLoader((IOuterJoinLoadable)theFactory.GetEntityPersister(theImplementors[0]),
                theFactory, theBaseCriteria, theImplementors[0], theSession.EnabledFilters);
            var theSqlString = (theLoader).SqlString;
            var theParameters = theLoader.Translator.GetQueryParameters().NamedParameters;

            // Each placeholder is looked up by a fixed slice of its back-track text in the
            // translator's named parameters, and the bound value's ToString replaces it.
            String theRawSql = theSqlString.ReplaceAll(pParameter =>
                theParameters[pParameter.BackTrack.ToString().Substring(6, 3)].Value.ToString());

            return s_Formatter.Format(theRawSql);
        }

        /// <summary>
        /// Queries Nhibernates underlying SQL string. Alias for 'Generate SQL' from Ayende's profiler
        /// </summary>
        public static String GetGeneratedSql(this IQuery pQuery, ISession pSession)
        {
            var theFactory = new ASTQueryTranslatorFactory();
            var theSession = (ISessionImplementor)pSession;
            // Unlike the Criteria and LINQ overloads, this one returns the translator's SQL
            // unformatted and leaves parameter placeholders in place.
            var theTranslators = theFactory.CreateQueryTranslators(new StringQueryExpression(pQuery.QueryString), null, false, theSession.EnabledFilters, theSession.Factory);
            return theTranslators[0].SQLString;
        }

        /// <summary>
        /// Queries Nhibernates underlying SQL string. Alias for 'Generate SQL' from Ayende's profiler
        /// </summary>
        public static String GetGeneratedSql(this System.Linq.IQueryable pQueryable, ISession pSession)
        {
            var theSession = (ISessionImplementor)pSession;
            var theQueryExpression = new NhLinqExpression(pQueryable.Expression, theSession.Factory);
            var theFactory = new ASTQueryTranslatorFactory();
            var theTranslators = theFactory.CreateQueryTranslators(theQueryExpression, null, false, theSession.EnabledFilters, theSession.Factory);
            var theSqlString = theTranslators[0].Loader.SqlString;
            var theParameters = theQueryExpression.ParameterValuesByName;

            // The LINQ expression keeps its own parameter values by name. Item1 of each tuple is
            // the value that is written into the text.
            String theRawSql = theSqlString.ReplaceAll(pParameter =>
                theParameters[pParameter.BackTrack.ToString().Substring(4, 2)].Item1.ToString());

            return s_Formatter.Format(theRawSql);
        }

        /// <summary>
        /// Queries Nhibernates underlying SQL string. Alias for 'Generate SQL' from Ayende's profiler
        /// </summary>
        public static String GetGeneratedSql(this IQueryOver pQueryOver)
        {
            // Delegates to the Criteria overload through the underlying criteria.
            return pQueryOver.UnderlyingCriteria.GetGeneratedSql();
        }

        /// <summary>
        /// Walks the parts of the SqlString. Parameter parts are replaced by pReplacer's text and
        /// all other parts are appended as their string form. An empty SqlString gives an empty
        /// string.
        /// </summary>
        static String ReplaceAll(this SqlString pSqlString, Func<Parameter, String> pReplacer)
        {
            String theResult = string.Empty;
            foreach (object thePart in pSqlString)
            {
                var theNamedParameter = thePart as Parameter;
                if (theNamedParameter != null)
                {
                    theResult += pReplacer(theNamedParameter);
                    continue;
                }
                theResult += thePart;
            }

            return theResult;
        }

        public static IQueryOver<SensorData, SensorData> QueryDataFor(this ISession pSession, Sensor pSensor)
        {
            // Querying by entity name rather than type targets the specific mapped entity that
            // holds this sensor's data.
            var theEntityName = pSession.SessionFactory.GetDataEntityName(pSensor);

            return pSession.QueryOver<SensorData>(theEntityName);
        }

        public static String GetDataEntityName(this ISessionFactory pSessionFactory, Sensor pSensor)
        {
            // GetOrAdd may run the factory more than once under concurrent first calls, but only
            // one result is stored. A fresh data object is created just to learn its runtime type.
            return s_EntityNames.GetOrAdd(pSensor.GetType(), pSensorType =>
            {
                var theDataType = pSensor.CreateSensorData().GetType();
                // When the data type's base class implements IGenerateSubClassInterface, the base
                // class is the mapped entity. For example, data of type D deriving from such a
                // base B resolves to B's entity name.
                var theDataBaseType = typeof(IGenerateSubClassInterface).IsAssignableFrom(theDataType.BaseType) ? theDataType.BaseType : null;
                var theStoreClass = (theDataBaseType ?? theDataType);
                var theMetaData = pSessionFactory.GetClassMetadata(theStoreClass);
                return theMetaData.EntityName;
            });
        }

        /// <summary>
        /// This will statically assign automatically quoted names to all columns and tables of this configuration object
        /// </summary>
        public static void QuoteTableAndColumns(this NHibernate.Cfg.Configuration pConfiguration)
        {
            SchemaMetadataUpdater.QuoteTableAndColumns(pConfiguration);
        }

        public static String GetColumnName(this NHibernate.Mapping.Property pProperty)
        {
            // Returns only the first mapped column. ElementAt throws when the property has no
            // columns.
            return pProperty.ColumnIterator.ElementAt(0).Text;
        }
    }
}
