using System;
using System.Globalization;
using Cysaren.ServerSentinel.Conditions;

namespace Cysaren.ServerSentinel
{
   public partial class CoreDatabaseUpdaterV4
   {
      /// <summary>
      /// The compare value of an old condition (stored as text) in the type its criterion needs:
      /// a whole or a decimal number where the text is one, for YOUNGER and OLDER the age in
      /// milliseconds (as FunctionCriterion reads it), otherwise the text itself.
      /// </summary>
      public static object MakeTargetValueForOldDataSet(ConditionOperator pOperator, string pValue)
      {
         if (pValue == null)
            return null;

         switch (pOperator)
         {
            case ConditionOperator.CONTAINS:
            case ConditionOperator.NOT_CONTAINS:
            case ConditionOperator.MATCHES_REGEX:
               return pValue;
            case ConditionOperator.YOUNGER:
            case ConditionOperator.OLDER:
               TimeSpan lAge;
               if (TimeSpan.TryParse(pValue, CultureInfo.InvariantCulture, out lAge))
                  return (long)lAge.TotalMilliseconds;
               break;
         }

         long lWhole;
         if (long.TryParse(pValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lWhole))
            return lWhole;

         double lNumber;
         if (double.TryParse(pValue, NumberStyles.Float, CultureInfo.InvariantCulture, out lNumber))
            return lNumber;

         return pValue;
      }

      /// <summary>
      /// The criterion that tests what an old condition (property, operator, compare value) tested.
      /// CHANGED and NOT_CHANGED compare a value with the one of the previous check, which no
      /// criterion expresses; they throw NotSupportedException.
      /// </summary>
      public static Criterion MakeCondition(string pPropertyName, ConditionOperator pOperator, object pTargetValue)
      {
         switch (pOperator)
         {
            case ConditionOperator.EQUAL:
               return new BinaryCriterion(pPropertyName, BinaryOperator.Equality, pTargetValue);
            case ConditionOperator.NOT_EQUAL:
               return new BinaryCriterion(pPropertyName, BinaryOperator.Inequality, pTargetValue);
            case ConditionOperator.GREATER:
               return new BinaryCriterion(pPropertyName, BinaryOperator.GreaterThan, pTargetValue);
            case ConditionOperator.GREATER_EQUAL:
               return new BinaryCriterion(pPropertyName, BinaryOperator.GreaterThanOrEqual, pTargetValue);
            case ConditionOperator.LESSER:
               return new BinaryCriterion(pPropertyName, BinaryOperator.LessThan, pTargetValue);
            case ConditionOperator.LESSER_EQUAL:
               return new BinaryCriterion(pPropertyName, BinaryOperator.LessThanOrEqual, pTargetValue);
            case ConditionOperator.CONTAINS:
               return new FunctionCriterion(new PropertyOperand(pPropertyName), Function.Contains, new ConstantOperand(pTargetValue));
            case ConditionOperator.NOT_CONTAINS:
               return new UnaryCriterion(UnaryOperator.Not, new FunctionCriterion(new PropertyOperand(pPropertyName), Function.Contains, new ConstantOperand(pTargetValue)));
            case ConditionOperator.MATCHES_REGEX:
               return new FunctionCriterion(new PropertyOperand(pPropertyName), Function.Like, new ConstantOperand(pTargetValue));
            case ConditionOperator.YOUNGER:
               return new FunctionCriterion(new PropertyOperand(pPropertyName), Function.IsYounger, new ConstantOperand(pTargetValue));
            case ConditionOperator.OLDER:
               return new FunctionCriterion(new PropertyOperand(pPropertyName), Function.IsOlder, new ConstantOperand(pTargetValue));
            default:
               throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "The condition operator {0} has no criterion.", pOperator));
         }
      }
   }
}
