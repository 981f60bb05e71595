namespace Cysaren.ServerSentinel.Actions
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Globalization;
  using System.Speech.Synthesis;

  /// <summary>
  /// Type converter providing the names of the voices installed for the current culture.
  /// </summary>
  /// <seealso cref="System.ComponentModel.StringConverter" />
  public class VoiceNameConverter : StringConverter
  {
    /// <summary>
    /// Returns whether this object supports a standard set of values that can be picked from a list, using the specified context.
    /// </summary>
    /// <param name="pContext">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be null.</param>
    /// <returns>
    /// true if <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues(System.ComponentModel.ITypeDescriptorContext)" /> should be called to find a common set of values the object supports; otherwise, false.
    /// </returns>
    public override bool GetStandardValuesSupported( ITypeDescriptorContext pContext )
    {
      // Tells the property editor to show a drop-down list of values.
      return true;
    }

    /// <summary>
    /// Returns whether the collection of standard values returned from <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues(System.ComponentModel.ITypeDescriptorContext)" /> is an exclusive list of possible values, using the specified context.
    /// </summary>
    /// <param name="pContext">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be null.</param>
    /// <returns>
    /// true if the <see cref="T:System.ComponentModel.TypeConverter.StandardValuesCollection" /> returned from <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues(System.ComponentModel.ITypeDescriptorContext)" /> is an exhaustive list of possible values; false if other values are possible.
    /// </returns>
    public override bool GetStandardValuesExclusive( ITypeDescriptorContext pContext )
    {
      // Exclusive, so the editor accepts only names from the list; a stored name for a voice that
      // is no longer installed cannot be typed back in.
      return true;
    }

    /// <summary>
    /// Returns a collection of standard values for the data type this validator is designed for when provided with the specified context.
    /// </summary>
    /// <param name="pContext">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
    /// <returns>
    /// A collection that holds a standard set of valid values, or null if the data type does not support a standard set of values.
    /// </returns>
    public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext pContext )
    {
      // Fetched into a local so the synthesizer can be disposed before the list is built.
      ReadOnlyCollection<InstalledVoice> tempInstalled;

      // A short-lived synthesizer just for the query, disposed at once, so the shared one used for
      // speaking is left alone.
      using ( var tempSynthesizer = new SpeechSynthesizer() )
        tempInstalled = tempSynthesizer.GetInstalledVoices( CultureInfo.CurrentCulture );

      // Only voices for the current culture are listed, so installed voices for other languages
      // never appear, and with no voice for that culture the list is empty.
      var   tempVoices    = new List<string>();

      for ( int i = 0; i < tempInstalled.Count; i++ )
        tempVoices.Add( tempInstalled[i].VoiceInfo.Name );

      // Returns names only; these are the values later passed to SelectVoice.
      return new StandardValuesCollection( tempVoices );
    }
  }
}
