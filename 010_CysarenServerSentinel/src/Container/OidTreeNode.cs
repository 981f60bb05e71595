/*
 * One node of the OID tree: an Oid, a display Caption, and children keyed by the next segment.
 * Equality and hashing use Oid only, and enumeration yields just the node itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Container
{
    public class OidTreeNode : IEnumerable<OidTreeNode>, IEquatable<OidTreeNode>
	{
		public OidTreeNode(string pOid) : this(pOid, pOid)
		{
		}

		public OidTreeNode(string pOid, string pCaption)
		{
			Oid = pOid;
			Caption = pCaption;
		}

		private string oid;
		public string Oid
		{
			get
			{
				return oid;
			}
			set
			{
				oid = value;
			}
		}

		public string ParentOid
		{
			get { return Oid.Substring(0, Oid.LastIndexOf('.')); }
		}

		private string caption;
		public string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}

		/// <summary>
		/// Keyed by the segment that follows this node's Oid, and exposed through Children so that
		/// OidTree adds to it directly.
		/// </summary>
		private readonly IDictionary<string, OidTreeNode> children = new Dictionary<string, OidTreeNode>(); 
		public IDictionary<string, OidTreeNode> Children
		{
			get
			{
				return children;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<OidTreeNode> GetEnumerator()
		{
			// Yields only this node, not its children.
			yield return this;
		}

		public bool Equals(OidTreeNode pOther)
		{
			if (ReferenceEquals(null, pOther)) return false;
			if (ReferenceEquals(this, pOther)) return true;
			// Compares Oid only, ordinally, so Caption and Children play no part.
			return string.Equals(Oid, pOther.Oid);
		}

		public override bool Equals(object pObject)
		{
			if (ReferenceEquals(null, pObject)) return false;
			if (ReferenceEquals(this, pObject)) return true;
			if (pObject.GetType() != this.GetType()) return false;
			return Equals((OidTreeNode) pObject);
		}

		public override int GetHashCode()
		{
			// A null Oid hashes to 0, consistent with Equals treating two null Oids as equal.
			return Oid == null ? 0 : Oid.GetHashCode();
		}

		public override string ToString()
		{
			return Oid;
		}
	}
}
