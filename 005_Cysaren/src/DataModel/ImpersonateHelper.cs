/*
 * Hosts a single-instance WCF service that runs a program with given arguments and returns its
 * output, error text, exit code and any exception as a serializable result. Static helpers build a
 * named-pipe host pointing at an executable beside the running assembly and open typed client
 * channels over it. A caller creates the host with CreateWcfServiceInstance, then passes it to
 * GetWcfObject or GetWcfControlObject to get a proxy. Separately, Parser guesses which primitive
 * type a value's text represents, and it can set a property by parsing a string into a chosen
 * type.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text.RegularExpressions;
using Jam.ServiceModel;

namespace Cysaren.DataModel
{
    /// <summary>
    /// InstanceContextMode.Single makes one object serve every call, so any instance field would be
    /// shared by all clients; Execute keeps all its state in locals.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ImpersonationExecuteHelper : IImpersonationExecuteHelper, ITestChannel
    {
        /// <summary>
        /// An empty string means not yet computed; ExecutablePath fills it on first read and
        /// returns the cached path afterwards.
        /// </summary>
        static string sExecutablePath = "";
        public static string ExecutablePath
        {
            get
            {
                if (sExecutablePath == "")
                {
                    FileInfo vAssemblyFile = new FileInfo(Assembly.GetExecutingAssembly().Location);
                    // The executable is looked for in the directory of the assembly running this
                    // code, not in the current working directory.
                    sExecutablePath = Path.Combine(vAssemblyFile.DirectoryName, @"Jam.ServerSentinel.exe");
                }
                return sExecutablePath;
            }
        }

        /// <summary>
        /// Configures a host object with the named-pipe binding, the sentinel executable, the local
        /// server and the identifier. The identifier is written with the invariant culture, so
        /// 1234567 always gives "1234567" with no group separators, whatever the machine's culture.
        /// </summary>
        public static WCFServiceHost CreateWcfServiceInstance(long pIdentifier)
        {           
            // The pattern matches every non-word character, plus underscores, which \w would
            // otherwise keep. So "Sentinel.ImpersonateHelper" becomes "SentinelImpersonateHelper".
            var vRegex = new Regex(@"([^\w]|_)");
            var vWcfHost = new WCFServiceHost(WCFServiceHost.WcfBindingType.NetNamedPipeBinding)
            {
                RemoteEndPointExe = ExecutablePath,
                ProductName = vRegex.Replace(@"Sentinel.ImpersonateHelper", string.Empty),
                Server = @"localhost",
                InstanceIdentifier = pIdentifier.ToString(CultureInfo.InvariantCulture)
            };
            return vWcfHost;
        }
        
        /// <summary>
        /// Returns a client proxy for the execute contract on the given host; CallBackDummy fills
        /// the callback type parameter, and 600 and null are passed through unchanged to the
        /// factory.
        /// </summary>
        public static IImpersonationExecuteHelper GetWcfObject(WCFServiceHost pServiceInstance)
        {
            return WCFClientChannelFactory.GetWFCObject<IImpersonationExecuteHelper, CallBackDummy>(pServiceInstance, 600, null);
        }

        /// <summary>
        /// Works like GetWcfObject, but for the IApplicationControl contract on the same host.
        /// </summary>
        public static IApplicationControl GetWcfControlObject(WCFServiceHost pServiceInstance)
        {
            return WCFClientChannelFactory.GetWFCObject<IApplicationControl, CallBackDummy>(pServiceInstance, 600, null);
        }

        #region IImpersonationExecuteHelper Members
        /// <summary>
        /// The body is empty: a call that completes only shows that the channel reaches the
        /// service.
        /// </summary>
        public void TestChannel() { }
        /// <summary>
        /// Never throws to the caller. Any exception from building the start info or running the
        /// process is stored in the result's Exception, leaving Output and Error null and ExitCode
        /// at 0. Failures that ExecHelper reports rather than throws arrive through
        /// vExecData.Exception instead.
        /// </summary>
        public ImpersonationExecuteResult Execute(string pApplication, string pArguments)
        {
            ImpersonationExecuteResult vResult = new ImpersonationExecuteResult();
            try
            {
                var vStartInfo = new ProcessStartInfoEx(pApplication, pArguments);
                var vExecData = ExecHelper.Execute(vStartInfo);
                vResult.Output = vExecData.OutputStream;
                vResult.Error = vExecData.ErrorStream;
                vResult.ExitCode = vExecData.ExitCode;
                vResult.Exception = vExecData.Exception;
            }
            catch (Exception vException)
            {
                vResult.Exception = vException;
            }
            return vResult;

        }

        #endregion
    }

    /// <summary>
    /// Reply type carried back over WCF; each of its four properties is a DataMember, so all of
    /// them cross the channel.
    /// </summary>
    [DataContract]
    public class ImpersonationExecuteResult
    {
        private string mOutput;
        private string mError;
        private Exception mException = default(Exception);
        /// <summary>
        /// Defaults to 0, so an exit code of 0 alone does not prove the program ran; check
        /// Exception as well.
        /// </summary>
        private int mExitCode = 0;
        [DataMember]
        public string Output
        {
            get { return mOutput; }
            set { mOutput = value; }
        }
        [DataMember]
        public string Error
        {
            get { return mError; }
            set { mError = value; }
        }
        [DataMember]
        public Exception Exception
        {
            get { return mException; }
            set { mException = value; }
        }

        [DataMember]
        public int ExitCode
        {
            get { return mExitCode; }
            set { mExitCode = value; }
        }
    }
    public static class Parser
    {
        /// <summary>
        /// Tries parsers in a fixed order and returns the first type whose parse of
        /// pValue.ToString() succeeds, so the order settles ties. For example, "42" gives int,
        /// "3000000000" overflows int and gives uint, and "-3000000000" gives long. pValue must not
        /// be null, because ToString is called on it.
        /// </summary>
        public static Type GetTypeOfValue(object pValue)
        {
            int vIntValue;
            // Only the int, double and float checks here use the invariant culture; the other
            // TryParse calls use the current culture's number format.
            if (int.TryParse(pValue.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out vIntValue))
                return typeof(int);
            uint vUint;
            if (uint.TryParse(pValue.ToString(), out vUint))
                return typeof(uint);
            short vShort;
            if (short.TryParse(pValue.ToString(), out vShort))
                return typeof(short);
            ushort vUshort;
            if (ushort.TryParse(pValue.ToString(), out vUshort))
                return typeof(ushort);
            long vLng;
            if (long.TryParse(pValue.ToString(), out vLng))
                return typeof(long);
            ulong vUlng;
            if (ulong.TryParse(pValue.ToString(), out vUlng))
                return typeof(ulong);
            double vDblValue;
            // NumberStyles.Number allows thousands separators and a decimal point, so "1,000"
            // fails the integer checks above and gives double, as does "1.5".
            if (double.TryParse(pValue.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out vDblValue))
                return typeof(double);
            float vFloat;
            if (float.TryParse(pValue.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out vFloat))
                return typeof(float);
            byte vByte;
            if (byte.TryParse(pValue.ToString(), out vByte))
                return typeof(byte);
            sbyte vSByte;
            if (sbyte.TryParse(pValue.ToString(), out vSByte))
                return typeof(sbyte);
            bool vBool;
            if (bool.TryParse(pValue.ToString(), out vBool))
                return typeof(bool);
            DateTime vDate;
            // DateTime parsing uses the current culture, so the same text may give DateTime on one
            // machine and string on another.
            if (DateTime.TryParse(pValue.ToString(), out vDate))
                return typeof(DateTime);
            // Text no parser accepts, such as "abc", is reported as string.
            return typeof(string);
        }

        /// <summary>
        /// Parses pValue as pType and assigns it to pProperty on pDataObject. The caller's pType,
        /// not the property's declared type, picks the parser. Types not listed fall through to
        /// assigning the raw string, which reflection accepts only if the property can hold a
        /// string.
        /// </summary>
        public static void SetValue(PropertyInfo pProperty, object pDataObject, Type pType, string pValue)
        {
            if (pType == typeof(int))
            {
                int vIntValue;
                if (!int.TryParse(pValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out vIntValue))
                {
                    // A failed parse returns silently and leaves the property's previous value in
                    // place; every branch below does the same.
                    return;
                }
                pProperty.SetValue(pDataObject, vIntValue, null);
            }
            else if (pType == typeof(double))
            {
                double vDblValue;
                if (!double.TryParse(pValue, NumberStyles.Number, CultureInfo.InvariantCulture, out vDblValue))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vDblValue, null);
            }

            else if(pType == typeof(uint) )
            {
                uint vUint;
                if (!uint.TryParse(pValue, out vUint))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vUint, null);
            }

            else if (pType == typeof(short))
            {
                short vShort;
                if (!short.TryParse(pValue, out vShort))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vShort, null);
            }

            else if (pType == typeof(ushort))
            {
                ushort vUshort;
                if (!ushort.TryParse(pValue, out vUshort))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vUshort, null);
            }

            else if (pType == typeof(long))
            {
                long vLng;
                if (!long.TryParse(pValue, out vLng))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vLng, null);
            }

            else if (pType == typeof(ulong))
            {
                ulong vUlng;
                if (!ulong.TryParse(pValue, out vUlng))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vUlng, null);
            }

            else if (pType == typeof(float))
            {
                float vFloat;
                if (!float.TryParse(pValue, NumberStyles.Number, CultureInfo.InvariantCulture, out vFloat))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vFloat, null);
            }

            else if (pType == typeof(byte))
            {
                byte vByte;
                if (!byte.TryParse(pValue, out vByte))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vByte, null);
            }

            else if (pType == typeof(sbyte))
            {
                sbyte vSByte;
                if (!sbyte.TryParse(pValue, out vSByte))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vSByte, null);
            }

            else if (pType == typeof(bool))
            {
                bool vBool;
                if (!bool.TryParse(pValue, out vBool))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vBool, null);
            }

            else if (pType == typeof(char))
            {
                char vChar;
                // char.TryParse succeeds only for text of exactly one character, so "ab" leaves
                // the property unchanged.
                if (!char.TryParse(pValue, out vChar))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vChar, null);
            }


            else if (pType == typeof(DateTime))
            {
                DateTime vDateValue = new DateTime();
                // Like the DateTime check in GetTypeOfValue, this uses the current culture.
                if (!DateTime.TryParse(pValue, out vDateValue))
                {
                    return;
                }
                pProperty.SetValue(pDataObject, vDateValue, null);
            }
            else if(pType == typeof(System.Numerics.BigInteger))
            {
                System.Numerics.BigInteger vBigInt;
                if (!System.Numerics.BigInteger.TryParse(pValue, out vBigInt))
                {
                    return;
                }
                // BigInteger is parsed with the current culture's default integer style, so
                // "1,000" fails and leaves the property unchanged.
                pProperty.SetValue(pDataObject, vBigInt);
            }
            else
                pProperty.SetValue(pDataObject, pValue, null);
        }
    }
}
