using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Jam.Diagnostics.Logging;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Converter;
using Jam.TemplateEngine;
using Jam.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Persistent class that represents the data stored for a size sensor
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class SizeSensorData
		: SensorData
	{
		#region Public Constants
		/// <summary>
		/// The size data
		/// </summary>
		private const string cPropertySize = "Size";
		/// <summary>
		/// The last access time
		/// </summary>
		private const string cPropertyLastAccess = "LastAccess";
		/// <summary>
		/// The last write time
		/// </summary>
		private const string cPropertyLastWrite = "LastWrite";
		/// <summary>
		/// The creation time
		/// </summary>
		private const string cPropertyCreationTime = "CreationTime";
		#endregion

		#region Private Fields data members
		/// <summary>
		/// Times are nullable so that a missing creation, access or write time is kept as no value
		/// rather than a default date.
		/// </summary>
		private DateTime? aCreationTime;
		private DateTime? aLastAccess;
		private DateTime? aLastWrite;
		/// <summary>
		/// Held in a long so sizes above two gigabytes fit; the validation attribute sets the lower
		/// bound at zero.
		/// </summary>
		private long aSize;
		#endregion

		#region Fields Properties
		/// <summary>
		/// Gets or sets the timestamp with the creation time of the file or folder
		/// </summary>
		[DataMember]
		[ReadOnly(true)]
		[TemplateEngineSource(typeof(SizeSensorData), cPropertyCreationTime, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		public virtual DateTime? CreationTime
		{
			get { return aCreationTime; }
			set { aCreationTime = value; }
		}

		/// <summary>
		/// Gets or sets the timestamp of the last access to the file or folder
		/// </summary>
		[DataMember]
		[ReadOnly(true)]
		[TemplateEngineSource(typeof(SizeSensorData), cPropertyLastAccess, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		public virtual DateTime? LastAccess
		{
			get { return aLastAccess; }
			set { aLastAccess = value; }
		}

		/// <summary>
		/// Gets or sets the timestamp of the last write access to the file or folder
		/// </summary>
		[DataMember]
		[ReadOnly(true)]
		[TemplateEngineSource(typeof(SizeSensorData), cPropertyLastWrite, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		public virtual DateTime? LastWrite
		{
			// Null means the last write time was not read, not that none happened.
			get { return aLastWrite; }
			set { aLastWrite = value; }
		}

		/// <summary>
		/// Gets the size of the space taked by the folder
		/// </summary>
		/// <remarks>
		/// 	<para>
		/// This property gets or sets the size data value
		/// </para>
		/// </remarks>
		[DataMember]
		[ImportantProperty]
		[ReadOnly(true)]
		[TemplateEngineSource(typeof(SizeSensorData), cPropertySize, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [Validation(Minimum = "0")]
		public virtual long Size
		{
			get { return aSize; }
			set { aSize = value; }
		}
		#endregion
	}
}
