/*
 * Discovers, through reflection, the non-abstract subclasses of a fixed set of base types and of
 * SensorData in an assembly, and caches them by full name and by base type so they can later be
 * listed, created by name, or collected for serialization. AnalyzeTypes does the scanning for both
 * AnalyzeAssembly overloads. Only the overload without a version fills the caches and raises
 * FactoryChanged. The other only reports types according to their SentinelSince attributes.
 * ClearTypeCaches must have run, as the constructor does, before scanning, because registration
 * indexes typesByBaseType by each base type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Notification;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Text.PatternMatching;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Service
{
    public class InstanceFactory
    {
        internal static readonly ILog Log = LogManager.GetLogger(typeof(InstanceFactory));

        public const string cSchemeGroupDefaultSensors = "defaultSensors";
        public const string cSchemeGroupAssemblySensors = "assemblySensors";

        public event EventHandler FactoryChanged;

        private void OnFactoryChanged()
        {
            if (FactoryChanged != null)
            {
                FactoryChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Keyed by Type.FullName for scanned types, but SensorGroup is stored under its short
        /// Name, so InstantiateByName needs that exact key.
        /// </summary>
        private readonly IDictionary<string, Type> typesByName = new Dictionary<string, Type>();
        /// <summary>
        /// Holds one list per entry of baseTypes. Keys come only from ClearTypeCaches, so lookups
        /// with any other type throw KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<Type, List<Type>> typesByBaseType = new Dictionary<Type, List<Type>>();
        private readonly List<Type> sensorDataTypes = new List<Type>();

        /// <summary>
        /// Order matters: a scanned type is filed under the first entry it subclasses, and the
        /// search stops there.
        /// </summary>
        private Type[] baseTypes = { typeof(Sensor), typeof(Cysaren.ServerSentinel.Actions.Action), typeof(Condition), typeof(NotificationItem), typeof(DeviceBase), typeof(CredentialBase) };

        public Type[] AvailableSensorDataTypes
        {
            // Returns a new array each call, so callers cannot change the cached list.
            get { return sensorDataTypes.ToArray(); }
        }

        public InstanceFactory()
        {
            ClearTypeCaches();
        }

        public List<Type> GetAvailableTypesForBaseType(Type pBaseType)
        {
            return GetAvailableTypesForBaseTypes(new[] { pBaseType });
        }

        /// <summary>
        /// A null argument returns the union of every base type's list. If any requested type is
        /// not a known base type, the error is logged and an empty list is returned, discarding
        /// types already gathered for earlier keys.
        /// </summary>
        public List<Type> GetAvailableTypesForBaseTypes(Type[] pBaseTypes)
        {
            List<Type> result = new List<Type>();
            if (pBaseTypes == null)
            {
                foreach (var item in typesByBaseType.Values)
                {
                    result.AddRange(item);
                }
                return result;
            }

            Type key = null;
            try
            {
                for (var i = 0; i < pBaseTypes.Length; i++)
                {
                    key = pBaseTypes[i];
                    result.AddRange(typesByBaseType[key]);
                }
            }
            catch (KeyNotFoundException)
            {
                Log.ErrorFormat(pg.ihs(30082), key.FullName);
                return new List<Type>();
            }
            return result;
        }

        public void ClearTypeCaches()
        {
            // Taken before clearing, so FactoryChanged fires only when something was actually
            // dropped. After any scan this is true, because AnalyzeTypes always adds SensorGroup.
            bool hadTypes = typesByName.Count > 0;
            typesByName.Clear();
            typesByBaseType.Clear();

            // Rebuilt with empty lists so AnalyzeTypes can add to typesByBaseType[key] without
            // checking for the key.
            foreach (var type in baseTypes)
            {
                typesByBaseType.Add(type, new List<Type>());
            }

            sensorDataTypes.Clear();
            if (hadTypes)
            {
                OnFactoryChanged();
            }
        }

        public List<Type> AnalyzeAssembly(Assembly pAssembly)
        {
            if (pAssembly == null) throw new ArgumentNullException(pg.ihs(30119));
            List<Type> rs = new List<Type>();
            bool ret = AnalyzeTypes(pAssembly, rs, true);
            if (ret)
            {
                OnFactoryChanged();
            }
            return rs;
        }

        /// <summary>
        /// Registers nothing and raises no event. It only reports which types the SentinelSince
        /// check selects for the given version.
        /// </summary>
        public List<Type> AnalyzeAssembly(Assembly pAssembly, Version pVersion)
        {
            if (pAssembly == null) throw new ArgumentNullException(pg.ihs(30119));
            if (pVersion == null) throw new ArgumentNullException(pg.ihs(30141));
            List<Type> rs = new List<Type>();
            AnalyzeTypes(pAssembly, rs, false, pVersion);
            return rs;
        }

        private bool AnalyzeTypes(Assembly pAssembly, List<Type> pReferenceResults, bool pRegisterSource, Version pVersion = null)
        {
            bool ret = false;
            // Only public, loadable types are examined.
            Type[] types = Cysaren.ServerSentinel.Persistence.NHibernateUtils.GetLoadableTypes(pAssembly).Where(t => t.IsVisible).ToArray(); // exported types; under Mono without WPF ones
            foreach (var type in types)
            {
                // Runs for every scan, registering or not, so each call creates and registers a
                // fresh instance of each such type.
                if (type.ImplementsInterface(typeof(INotifyStatus)))
                {
                    INotifyStatus na = Activator.CreateInstance(type) as INotifyStatus;
                    if (na != null)
                    {
                        na.Register();
                    }
                }

                foreach (var key in baseTypes)
                {
                    if (type.IsSubclassOf(key))
                    {
                        if (!type.IsAbstract)
                        {
                            // With no version the check is false and every concrete match is
                            // reported. With a version, see HasSentinelSinceAttribute for which
                            // types pass.
                            if (!HasSentinelSinceAttribute(type, pVersion))
                            {
                                pReferenceResults.Add(type);
                            }
                            if (pRegisterSource && VisibilityAttribute.CheckForVisibility(type, Visibility.Always))
                            {
                                // A continue here moves to the next base type, not the next
                                // scanned type, so an OS-excluded type is simply left
                                // unregistered.
                                var attribute = type.GetCustomAttribute<SentinelObjectAttribute>();
                                // Check if supported by current operating system
                                if (attribute != null && attribute.AvailableSinceWindowsVersion != null && Environment.OSVersion.Version < new Version(attribute.AvailableSinceWindowsVersion))
                                {
                                    continue;
                                }
                                if (attribute != null && attribute.AvailableUntilWindowsVersion != null && Environment.OSVersion.Version > new Version(attribute.AvailableUntilWindowsVersion))
                                {
                                    continue;
                                }

                                typesByBaseType[key].Add(type);
                                if (!typesByName.ContainsKey(type.FullName))
                                {
                                    typesByName.Add(type.FullName, type);
                                }
                                ret = true;
                                // Stops after the first base type that registers the type, so it
                                // is never filed under two keys.
                                break;
                            }
                        }
                        // Also reached when the type is abstract or not registered, so only the
                        // first matching base type is ever considered.
                        break;
                    }
                }
                // Checked separately from baseTypes, so a SensorData subclass is handled here
                // whether or not it also matched above.
                if (type.IsSubclassOf(typeof(SensorData)))
                {
                    if (!type.IsAbstract)
                    {
                        if (!HasSentinelSinceAttribute(type, pVersion))
                        {
                            pReferenceResults.Add(type);
                        }
                        if (pRegisterSource)
                        {
                            sensorDataTypes.Add(type);
                            ret = true;
                        }
                    }
                }
            }

            var gr = typeof(SensorGroup);
            // Added on every scan of every assembly, which keeps SensorGroup creatable by name
            // even though it is not found through baseTypes.
            if (!typesByName.ContainsKey(gr.Name))
            {
                typesByName.Add(gr.Name, gr);
            }
			
            return ret;
        }

        /// <summary>
        /// Returns false when no version is given or the version is older than some SentinelSince
        /// version on the type. Otherwise it returns true, including for types without the
        /// attribute. For example, with target 2.0 an attribute of 3.0 gives false, so the type is
        /// reported, while 1.0 or no attribute gives true, so the type is skipped.
        /// </summary>
        private static bool HasSentinelSinceAttribute(Type source, Version target)
        {
            if (target == null)
            {
                return false;
            }

            object[] attrs = source.GetCustomAttributes(typeof(SentinelSinceAttribute), false);

            foreach (var attr in attrs)
            {
                var casted = attr as SentinelSinceAttribute;
                if (casted != null)
                {
                    var min = new Version(casted.Version);
                    if (target < min)
                    {
                        return false;
                    }

                    continue;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks UnionSubclassAttribute first, then KeyAttribute. It returns the label of the
        /// first one found with pValid false. If neither is present it returns an empty string with
        /// pValid true.
        /// </summary>
        public static string CheckTypeForNHibernateAttributes(Type pMemberInfo, out bool pValid)
        {
            Type[] ca2 = new Type[] { typeof(UnionSubclassAttribute), typeof(KeyAttribute) };
            string[] st = new[] { pg.ihs(30132), pg.ihs(30048) };
            for (int i = 0; i < ca2.Length; i++)
            {
                var j = ca2[i];
                var attrs = pMemberInfo.GetCustomAttributes(j, false);
                if (attrs.Length > 0)
                {
                    Log.Info(st[i] + pg.ihs(29958) + pMemberInfo.FullName + pg.ihs(29979));
                    pValid = false;
                    return st[i];
                }
            }

            pValid = true;
            return string.Empty;
        }

        public object InstantiateByName(string pTypeName)
        {
            if (pTypeName == null) throw new ArgumentNullException(pg.ihs(29977));

            try
            {
                // An unknown name throws KeyNotFoundException here, which is logged below, and the
                // method returns null.
                var t = typesByName[pTypeName];
                // Requires a public parameterless constructor.
                ConstructorInfo ctor = t.GetConstructor(Type.EmptyTypes);
                object rs = ctor.Invoke(new object[] { });
                var na = rs as IDescriptive;
                if(na != null)
                {
                    // Name and Description both start as the type's display name. Initial setup
                    // runs afterwards, so it can override them.
                    na.Name = t.GetDisplayName();
                    na.Description = t.GetDisplayName();
                }

                var c = rs as IProvideInitialSetup;
                if (c != null)
                {
                    c.SetupInitialValues();
                }
                
                return rs;
            }
            catch (KeyNotFoundException)
            {
                Log.Error(string.Format(CultureInfo.CurrentCulture, pg.ihs(29975), pTypeName));
            }
            return null;
        }

        public Type[] DetermineSerializationDatatypes()
        {
            List<Type> rs = new List<Type>();
            // The lock is held only while reading typesByName; the fixed types below are added
            // outside it.
            lock (typesByName)
            {
                foreach(var type in typesByName.Values)
                {
                    // Notification items are left out entirely, including any extra types they
                    // might declare.
                    if(!typeof(NotificationItem).IsAssignableFrom(type))
                    {
                        rs.Add(type);
                        if(typeof(Sensor).IsAssignableFrom(type))
                        {
                            // A sensor type can contribute extra types through a public static
                            // property of this name returning Type[]. A missing property or a
                            // value of another type is ignored.
                            var pi = type.GetProperty(pg.ihs(29901), BindingFlags.Static | BindingFlags.Public);
                            if (pi != null)
                            {
                                Type[] rsp = pi.GetValue(null, null) as Type[];
                                if (rsp != null)
                                {
                                    rs.AddRange(rsp);
                                }
                            }
                        }
                    }
                }
            }
            // These pattern and trigger types are always added, whatever has been scanned.
            rs.Add(typeof(PatternBase));
            rs.Add(typeof(WildcardPattern));
            rs.Add(typeof(RegexPattern));
            rs.Add(typeof(CronTrigger));
            rs.Add(typeof(IntervalTrigger));
            return rs.ToArray();
        }
    }
}
