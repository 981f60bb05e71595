/*
 * Supplies XAML with the display name of an enum value, given to the constructor or set through
 * EnumValue, when the markup is evaluated.
 */
namespace Cysaren.ServerSentinel.GUI.MarkupExtensions
{
   using System;
   using System.Windows.Markup;
   using Cysaren.ExtensionMethods;

   [MarkupExtensionReturnType(typeof(string))]
   public class LocalizeEnumExtension : MarkupExtension
   {
      Enum _value;
      public Enum EnumValue { get { return _value; } set { if(value == null) { throw new ArgumentNullException("value"); } _value = value; } }

      public LocalizeEnumExtension() {}

      public LocalizeEnumExtension(Enum pEnumValue)
      {
         if(pEnumValue == null) { throw new ArgumentNullException("pEnumValue"); }
         _value = pEnumValue;
      }

      public override object ProvideValue(IServiceProvider pServiceProvider)
      {
         // With the parameterless constructor, _value stays null until EnumValue is set, so
         // EnumValue must be assigned before this runs.
         return _value.GetDisplayName();
      }
   }
}
