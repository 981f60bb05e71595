using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.SqlTypes;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Text.PatternMatching
{
    /// <summary>
    /// Maps a PatternBase to three columns plus a discriminator, so RegexPattern and
    /// WildcardPattern can be stored in one component and rebuilt as the right subclass.
    /// </summary>
    [Serializable]
    public class PatternUserType : CompositeUserTypeBase<PatternBase>
    {
        #region Properties

        /// <summary>
        ///   Is this a mutable object?
        /// </summary>
        public override bool IsMutable => true;

        #endregion

        /// <summary>
        ///   Initializes a new instance of the <see cref="PatternUserType" /> class.
        /// </summary>
        public PatternUserType()
        {
            MapProperty(pPattern => pPattern.Pattern);
            // The discriminator goes between Pattern and Type, so the column order follows these
            // calls; reordering them changes how values line up with the mapped columns.
            AddDiscriminator();
            MapProperty(pPattern => pPattern.Type);
            MapProperty(pPattern => pPattern.Active);
        }

        /// <summary>
        ///   Instantiates the Pattern class based on the Type field
        /// </summary>
        /// <param name="pPropertyValues"> Property values to be passed to Pattern class </param>
        /// <param name="pDiscriminator"> The discriminator which values determines the instantiation </param>
        /// <remarks>
        ///   <para>
        ///     This method is called from <see cref="ICompositeUserType.NullSafeGet" />
        ///     to instantiate a Pattern class.
        ///   </para>
        /// </remarks>
        protected override PatternBase CreateInstance(IDictionary<PropertyInfo, object> pPropertyValues, string pDiscriminator)
        {
            var pattern = (string)pPropertyValues.Get<PatternBase>(pPattern => pPattern.Pattern);
            var type = (PatternType)pPropertyValues.Get<PatternBase>(pPattern => pPattern.Type);
            var active = (bool)pPropertyValues.Get<PatternBase>(pPattern => pPattern.Active);

            // The discriminator is matched against the short type name, so renaming RegexPattern
            // or WildcardPattern breaks loading of rows already stored.
            PatternBase result;
            if (typeof(RegexPattern).Name.Equals(pDiscriminator))
            {
                result = new RegexPattern();
            }
            else if (typeof(WildcardPattern).Name.Equals(pDiscriminator))
            {
                result = new WildcardPattern();
            }
            else
            {
                var message = string.Format(CultureInfo.CurrentCulture, "Pattern CreateInstance was called with unexpected discriminator: {0}", pDiscriminator);
                throw new ArgumentException(message, nameof(pDiscriminator));
            }

            // Pattern is set before Type and Active because its setter fires OnPatternChanged,
            // which builds the subclass's matching state.
            result.Pattern = pattern;
            result.Type = type;
            result.Active = active;
            return result;
        }

        /// <summary>
        ///   Returns a deep copy of the given value.
        /// </summary>
        /// <param name="pValue"> The value to be copied. </param>
        /// <returns>
        ///   A deep copy.
        /// </returns>
        protected override PatternBase DeepCopy(PatternBase pValue)
        {
            PatternBase result;
            // Every concrete subclass must be listed here and in CreateInstance; any other
            // subclass throws instead of being copied.
            if (pValue is RegexPattern)
            {
                result = new RegexPattern();
            }
            else if (pValue is WildcardPattern)
            {
                result = new WildcardPattern();
            }
            else
            {
                var message = string.Format(CultureInfo.CurrentCulture, "Pattern DeepCopy was called with unexpected type: {0}", pValue.GetType().FullName);
                throw new ArgumentException(message, nameof(pValue));
            }

            // The copy goes through the Pattern setter, so a RegexPattern copy compiles its own
            // Regex rather than sharing the source's instance.
            result.Pattern = pValue.Pattern;
            result.Type = pValue.Type;
            result.Active = pValue.Active;
            return result;
        }
    }
}
