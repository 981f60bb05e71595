/*
 * Adds a WPF ImageSource icon to the display name and value pair. The icon is fixed at
 * construction and exposed read-only beside the inherited members.
 */
using System;
using System.Windows;

namespace Cysaren.ServerSentinel {
  public class DisplayNameValuePairWithIcon<TValue> : DisplayNameValuePair<TValue> {
    private readonly System.Windows.Media.ImageSource mIcon;

    public System.Windows.Media.ImageSource Icon {
      get {
        return mIcon;
      }
    }

    public DisplayNameValuePairWithIcon(TValue pValue, String pDisplayName, System.Windows.Media.ImageSource pIcon)
      : base(pValue, pDisplayName) {
      mIcon = pIcon;
    }
  }
}
