/*
 * Carries a single error flag to handlers of settings-change notifications; it defaults to true
 * through both the field initializer and the parameterless constructor, and stays writable
 * afterwards.
 */
using System;
using System.Windows;

namespace Cysaren.DataModel.Editors {
  public class  SettingsChangedEventArgs : System.EventArgs {
    #region Declarations
    private bool  fIsError = true;
    #endregion // Declarations

    #region Constructors
    public SettingsChangedEventArgs() : this (true)
      {
      }

    public SettingsChangedEventArgs (bool pIsError) {
      fIsError = pIsError;
      }
    #endregion // Constructors

    #region Properties
    public bool  IsError
      {get {return fIsError;} set {fIsError = value;}}
    #endregion // Properties
    }
  }
