/*
 * Parses strings into decimal currency amounts, so "$1,234.50" under en-US gives 1234.50; other
 * source types and failed parses go to the TypeConverter base behavior.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Cysaren.ServerSentinel.Converter {

  public class CurrencyConverter : TypeConverter {

    public override bool CanConvertFrom(ITypeDescriptorContext pContext, Type pSourceType) {

      if(pSourceType == typeof(string)) 
        return true;

      return base.CanConvertFrom(pContext, pSourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext pContext, Type pDestinationType) {

      if(pDestinationType == typeof(string)) 
        return true;

      return base.CanConvertTo(pContext, pDestinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue) {

      string text = pValue as string;

      if(text != null) {

        decimal value;

        // pCulture supplies the symbol and separators, and NumberStyles.Currency also reads
        // parentheses as negative, so "(5)" gives -5.
        if(decimal.TryParse(text, NumberStyles.Currency, pCulture, out value))
          return value;
      }

      // For a string that failed to parse, the base throws NotSupportedException.
      return base.ConvertFrom(pContext, pCulture, pValue);
    }
  }
}
