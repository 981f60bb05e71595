/*
 * Carries the outcome of one health check over WCF: per-observable health values and replacement
 * observables at matching indexes, plus any exception that stopped the check.
 */
using System;
using System.Runtime.Serialization;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;

namespace Cysaren.ServerSentinel.VDS
{
	/// <summary>
	/// KnownType lets the data contract serializer accept a VDSException in the Exception property,
	/// along with the array element types.
	/// </summary>
	[DataContractAttribute]
	[KnownType(typeof(Health))]
	[KnownType(typeof(VDSException))]
	[KnownType(typeof(VDSSensor_Observable))]
	public class VDSCheckResult
	{
		private Health[] _healthResults;
		private Exception _exception;
		private VDSSensor_Observable[] _updatedObservables;

		/// <summary>
		/// Both arrays have length pCount and start with default entries; an UpdatedObservables
		/// slot stays null unless it is filled.
		/// </summary>
		public VDSCheckResult(int pCount)
		{
			HealthResults = new Health[pCount];
			UpdatedObservables = new VDSSensor_Observable[pCount];
		}

		public VDSCheckResult()
		{}

		[DataMemberAttribute]
		public Health[] HealthResults
		{
			get { return _healthResults; }
			set { _healthResults = value; }
		}

		[DataMemberAttribute]
		public Exception Exception
		{
			get { return _exception; }
			set { _exception = value; }
		}

		[DataMemberAttribute]
		public VDSSensor_Observable[] UpdatedObservables
		{
			get { return _updatedObservables; }
			set { _updatedObservables = value; }
		}

	}
}
