/*
 * Turns an OID string into the name of its entry in the MIB repository that NetworkLibrary has
 * loaded, for WPF bindings; values that are not strings pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysaren.ServerSentinel.SNMP.MIB;

namespace Cysaren.ServerSentinel.SNMP
{
	internal class OidToNameConverter : IValueConverter
	{
		private readonly MibRepository mibRepository = NetworkLibrary.LoadedMibRepository;

		public object Convert( object pValue, Type pTargetType, object pParameter, CultureInfo pCulture )
		{
			string value = pValue as string;
			if ( value == null ) {
				return pValue;
			}

			// An OID with no known entry shows as an empty string, not null.
			var mib = mibRepository.GetOrNull( value );
			return mib?.Name ?? string.Empty;
		}

		public object ConvertBack( object pValue, Type pTargetType, object pArameter, CultureInfo pCulture )
		{
			return pValue;
		}
	}
}
