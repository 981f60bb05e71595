using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Globalization;
using System.Linq;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.SNMP.Adapter
{
  public static class IPAddressExtensions
  {
    private static readonly IPAddressRange smClassA;
    private static readonly IPAddressRange smClassB;
    private static readonly IPAddressRange smClassC;

    public static uint ToUint32(this IPAddress pIPAddress)
    {
      byte[] lBytes = pIPAddress.GetAddressBytes();

      return (uint)lBytes[0] << 24 |
             (uint)lBytes[1] << 16 |
             (uint)lBytes[2] << 8 |
             (uint)lBytes[3] << 0;
    } // ToUint32

    public static Boolean IsIPv4PrivateAddress(this IPAddress pIPAddress)
    {
      // IPv6 addresses return false here, before the four-byte conversion in Contains is reached.
      if(AddressFamily.InterNetwork != pIPAddress.AddressFamily)
      {
        return false;
      } // if
      //          10.0.0.0        -   10.255.255.255  (10.0.0.0/8)
      //          172.16.0.0      -   172.31.255.255  (172.16.0.0/12)
      //          192.168.0.0     -   192.168.255.255 (192.168.0.0/16)
      return smClassA.Contains(pIPAddress) || smClassB.Contains(pIPAddress) || smClassC.Contains(pIPAddress);
    } // IsIPv4PrivateAddress

    /// <summary>
    /// The ranges are parsed once, before first use. A parse failure here would make the whole type
    /// unusable.
    /// </summary>
    static IPAddressExtensions()
    {
      smClassA = IPAddressRange.Parse(IPAddressRange.cPrivateClassA);
      smClassB = IPAddressRange.Parse(IPAddressRange.cPrivateClassB);
      smClassC = IPAddressRange.Parse(IPAddressRange.cPrivateClassC);
    } // Constructor
  } // class IPAddressExtensions

  //
  // http://stackoverflow.com/questions/1499269/how-to-check-if-an-ip-address-is-within-a-particular-subnet
  public class IPAddressRange
  {
    // Private class member variables
    private static readonly Regex  smCidrRegex = new Regex(@"^(?<BytesA>\d{1,3})\.(?<BytesB>\d{1,3})\.(?<BytesC>\d{1,3})\.(?<BytesD>\d{1,3})\/(?<Mask>\d{1,2})$", RegexOptions.Compiled);
    public const    String         cPrivateClassA = "10.0.0.0/8"; 
    public const    String         cPrivateClassB = "172.16.0.0/12"; 
    public const    String         cPrivateClassC = "192.168.0.0/16"; 
      
    // Public, read-only properties to access the start and end IP addresses in the range
    public IPAddress Begin
    {
      get { return m_Begin; }
    } // begin

    public IPAddress End
    {
      get { return m_End; }
    } // end

    #region private Fields ...

    private readonly IPAddress m_Begin;
    private readonly IPAddress m_End;

    #endregion  // private Fields ...

    // Constructor from two IPAddress instances
    public IPAddressRange(IPAddress pBegin, IPAddress pEnd)
    {
      m_Begin = pBegin;
      m_End   = pEnd;
    } // Constructor

    // Parses an address range given in CIDR notation
    public static IPAddressRange Parse(System.String pCidr)
    {
      if(smCidrRegex.IsMatch(pCidr) == false)
      {
        throw new ArgumentException("{0} is not a valid CIDR ipV4 address.".FormatString(pCidr), "pCidr");
      } // if

      String[] lByteArray = pCidr.Split(new char[] {'.', '/'});

      // The regex allows up to 999 per octet, and no check limits octets to 255 before they are
      // shifted.
      UInt32 lIpv4Address = Convert.ToUInt32(lByteArray[0], CultureInfo.InvariantCulture) <<   24 |
                            Convert.ToUInt32(lByteArray[1], CultureInfo.InvariantCulture) <<   16 |
                            Convert.ToUInt32(lByteArray[2], CultureInfo.InvariantCulture) <<    8 |
                            Convert.ToUInt32(lByteArray[3], CultureInfo.InvariantCulture);
      Int32  lMask        = Convert.ToInt32(lByteArray[4], CultureInfo.InvariantCulture);
      UInt32 lNetmask     = UInt32.MaxValue;
      // Shift counts on UInt32 are taken modulo 32, so a mask of 0 shifts by 32 mod 32 = 0 and
      // leaves the netmask at all ones instead of zero. For /12, the netmask becomes 0xFFF00000.
      lNetmask <<= 32 - lMask;
      UInt32 lNetwork     = lIpv4Address & lNetmask;

      UInt32 lBroadcast = lIpv4Address | ~ lNetmask;
      // The IPAddress(long) constructor treats the value as little-endian memory. Reversing the
      // bytes puts the network-order octets into the expected order.
      if(BitConverter.IsLittleEndian == true)
      {
        Byte[] lBeginBytes = Enumerable.Reverse(BitConverter.GetBytes(lNetwork)).ToArray();
        Byte[] lEndBytes   = Enumerable.Reverse(BitConverter.GetBytes(lBroadcast)).ToArray();
        return new IPAddressRange(new IPAddress(lBeginBytes), new IPAddress(lEndBytes));
      } // if
      return new IPAddressRange(new IPAddress(lNetwork), new IPAddress(lBroadcast));
    } // Parse

    // Parses an address range given in CIDR notation; false when the text is no such range
    public static Boolean TryParse(System.String pCidr, out IPAddressRange pRange)
    {
      pRange = null;
      if(pCidr == null || smCidrRegex.IsMatch(pCidr) == false)
        return false;
      try
      {
        pRange = Parse(pCidr);
        return true;
      } // try
      catch(OverflowException)
      {
        // An octet or mask too large for the address arithmetic.
        return false;
      } // catch
    } // TryParse

    // Method to check whether an IP address falls within the range denoted by this instance of IPAddressRange
    public Boolean Contains(IPAddress pIPAddress)
    {
      UInt32 lIp = pIPAddress.ToUint32();
      // Inclusive on both ends, comparing numerically in network order.
      return Begin.ToUint32() <= lIp && lIp <= End.ToUint32();
    } // Contains
  } // class IPAddressRange
} // namespace Cysaren.ServerSentinel.SNMP.Adapter
