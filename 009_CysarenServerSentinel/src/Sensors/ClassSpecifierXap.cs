/*
 * Turns one received xAP message into property definitions for a generated sensor data type based
 * on XapSensorData. Each key of each message block becomes a PropDef named "<block name><block
 * id>_<key>", with a value type chosen by trying int, then double, then string. The list is built
 * the first time PropertyDefinitionData is read and cached after that. DisplayNameOf and
 * DescriptionOf split a property name back into its letters, digits and key, and look up resource
 * texts with them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using Cysaren.DataModel.CodeGeneration;
using KCS.xAP.Framework.Message;

namespace Cysaren.ServerSentinel.Sensors
{
    public class ClassSpecifierXap : ClassSpecifierBase
    {
        #region --- Code --------------------------------------------------
        /// <summary>
        /// The sample message whose blocks define the properties; kept only for the first read of
        /// PropertyDefinitionData.
        /// </summary>
        private readonly xAPMessage mXapMessage;
        private List<PropDef> mProperties;

        public override IEnumerable<PropDef> PropertyDefinitionData
        {
            get
            {
                // Built once on first access; later reads return the same list, so later changes
                // to the message are not seen.
                if(mProperties == null)
                    mProperties = bCreateProperties(mXapMessage);

                return mProperties;
            }
        }
        #endregion --- Code ------------------------------------------------

        #region --- Constructors ------------------------------------------
        public ClassSpecifierXap(string pTypename, xAPMessage pXapMessage) 
            : base(pTypename)
        {
            mXapMessage = pXapMessage;
            BaseType = typeof(XapSensorData);
        }
        #endregion --- Constructors ---------------------------------------

        /// <summary>
        /// Names are collected in a dictionary so each generated name is unique; blocks in the body
        /// that are not xAPMessageBlock are skipped.
        /// </summary>
        private static List<PropDef> bCreateProperties(xAPMessage pXapMessage)
        {
            var tret = new Dictionary<string, PropDef>();

            foreach(var t in pXapMessage.Body)
            {
                var xBlock = t as xAPMessageBlock;

                if (xBlock == null)
                    continue;

                var xBlockId = CleanupTypeString(xBlock.Name.MainName);

                {
                    // The block's "id" value is appended to its name, so two blocks of the same
                    // kind get different prefixes.
                    var id = xBlock["id"];
                    if (id != null)
                        xBlockId += CleanupTypeString(id.ToString());
                }

                foreach(var it in xBlock.Keys)
                {
                    if(it.Equals("id"))
                        // skip the "id" value completely
                        continue;

                    string v = xBlock[it].ToString();

                    var g = new PropDef();
                    string n = it.ToString();

                    // "want" and "warn" keys produce no property.
                    if (n == "want" || n == "warn")
                        continue;

                    g.Name = xBlockId + "_" + CleanupTypeString(n);
                    g.Value = v;

                    int i;
                    // Int is tried first, so "42" becomes int, "4.2" becomes double (parsed with
                    // the current culture), and "on" becomes string.
                    if(int.TryParse(v, out i))
                        g.Datatype = typeof(int);

                    else
                    {
                        double d;
                        if(double.TryParse(v, out d))
                            g.Datatype = typeof(double);
                        else
                            g.Datatype = typeof(string);
                    }
                    {
                        var index = 0;
                        // On a name clash the digits of the first segment are raised by one and
                        // the loop repeats. For example, "input1_level" becomes "input2_level";
                        // "input_level" has no digits and becomes "input1_level", using the loop
                        // counter.
                        while (tret.ContainsKey(g.Name))
                        {
                            // unlikely to happen - anyway...
                            index++;

                            var xx = g.Name.Split('_');

                            var fs = xx[0];
                            var alpha = JamRegex_AlphaCharacters.Replace(fs, string.Empty);
                            var bs = JamRegex_NumericCharacters.Replace(fs, string.Empty);

                            var t1 = bs.Length > 0
                                ? int.Parse(bs, CultureInfo.InvariantCulture.NumberFormat) + 1
                                : index;

                            fs = alpha + t1.ToString(CultureInfo.CurrentCulture);

                            // The remaining segments are joined back unchanged, including any
                            // further underscores.
                            for (var x = 1; x < xx.Length; x++)
                                fs += "_" + xx[x]; // just use proposed name in attribute

                            g.Name = fs;
                        }

                        tret.Add(g.Name, g);
                    }
                }
            }
            return new List<PropDef>(tret.Values);
        }

        /// <summary>
        /// Only names with exactly one underscore are translated; any other name is returned as it
        /// is.
        /// </summary>
        private static string bCreateDataString(string pContext, PropDef pPropertyDefinition)
        {
            var a = pPropertyDefinition.Name.Split('_');

            if (a.Length != 2)
                return pPropertyDefinition.Name;

            var xx0 = JamRegex_AlphaCharacters.Replace(a[0], string.Empty);
            var xx1 = JamRegex_NumericCharacters.Replace(a[0], string.Empty);

            // The resource text for the letter part is a format string that receives the digits.
            // For "input2_level" with a hypothetical resource "Input {0}", the result is "Input 2"
            // followed by a space and the text found for "level".
            var x1 = XapSensorDataResources.dt.GetString(pContext + xx0, CultureInfo.CurrentCulture);

            if (string.IsNullOrEmpty(x1))
                x1 = xx0;

            var x2 = XapSensorDataResources.dt.GetString(pContext + a[1], CultureInfo.CurrentCulture);

            // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
            if (x2 == null)
                x2 = string.Empty;

            return string.Format(CultureInfo.CurrentCulture, x1, xx1) + " " + x2;
        }

        public override string DisplayNameOf(PropDef pPropertyDefinition)
        {
            return bCreateDataString("DisplayName_", pPropertyDefinition);
        }

        public override string DescriptionOf(PropDef pPropertyDefinition)
        {
            return bCreateDataString("Description_", pPropertyDefinition);
        }
        #region --- Static parts but needed here --------------------------
        /// <summary>
        /// Removes everything except letters, so applying it keeps only the letters.
        /// </summary>
        private static readonly Regex JamRegex_AlphaCharacters = new Regex("[^A-Za-z]+", RegexOptions.Compiled);
        /// <summary>
        /// Removes everything except digits, so applying it keeps only the digits.
        /// </summary>
        private static readonly Regex JamRegex_NumericCharacters = new Regex("[^0-9]+", RegexOptions.Compiled);
        #endregion --- Static parts but needed here ----------------------

    }
}
