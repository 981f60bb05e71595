/*
 * Lets XmlSerializer store a Criterion as element text. Reading Default writes the criterion's
 * ToString form, and assigning it parses the text back through Criterion.Parse.
 */
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Conditions
{
    public class XmlCriterion
    {
        #region Properties
        private Criterion mCriterion;

        [XmlText]
        public string Default
        {
            get { return mCriterion.ToString(); }
            set { mCriterion = Criterion.Parse(value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances.
        /// </summary>
        public XmlCriterion()
        {
        }

        public XmlCriterion(Criterion pSource)
        {
            mCriterion = pSource;
        }
        #endregion

        #region Casts
        public static implicit operator Criterion(XmlCriterion pXmlCriterion)
        {
            // Both conversions map null to null, so a missing criterion stays missing across the
            // wrapper.
            return (null == pXmlCriterion
                    ? null
                    : pXmlCriterion.mCriterion);
        }

        public static implicit operator XmlCriterion(Criterion pCriterion)
        {
            return (null == pCriterion
                    ? null
                    : new XmlCriterion(pCriterion));
        }
        #endregion
    }
}
