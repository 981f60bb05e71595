using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel.SNMP.MIB
{
    /// <summary>
    /// Represents a read only repository of descriptions for OIDs
    /// </summary>
    public class MibRepository : IEnumerable<MibDefinition>
    {
        /// <summary>
        /// Class-wide logger; load failures in Initialize are written here at debug level only, so
        /// a failed load shows up as an empty repository.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof (MibRepository));
        private readonly ISessionFactory mSessionFactory;
        private readonly IMibModuleParser mModuleParser;
        /// <summary>
        /// Keyed by the OID string, so GetOrNull matches only exact dotted text; two definitions
        /// with the same OID make AddRange fail.
        /// </summary>
        private readonly Dictionary<string, MibDefinition> mEntries = new Dictionary<string, MibDefinition>();
        /// <summary>
        /// Holds the modules last loaded or saved; Update mutates it only after its transaction
        /// commits.
        /// </summary>
        private readonly ICollection<MibModule> mFiles = new List<MibModule>();

        /// <summary>
        /// Creates a new instance of the MibRepository class
        /// </summary>
        /// <param name="pSessionFactory"></param>
        /// <param name="pMibModuleParser"></param>
        public MibRepository(ISessionFactory pSessionFactory, IMibModuleParser pMibModuleParser)
        {
            /* Validate the parameters */
            if (pSessionFactory == null) throw new ArgumentNullException("pSessionFactory");
            if (pMibModuleParser == null) throw new ArgumentNullException("pMibModuleParser");

            /* Store the parameters */
            this.mSessionFactory = pSessionFactory;
            this.mModuleParser = pMibModuleParser;
        }

        /// <summary>
        /// Returns a read-only collection of MibDeinitions 
        /// </summary>
        public IReadOnlyDictionary<string, MibDefinition> Entries
        {
            // Exposes the live dictionary, so readers see the changes made by Initialize and
            // Update without taking a copy.
            get { return mEntries; }
        }

        /// <summary>
        /// Returns a list of files that have been processed
        /// </summary>
        public IEnumerable<MibModule> Files
        {
            get { return mFiles; }
        }

        /// <summary>
        /// Returns the definitions for the given OID
        /// </summary>
        /// <param name="pOid"></param>
        /// <returns></returns>
        public MibDefinition GetOrNull(string pOid)
        {
            /* Check if the oid ends in .0 */
            if (pOid.EndsWith(".0", StringComparison.Ordinal))
            {
                /* Get the name of the parent */
                return EnumerableExtensions.GetOrDefault(this.mEntries, pOid.Substring(0, pOid.Length - 2), null);
            }

            /* Walk up the OID until a definition is found */
            MibDefinition lDefinition = null;
            // Starts by stripping the last arc, so an exact match on the full OID is never
            // returned; "1.3.6.1.2.1.1.5.7" tries "1.3.6.1.2.1.1.5", then "1.3.6.1.2.1.1", and so
            // on until found or no dot remains.
            while (lDefinition == null && pOid.Contains("."))
            {
                /* Strip the last part of the OID */
                pOid = pOid.Substring(0, pOid.LastIndexOf(".", StringComparison.Ordinal));
                // A null from the lookup keeps the loop going one level higher.
                lDefinition = EnumerableExtensions.GetOrDefault(this.mEntries, pOid, (MibDefinition)null);
            }

            /* Only definitions with a data type and an access level are returned */
            if (string.IsNullOrEmpty(lDefinition != null ? lDefinition.DataType : null) || lDefinition.Access == null)
            {
                // Also covers the case where no ancestor was found, since the null check on
                // lDefinition happens before Access is read.
                return null;
            }

            /* Definitions that are not accessible are ignored */
            if (lDefinition.Access == Access.NotAccessible) return null;

            /* Return the result */
            return lDefinition;
        }

        /// <summary>
        /// Loads definition files from the database into memory
        /// </summary>
        public void Initialize()
        {
            /* Declare the variables */
            List<MibDefinition> lDefinitions;
            // Both lists are assigned inside the try; the early return in the catch keeps them
            // from being used unassigned.
            List<MibModule> lFiles;

            /* Attempt to load the definition files */
            try
            {
                // The transaction is never committed; it only brackets the two reads and is rolled
                // back on dispose.
                using (ISession lSession = this.mSessionFactory.OpenSession())
                using (ITransaction lTransaction = lSession.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    /* Measure the time it takes to load the entries */
                    Stopwatch lWatch = Stopwatch.StartNew();

                    /* Load the entries */
                    lDefinitions = lSession.Query<MibDefinition>().ToList();

                    /* Store the elapsed time */
                    Log.DebugFormat("Loaded {0} MIB definitions from repository in {1}ms", lDefinitions.Count, lWatch.ElapsedMilliseconds);

                    /* Restart the watch to measure the loading time of the files */
                    lWatch.Restart();

                    /* Load the files */
                    lFiles = lSession.Query<MibModule>().ToList();

                    /* Store the elapsed time */
                    Log.DebugFormat("Loaded {0} MIB files from repository in {1}ms", lFiles.Count, lWatch.ElapsedMilliseconds);
                }
            }
            catch (Exception ex)
            {
                /* Log that an error has occurred */
                Log.Debug("Could not load MIB definitions from repository", ex);
                // On failure both collections stay as they were; nothing is rethrown, so callers
                // cannot tell a failed load from an empty one.
                return;
            }

            /* Initialize the entry collection */
            this.mEntries.AddRange(lDefinitions, x => x.OID);
            // Appends rather than replaces, so calling Initialize twice duplicates files and
            // throws on the second definition insert.
            this.mFiles.AddRange(lFiles);
        }

        /// <summary>
        /// Updates the data in the repository (and the MIB Module Parser)
        /// </summary>
        /// <param name="pFilesToAdd"></param>
        /// <param name="pFilesToDelete"></param>
        public void Update(IEnumerable<MibModule> pFilesToAdd, IEnumerable<MibModule> pFilesToDelete)
        {
            /* Store the files to add and remove */
            var lListFilesToAdd = pFilesToAdd.ToList();
            // Both sequences are materialised once so the database writes and the in-memory
            // updates below act on the same items.
            var lListFilesToDelete = pFilesToDelete.ToList();

            /* Resulting declarations */
            List<MibModule> lFinalFiles;
            // All stored definitions are discarded and rebuilt from the full reparsed module set,
            // not only from the added files.
            List<MibDefinition> lFinalDefinitions = new List<MibDefinition>();

            /* Attempt to write it to the database */
            using (ISession lSession = this.mSessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                /* Delete the specified files */
                foreach (var lOldFile in lListFilesToDelete)
                {
                    /* Delete the specified file from the database */
                    lSession.Delete(lOldFile);
                }

                /* Save the new files */
                foreach (var lNewFile in lListFilesToAdd)
                {
                    /* Save the new file to the database */
                    lSession.Save(lNewFile);
                }

                /* Reload the files */
                lFinalFiles = lSession.Query<MibModule>().ToList();

                /* Provide the module parser with the files */
                this.mModuleParser.Modules.Clear();
                // The parser is given every module still in the database after the deletes and
                // saves, so cross-module references resolve against the whole set.
                this.mModuleParser.Modules.AddRange(lFinalFiles);

                /* Parse the files */
                lFinalDefinitions = this.mModuleParser.Parse().ToList();

                /* Query the definitions currently stored in the database */
                IQueryable<MibDefinition> lFinalResult = lSession.Query<MibDefinition>();

                /* Delete all the stored definitions */
                foreach (var lDefinition in lFinalResult)
                {
                    /* Delete the current definition */
                    lSession.Delete(lDefinition);
                }

                /* Save all the definitions */
                foreach (var lDefinition in lFinalDefinitions)
                {
                    /* Save the current definition */
                    lSession.Save(lDefinition);
                }

                /* Commit the changes */
                lTransaction.Commit();
            }

            /* Update the file collection (after a successful commit) */
            this.mFiles.RemoveRange(lListFilesToDelete);
            // Removal comes before addition so that a module both deleted and re-added ends up
            // present.
            this.mFiles.AddRange(lListFilesToAdd);
            // Entries are swapped only after Commit; if anything above throws, memory keeps the
            // previous definitions.
            this.mEntries.Clear();
            this.mEntries.AddRange(lFinalDefinitions, x => x.OID);
        }

        #region Implementation of IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator reuses the generic one over the dictionary values.
            return GetEnumerator();
        }

        /// <summary>
        /// Returns a generic enumerator that iterates over the definitions in the collection
        /// </summary>
        /// <returns></returns>
        public IEnumerator<MibDefinition> GetEnumerator()
        {
            // Enumerates in dictionary order, which is not OID order.
            return this.mEntries.Values.GetEnumerator();
        }

        #endregion
    }
}
