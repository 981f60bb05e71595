/*
 * Maps HttpSensorData to the database as an NHibernate union subclass. It stores each concrete
 * class in its own table and sets column lengths for the text and binary fields.
 */
using System;
using System.Net;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
	public class HttpSensorDataMapping : UnionSubclassMapping<HttpSensorData>
	{
		public HttpSensorDataMapping()
		{
			this.Property(el => el.Checksum, i=>i.Length(256));
			this.Property(el => el.CodeGeneratorSpecification, i=>i.Length(1024));
			this.Property(el => el.ContentBytes, i => 
			{
				// Lazy loading keeps queries from reading up to 1048576 bytes (1024 × 1024) per
				// row unless the content is accessed.
				i.Lazy(true);
				i.Length(1048576); // 1 MB
			});
			// Properties given no length use NHibernate's default for their type.
			this.Property(el => el.ContentLength);
			this.Property(el => el.ContentType, i=>i.Length(30));
			this.Property(el => el.HttpStatusCode);
			this.Property(el => el.HttpStatusDescription);
			this.Property(el => el.LastModified);
			this.Property(el => el.ReceivedBytes);
			this.Property(el => el.ResponseCharacterSet, i => i.Length(10));
			this.Property(el => el.ResultBytes);
		}
	}
}
