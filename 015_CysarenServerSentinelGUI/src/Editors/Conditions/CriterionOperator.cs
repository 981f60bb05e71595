/*
 * Pairs a CriterionOperators value and its display name, both held by the base pair type, with an
 * icon image for display. Instances can be created only inside this assembly.
 */
using System.Windows.Media;


namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    public class CriterionOperator : DisplayNameValuePair<CriterionOperators>
    {
        //  - Fields

        private readonly ImageSource _mIcon;


        //  - Constructors

        internal CriterionOperator(CriterionOperators pValue, string pDisplayName, ImageSource pIcon) : base(pValue, pDisplayName)
        {
            // The icon is stored as given and exposed read-only through Icon.
            _mIcon = pIcon;
        }


        //  - Properties

        public ImageSource Icon
        {
            get { return _mIcon; }
        }
    }
}
