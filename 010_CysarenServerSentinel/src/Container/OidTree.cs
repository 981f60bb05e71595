/*
 * Builds a tree of object identifiers below iso.org.dod.internet from a flat list of OidNode
 * entries. Each node is captioned from a MIB lookup keyed by its dotted OID when an entry exists,
 * and otherwise by the OID or segment. The constructor collapses runs where only one branch
 * continues into a single node, so a node's Oid can span several segments. Add later inserts one
 * segment per node. Enumerating the tree yields only the root node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.SNMP.MIB;

namespace Cysaren.ServerSentinel.Container
{
	public class OidTree : IEnumerable<OidTreeNode>
	{
		private const string RootOid = "iso.org.dod.internet";

		/// <summary>Define a object identifier for root</summary>
		private readonly OidTreeNode root;
		private int count;
		private readonly IReadOnlyDictionary<string, MibDefinition> mibDataLookup;

		/// <summary>Get root of tree</summary>
		public OidTreeNode Root
		{
			get
			{
				return root;
			}
		}

		/// <summary>Count of all object identifiers in tree</summary>
		public int Count
		{
			get
			{
				return count;
			}
			private set
			{
				count = value;
			}
		}

		public IReadOnlyDictionary<string, MibDefinition> MibDataLookup
		{
			get
			{
				return mibDataLookup;
			}
		}

		public OidTree(IList<OidNode> pList, IReadOnlyDictionary<string, MibDefinition> pMibDataLookup)
		{
			mibDataLookup = pMibDataLookup;
			// Root's Oid and Caption both start as the RootOid string, and InitialBuildTree may
			// extend both in place.
			root = new OidTreeNode(RootOid, RootOid);
			InitialBuildTree(Root, pList);
			// Count is reset after the build, so it reflects only later Add calls, not the initial
			// list.
			Count = 0;
		}

		public void Add(string pOid)
		{
			var dictionary = Root.Children;

			var list = pOid.Split('.');
			// Starts at index 4 and stops before the last segment, so the final segment never gets
			// a node. For 1.3.6.1.4.1.9 the nodes are keyed "4" and then "1", and "9" is skipped.
			for (var i = 4; i < list.Length - 1; i++)
			{
				if (!dictionary.ContainsKey(list[i]))
				{
					// The node's Oid is the prefix through segment i, e.g. 1.3.6.1.4 at i = 4.
					var oid = string.Join(".", list, 0, i + 1);
					MibDefinition mibDefinition;
					var caption = MibDataLookup.TryGetValue(oid, out mibDefinition) ? mibDefinition.Name : oid;
					var oidTreeNode = new OidTreeNode(oid, caption);
					dictionary.Add(list[i], oidTreeNode);
					dictionary = dictionary[list[i]].Children;
				}
				else
				{
					dictionary = dictionary[list[i]].Children;
				}
			}
			// Incremented once per call, even when every segment already existed.
			Count++;
		}

		private void InitialBuildTree(OidTreeNode pNode, IEnumerable<OidNode> pList)
		{
			// Breadth-first walk in which each queue item pairs a node with the list entries that
			// fall under it.
			var queue = new[] { new { Node = pNode, List = pList } }.ToQueue();
			while (queue.Any())
			{
				// Dequeue each item, and create groups for all children in list
				var current = queue.Dequeue();
				// The segment count of the node's Oid is the index of the next segment to group
				// by. Groups with a null key are never expanded below.
				var segmentIndex = current.Node.Oid.Split('.').Length;
				var enumerable = current.List.GroupBy(x => x.Oid.Split('.').GetOrDefault(segmentIndex)).ToList();

				int groupCount = enumerable.Count();
				switch (groupCount)
				{
					case 0: // do nothing
						break;
					case 1:
					{
						// A single group with only one entry, or with a null key, ends this
						// branch.
						if (enumerable.First().Count() <= 1 || enumerable.First().Key == null)
							break;

						// if group count == 1 then we have a path in the list, so follow on to next oid number in list
						string oidPrefix = enumerable.First().Key;
						// When there is one shared segment, the node absorbs it instead of gaining
						// a child and is re-queued to look one segment deeper. For entries
						// 1.3.6.1.4.1.9 and 1.3.6.1.4.1.11, the root becomes
						// iso.org.dod.internet.4, then iso.org.dod.internet.4.1. At that point the
						// groups "9" and "11" each hold one entry and are dropped.
						current.Node.Oid += "." + oidPrefix;
						current.Node.Caption += "." +
						                        (MibDataLookup.GetOrDefault(current.Node.Oid)?.Name ?? oidPrefix);
						queue.Enqueue(current);
						break;
					}
					default:
					{
						// Create children nodes
						foreach (var item in enumerable)
						{
							// Only branches with at least two entries get a child, so single
							// entries never become leaves.
							if (item.Count() > 1 && item.Key != null)
							{
								var oid = current.Node.Oid + "." + item.Key;

								// Falls back to the full dotted OID, whereas the single-branch
								// case above appends only the segment.
								string caption = MibDataLookup.GetOrDefault(oid)?.Name ?? oid;

								var child = new OidTreeNode(oid, caption);
								current.Node.Children.Add(item.Key, child);

								queue.Enqueue(new { Node = child, List = item.AsEnumerable() });
							}
						}
						break;
					}
				}
			}
		}

		public IEnumerator<OidTreeNode> GetEnumerator()
		{
			// Delegates to Root, which yields only itself and not its descendants.
			return Root.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
