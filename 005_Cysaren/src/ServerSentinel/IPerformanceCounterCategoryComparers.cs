// Une classe d'objets propose de nombreuses manières de comparer 
// deux objets. 
// 
// Dans ce fichier, vous trouviez des classes d'objets pour comparers 
// des PerfomanceCounterCategory, de PerformanceCounter 
// et de perfomance counter instance, aka string 

using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace Cysaren.ServerSentinel
{
    namespace Sensors
    {
        public class IComparePerfomanceCategory : IComparer<PerformanceCounterCategory>
        {
            public Int32 Compare(PerformanceCounterCategory x, PerformanceCounterCategory y)
            {
                // If either category is null the result is 0, so a null compares equal to
                // anything.
                if (null == x || y == null) return 0;
                // OrdinalIgnoreCase compares character codes rather than culture rules, so
                // "Processor" and "PROCESSOR" compare equal and the order stays the same on every
                // machine.
                return String.Compare(x.CategoryName, y.CategoryName, StringComparison.OrdinalIgnoreCase);
            }
        }

        public class IComparePerformanceCounter : IComparer<PerformanceCounter>
        {
            public Int32 Compare(PerformanceCounter x, PerformanceCounter y)
            {
                // If either counter is null the result is 0.
                if (null == x || y == null) return 0;
                return String.Compare(x.CounterName, y.CounterName, StringComparison.OrdinalIgnoreCase);
            }
        }

        public class IComparePerformanceCounterInstance : IComparer<string>
        {
            public Int32 Compare(string x, string y)
            {
                // A null or empty name compares equal to every other name, so such items take no
                // fixed place when sorted.
                if (string.IsNullOrEmpty(x) || string.IsNullOrEmpty(y)) return 0;
                return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
