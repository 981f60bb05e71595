/*
 * Turns a Briderix SNMP simple value into an SnmpData tagged with the matching SnmpDatatyp. The
 * case is picked by exact runtime type, so an unlisted type, including a subclass of a listed one,
 * ends in NotSupportedException. Octet strings are turned into text first, and every other value
 * is passed through as is.
 */
using System;
using System.Linq;
using Briderix.Snmp;
using SimpleType = Briderix.Snmp.SimpleType;
using Cysaren.ServerSentinel.SNMP.Adapter;
using Cysaren.ServerSentinel.SNMP.Enum;

internal static class SnmpTypeConverter
{
  public static SnmpData ToSnmpData(SimpleTaggedType pSimpleType)
  {
    Type lDatatype = pSimpleType.GetType();
    if(lDatatype == typeof(SimpleType.Integer))
    {
      return new SnmpData(pSimpleType, SnmpDatatyp.Integer32);
    } // if
    if(lDatatype == typeof(SimpleType.IpAddress))
    {
      return new SnmpData(pSimpleType, SnmpDatatyp.IPAddress);
    } // if
    if(lDatatype == typeof(SimpleType.OctetString))
    {
      SimpleType.OctetString lTypeVal = (SimpleType.OctetString)pSimpleType;
      // Encoding.ASCII decodes bytes above 0x7F as '?', so this test catches those as well as
      // control characters and a literal '?'. For example, bytes 0x48 0x69 give "Hi", while 0x00
      // 0x01 take the hex branch.
      if(System.Text.Encoding.ASCII.GetChars(lTypeVal.Value).Any(pChar => Char.IsControl(pChar) || pChar == '?'))
      {
        return new SnmpData(lTypeVal.ToHexString(String.Empty), SnmpDatatyp.OctetString);
      } // if
      return new SnmpData(System.Text.Encoding.ASCII.GetString(lTypeVal.Value), SnmpDatatyp.OctetString);
    } // if
    if(lDatatype == typeof(SimpleType.Counter64))
    {
      return new SnmpData(pSimpleType, SnmpDatatyp.Counter64);
    } // if
    if(lDatatype == typeof(SimpleType.Counter))
    {
      return new SnmpData(pSimpleType, SnmpDatatyp.Counter32);
    } // if
    if(lDatatype == typeof(SimpleType.Opaque))
    {
      return new SnmpData(pSimpleType, SnmpDatatyp.Opaque);
    } // if
    if(lDatatype == typeof(SimpleType.TimeTicks))
    {
      return new SnmpData(pSimpleType, SnmpDatatyp.TimeTicks);
    } // if
    if(lDatatype == typeof(SimpleType.Gauge))
    {
      return new SnmpData(pSimpleType, SnmpDatatyp.Gauge32);
    } // if
    if(lDatatype == typeof(SimpleType.Id))
    {
      return new SnmpData(pSimpleType, SnmpDatatyp.ObjectIdentifier);
    } // if
    throw new NotSupportedException();
  } // ToSnmpData
} // class SnmpTypeConverter
