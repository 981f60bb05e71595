/*
 * Holds event-log selection criteria as lists and applies them in two ways: CreateWMIQuery turns
 * them into a WQL subscription for newly created Win32_NTLogEvent instances, and IsMatch tests an
 * EventLogEntry that has already been read. Each non-empty list adds one parenthesized group of
 * OR-ed equality tests, and the groups are joined with AND, so a WMI event must satisfy every
 * populated list. Empty or unset lists restrict nothing on either path.
 */
namespace Cysaren.ServerSentinel
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.Eventing.Reader;
	using System.Globalization;
	using System.Linq;
	using System.Management;


	public class EventLogFilter
	{
		private bool _exclude;
		/// <summary>
		/// These fields stay null until assigned. Most properties hide that by returning empty
		/// lists, while CreateWMIQuery and IsMatch read the fields and treat null as no
		/// restriction.
		/// </summary>
		private IList<EventLogEntryType> _eventTypes;
		private IList<string> _computers;
		private IList<string> _eventCategories;
		private IList<int> _eventIDs;
		private IList<string> _eventLogs;
		private IList<string> _eventSources;
		private IList<string> _usernames;
		private string _host;


		public EventLogFilter()
		{
		}


		public IList<string> Computers
		{
			get { return _computers; }
			set { _computers = value; }
		}

		public IList<string> EventCategories
		{
			// An unset list reads as a new empty list each time, so adding items to the returned
			// list leaves the filter unchanged. Assign a list through the setter instead.
			get { return _eventCategories ?? new List<string>(); }
			set { _eventCategories = value; }
		}

		public IList<int> EventIDs
		{
			get { return _eventIDs; }
			set { _eventIDs = value; }
		}

		public IList<string> EventLogs
		{
			get { return _eventLogs ?? new List<string>(); }
			set { _eventLogs = value; }
		}

		public IList<string> EventSources
		{
			get { return _eventSources ?? new List<string>(); }
			set { _eventSources = value; }
		}

		public IList<EventLogEntryType> EventTypes
		{
			get { return _eventTypes ?? new List<EventLogEntryType>(); }
			set { _eventTypes = value; }
		}

		public bool Exclude
		{
			get { return _exclude; }
			set { _exclude = value; }
		}

		public IList<string> Usernames
		{
			get { return _usernames ?? new List<string>(); }
			set { _usernames = value; }
		}

		public string Host
		{
			get { return _host; }
			set { _host = value; }
		}


		public WqlEventQuery CreateWMIQuery()
		{
			// The base condition is the WMI class test, and every StringizeCondition call appends
			// text starting with " AND (", so the clauses chain onto it.
			WqlEventQuery wmiQuery = new WqlEventQuery(
				"__InstanceCreationEvent", "TargetInstance ISA 'Win32_NTLogEvent'");
			wmiQuery.Condition += StringizeCondition(_eventLogs, "TargetInstance.Logfile");
			wmiQuery.Condition += StringizeCondition(_eventSources, "TargetInstance.SourceName");
			// An unset id list adds no condition, like the other lists.
			wmiQuery.Condition += StringizeCondition((_eventIDs ?? new List<int>()).Select(id => id.ToString(CultureInfo.InvariantCulture)).ToList(), "TargetInstance.EventIdentifier");
			wmiQuery.Condition += StringizeCondition(_eventTypes);
			wmiQuery.Condition += StringizeCondition(_eventCategories, "TargetInstance.CategoryString");
			wmiQuery.Condition += StringizeCondition(_usernames, "TargetInstance.User");
			return wmiQuery;
		}

		/// <summary>
		/// For example, items "System" and "Application" with "TargetInstance.Logfile" give " AND
		/// (TargetInstance.Logfile = 'System' OR TargetInstance.Logfile = 'Application')". Values
		/// are always quoted, including event ids converted from numbers.
		/// </summary>
		private static string StringizeCondition(IList<string> pItems, string pSprocAttributeName)
		{
			if (pItems == null || !pItems.Any())
			{
				return string.Empty;
			}

			string clause = string.Format(CultureInfo.InvariantCulture,
				" AND ({0} = '{1}'", pSprocAttributeName, EscapeWqlString(pItems[0]));
			for (int index = 1; index < pItems.Count; index += 1)
			{
				clause += string.Format(CultureInfo.InvariantCulture,
					" OR {0} = '{1}'", pSprocAttributeName, EscapeWqlString(pItems[index]));
			}
			clause += ")";

			return clause;
		}

		private static string EscapeWqlString(string pValue)
		{
			if (pValue == null)
			{
				return null;
			}

			// Backslashes are doubled before quotes are escaped. In the reverse order, the
			// backslash added before each quote would itself be doubled. Example: a\b'c becomes
			// a\\b\'c.
			return pValue.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		/// <summary>
		/// This builds the same clause shape as the string overload, but the values are unquoted
		/// numbers produced by StringizeEventLogEntryType.
		/// </summary>
		private static string StringizeCondition(IList<EventLogEntryType> pItems)
		{
			if (pItems == null || !pItems.Any())
			{
				return string.Empty;
			}

			string clause = string.Format(CultureInfo.InvariantCulture,
				" AND (TargetInstance.EventType = {0}", StringizeEventLogEntryType(pItems[0]));
			for (int index = 1; index < pItems.Count; index += 1)
			{
				clause += string.Format(CultureInfo.InvariantCulture,
					" OR TargetInstance.EventType = {0}", StringizeEventLogEntryType(pItems[index]));
			}
			clause += ")";

			return clause;
		}

		/// <summary>
		/// EventLogEntryType values are flags (Information is 4, SuccessAudit 8, FailureAudit 16),
		/// so a plain cast would give the wrong numbers. The switch maps them to Win32_NTLogEvent
		/// EventType codes 1 to 5, and any other value yields -1.
		/// </summary>
		private static int StringizeEventLogEntryType(EventLogEntryType pEventType)
		{
			switch (pEventType)
			{
				case EventLogEntryType.Error:
					return 1;
				case EventLogEntryType.Warning:
					return 2;
				case EventLogEntryType.Information:
					return 3;
				case EventLogEntryType.FailureAudit:
					return 5;
				case EventLogEntryType.SuccessAudit:
					return 4;
				default:
					return -1;
			}
		}

		/// <summary>
		/// Checks an entry against the types, sources, categories and user names only; logs, ids
		/// and Exclude are not consulted. An empty or unset list places no restriction.
		/// </summary>
		public bool IsMatch(EventLogEntry pEventLogEntry)
		{
			// Count goes through the property, which never returns null, so the field's Contains
			// runs only once the field is known to hold items.
			if (EventTypes.Count > 0 && !_eventTypes.Contains(pEventLogEntry.EntryType))
			{
				return false;
			}

			if (EventSources.Count > 0)
			{
				// Contains uses the list's own equality, which for a List<string> is an exact,
				// case-sensitive match.
				if (!_eventSources.Contains(pEventLogEntry.Source))
				{
					return false;
				}
			}

			if (EventCategories.Count > 0)
			{
				if (!_eventCategories.Contains(pEventLogEntry.Category))
				{
					return false;
				}
			}

			if (Usernames.Count > 0)
			{
				if (!_usernames.Contains(pEventLogEntry.UserName))
				{
					return false;
				}
			}

			return true;
		}
	}
}
