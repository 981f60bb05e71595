/*
 * Maps PingSensorData with NHibernate mapping-by-code as a union subclass stored in its own
 * PingSensorData table, persisting six ping result properties under default column naming.
 */
using System.Data.Common;
using System.Data.SqlClient;
using NHibernate;
using NHibernate.Cache;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Tool.hbm2ddl;

using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Sensors
{
	public class PingSensorDataMapping : NHibernate.Mapping.ByCode.Conformist.UnionSubclassMapping<PingSensorData>
	{
		public PingSensorDataMapping()
		{
			Table("PingSensorData");
			Property(x => x.AnswerPackages);
			Property(x => x.AverageTime);
			Property(x => x.LostPackages);
			Property(x => x.MaximumTime);
			Property(x => x.MinimumTime);
			// LostPackagesPercentage and NumPackages, labelled in the resource mapping, get no
			// column here.
			Property(x => x.StandardDeviation);
		}
	}
}
