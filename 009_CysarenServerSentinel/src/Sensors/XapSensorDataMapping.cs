namespace Cysaren.ServerSentinel.Sensors
	{
	using NHibernate.Mapping.ByCode ;
	using NHibernate.Mapping.ByCode.Conformist ;

	/// <summary>
	/// Default <see cref="NHibernate.Mapping.ByCode.Conformist.UnionSubclassMapping{T}"/> for <see cref="XapSensorData"/> </summary>
	/// <seealso cref="XapSensorData"/>
	/// <seealso cref="SensorDataMapping"/>
	/// <seealso cref="NHibernate.Mapping.ByCode.Conformist.UnionSubclassMapping{T}"/>
	/// <seealso cref="NHibernate.Mapping.ByCode.Conformist.ClassMapping{T}"/>
	public class XapSensorDataMapping : UnionSubclassMapping < XapSensorData >
		{
		#region Construction
		/// <summary>
		/// Constructor </summary>
		public XapSensorDataMapping ()
			{
			// 1024 caps the column length for this string; longer values must fit the database
			// column.
			Property ( x => x.CodeGeneratorSpecification, m => m.Length ( 1024 ) ) ;
			Property ( x => x.Data ) ;
			// Mapped to the column "Result" so existing data in that column keeps loading into
			// ResultDeprecated.
			Property ( x => x.ResultDeprecated, m => { m.Column ( "Result" ) ; m.Length ( 1024 ) ; } ) ;
			}
		#endregion
		}
	}
