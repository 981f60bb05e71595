/*
 * Returns the value at index 1 of an inform message's Variables as text, or an empty string when
 * Variables is null.
 */
using System;
using Briderix.Snmp;

internal static class InformMessageExtensions
{
  public static String GetVariableValueText(this InformMessage pInformMessage)
  {
    String lUpTime = pInformMessage.Variables == null ? null : pInformMessage.Variables[1].Value.ToString();
    return lUpTime ?? String.Empty;
  } // GetVariableValueText
} // class InformMessageExtensions
