/*
 * Two display modes for the about control: About or SplashScreen.
 */
namespace Cysaren.UI.Controls.AboutControl
{
    public enum Mode { About, SplashScreen }
}
