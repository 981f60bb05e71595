/*
 * Lets a property grid show a string property as a fixed drop-down list. Subclasses supply
 * Options, and returning true from the exclusive check stops users from typing values outside that
 * list.
 */
using System.ComponentModel;
using System.Collections;

namespace Cysaren.DataModel.Editors.Grid
{
  public abstract class OptionConverter : StringConverter
  {
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext pContext)
    {
      return new TypeConverter.StandardValuesCollection(Options);
    }
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext pContext)
    {
      return true;
    }
    public override bool GetStandardValuesSupported(ITypeDescriptorContext pContext)
    {
      return true;
    }
    public abstract ICollection Options { get; }
  }
}
