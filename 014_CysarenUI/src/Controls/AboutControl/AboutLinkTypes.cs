/*
 * Internal enumeration of the six link kinds the about control distinguishes.
 */
namespace Cysaren.UI.Controls.AboutControl
{
    internal enum AboutLinkTypes
    {
        Home, ProductPage, Ordering, CustomerArea, Support, Mail
    }
}
