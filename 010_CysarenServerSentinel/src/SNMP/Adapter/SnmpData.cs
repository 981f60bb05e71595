/*
 * Pairs a raw SNMP value with its declared data type; both are fixed at construction because the
 * setters are private.
 */
using Cysaren.ServerSentinel.SNMP.Enum;

namespace Cysaren.ServerSentinel.SNMP.Adapter
{
	public class SnmpData
	{
		private object _data;
		private SnmpDatatyp _datatype;

		public object Data
		{
			get => _data;
			private set => _data = value;
		}

		public SnmpDatatyp Datatype
		{
			get => _datatype;
			private set => _datatype = value;
		}

		public SnmpData(object pData, SnmpDatatyp pDatatyp)
		{
			Data = pData;
			Datatype = pDatatyp;
		}

		public override string ToString()
		{
			// A null Data value makes this call throw NullReferenceException.
			return Data.ToString();
		}
	}
}
