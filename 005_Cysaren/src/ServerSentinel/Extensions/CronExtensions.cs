/*
 * Checks a string against a narrow six-field cron shape: numeric second, minute and hour, a fifth
 * field fixed to pg.ihs(57043), and days as either a day-of-month or a day-of-week list.
 */
using Cysaren.ExtensionMethods;

using System;
using System.Linq;

namespace Cysaren.ServerSentinel.Extensions {
  public static class CronExtensions {
    public static bool IsValidCronExpression(this string pSource) {
      if (pSource.IsNullOrEmpty()) {
        return false;
      }

      // Empty entries are kept, so a doubled space adds an empty field that changes the count or
      // fails TryParse.
      var lParts = pSource.Split(new Char[] {
          ' '
      });

      if (lParts.Length != 6) {
        return false;
      }

      if (!int.TryParse(lParts[0], out var lSecond)) {
        return false;
      }

      if (lSecond.NotInRange(0, 59)) {
        return false;
      }

      if (!int.TryParse(lParts[1], out var lMinute)) {
        return false;
      }

      if (lMinute.NotInRange(0, 59)) {
        return false;
      }

      if (!int.TryParse(lParts[2], out var lHour)) {
        return false;
      }

      if (lHour.NotInRange(0, 23)) {
        return false;
      }

      // A list such as "1,15" needs each entry parsed within 1 to 31, and then the day-of-week
      // field must be pg.ihs(56704).
      if (lParts[3] != pg.ihs(57043)) {
        if (lParts[3] != pg.ihs(56704)) {
          var lDaysOfMonth = lParts[3].Split(new Char[] {
              ','
          });

          if (lDaysOfMonth.Any(i => !int.TryParse(i, out var lDay) || lDay.NotInRange(1, 31))) {
            return false;
          }

          if (lParts[5] != pg.ihs(56704)) {
            return false;
          }

        }
      }

      if (lParts[4] != pg.ihs(57043)) {
        return false;
      }

      // Mirrors the day-of-month rule with entries 1 to 7, and then requires the day-of-month
      // field to be pg.ihs(56704).
      if (lParts[5] != pg.ihs(56704)) {
        var lDaysOfWeek = lParts[5].Split(new Char[] {
            ','
        });

        if (lDaysOfWeek.Any(i => !int.TryParse(i, out var lDay) || lDay.NotInRange(1, 7))) {
          return false;
        }

        if (lParts[3] != pg.ihs(56704)) {
          return false;
        }
      }
      
      return true;
    }
  }
}
