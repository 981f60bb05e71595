/*
 * Decides from a type's or member's SentinelObjectAttribute whether a sentinel object should be
 * hidden, either through its Hide flag or through a feature toggle. The instance properties are
 * set in attribute usage, and IsHidden reads them back by reflection.
 */
using System;
using System.Reflection;
using Jam.FeatureToggling;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    ///   Use this attribute to specify a sentinel object
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SentinelObjectAttribute : Attribute
    {
        public SentinelObjectAttribute()
        {
            // The test button is enabled unless a usage sets TestButtonEnabled to false.
            TestButtonEnabled = true;
        }

        public bool Hide { get; set; }
        public string AvailableSinceWindowsVersion { get; set; }
        public string AvailableUntilWindowsVersion { get; set; }
        public SentinelFeature HideFeatureToggle { get; set; }

        public string HelpUrl { get; set; }

        public bool TestButtonEnabled { get; set; }

        public static bool IsHidden(MemberInfo pType)
        {
            SentinelObjectAttribute attr = pType.GetCustomAttribute<SentinelObjectAttribute>();
            // Every path in the loop body returns, so it runs only once. A member without the
            // attribute is visible, and Hide wins over the toggle.
            while (true)
            {
                if (attr == null)
                    return false;

                if (attr.Hide)
                    return true;
                // A toggle of None never hides. Any other toggle hides the object while
                // FeatureToggle reports it disabled.
                if (attr.HideFeatureToggle != SentinelFeature.None)
                    if (!FeatureToggle.IsEnabled(attr.HideFeatureToggle))
                        return true;
                return false;
            }
        }
    }
}
