using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    /// <summary>
    /// Describes a point in time relative to now: "just now" within a minute, else "5 minutes ago" or
    /// "in 2 hours 5 minutes" (the largest two units; only the largest with <see cref="Minimal"/>).
    /// </summary>
    internal partial class DateTimeToRelativeDescriptionConverter
    {
        /// <summary>
        /// Writes the units short ("5 min" instead of "5 minutes").
        /// </summary>
        public bool UseAbbreviations { get; set; }

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            if (!(pValue is DateTime))
            {
                return pValue?.ToString();
            }

            var dateTime = (DateTime)pValue;
            var now = dateTime.Kind == DateTimeKind.Utc ? DateTime.UtcNow : DateTime.Now;
            var difference = dateTime - now;
            var span = difference.Duration();

            if (span < TimeSpan.FromMinutes(1))
            {
                return Resources.DateTimeToRelativeDescriptionConverter.Now;
            }

            var parts = new List<string>();
            AddPart(parts, (int)span.TotalDays, "d", "day", "days");
            AddPart(parts, span.Hours, "h", "hour", "hours");
            AddPart(parts, span.Minutes, "min", "minute", "minutes");

            int count = Minimal ? 1 : 2;
            string text = string.Join(" ", parts.GetRange(0, Math.Min(count, parts.Count)));

            return string.Format(pCulture, difference < TimeSpan.Zero ? Resources.DateTimeToRelativeDescriptionConverter.Ago : Resources.DateTimeToRelativeDescriptionConverter.In, text);
        }

        private void AddPart(List<string> pParts, int pValue, string pAbbreviation, string pSingular, string pPlural)
        {
            // Zero units are skipped, so "0 days 3 hours" is written "3 hours".
            if (pValue == 0)
            {
                return;
            }
            pParts.Add(pValue.ToString(CultureInfo.CurrentCulture) + " " + (UseAbbreviations ? pAbbreviation : pValue == 1 ? pSingular : pPlural));
        }
    }
}
