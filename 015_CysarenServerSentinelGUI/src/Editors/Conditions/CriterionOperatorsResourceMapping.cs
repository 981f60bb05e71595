/*
 * Registers, for eighteen CriterionOperators values, a callback with the inherited Member method
 * that fills a resource object with a display name and an icon. Both come from the generated
 * CriterionOperatorsResources class, whose properties look each key up through one shared
 * ResourceManager and its Culture setting. Text and images therefore follow whatever culture is
 * set when a callback runs.
 */
using System;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    /// <summary>
    /// Supplies presentation data for CriterionOperators through the generic ResourceMapping base;
    /// the class holds no state of its own and only configures the mapping in its constructor.
    /// </summary>
    public class CriterionOperatorsResourceMapping : ResourceMapping<CriterionOperators>
    {
        /// <summary>
        /// All registration happens here. A new operator needs a matching Member call plus
        /// DisplayName and Icon entries in the resource file, or it gets no text or icon from this
        /// mapping.
        /// </summary>
        public CriterionOperatorsResourceMapping()
        {
            // Each callback receives the resource object for one value: DisplayName is assigned,
            // and AddIcon is called once with the 16x bitmap.
            Member(CriterionOperators.Contains, resource =>
            {
                // If the key is missing from the resource file, ResourceManager.GetString returns
                // null, so DisplayName is set to null instead of throwing here.
                resource.DisplayName = CriterionOperatorsResources.Contains_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.Contains_Icon_16x);
            });
            Member(CriterionOperators.DoesApply, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.DoesApply_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.DoesApply_Icon_16x);
            });
            // The enum member is spelled DoestNotApply while its resource keys use DoesNotApply;
            // renaming either side must keep this pairing intact.
            Member(CriterionOperators.DoestNotApply, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.DoesNotApply_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.DoesNotApply_Icon_16x);
            });
            Member(CriterionOperators.EndsWith, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.EndsWith_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.EndsWith_Icon_16x);
            });
            Member(CriterionOperators.Equality, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.Equality_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.Equality_Icon_16x);
            });
            Member(CriterionOperators.GreaterThan, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.GreaterThan_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.GreaterThan_Icon_16x);
            });
            Member(CriterionOperators.GreaterThanOrEqual, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.GreaterThanOrEqual_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.GreaterThanOrEqual_Icon_16x);
            });
            Member(CriterionOperators.HasChanged, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.HasChanged_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.HasChanged_Icon_16x);
            });
            Member(CriterionOperators.HasNotChanged, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.HasNotChanged_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.HasNotChanged_Icon_16x);
            });
            Member(CriterionOperators.Inequality, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.Inequality_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.Inequality_Icon_16x);
            });
            Member(CriterionOperators.IsOlder, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.IsOlder_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.IsOlder_Icon_16x);
            });
            Member(CriterionOperators.IsYounger, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.IsYounger_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.IsYounger_Icon_16x);
            });
            Member(CriterionOperators.LessThan, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.LessThan_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.LessThan_Icon_16x);
            });
            Member(CriterionOperators.LessThanOrEqual, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.LessThanOrEqual_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.LessThanOrEqual_Icon_16x);
            });
            Member(CriterionOperators.Like, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.Like_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.Like_Icon_16x);
            });
            Member(CriterionOperators.NotContains, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.NotContains_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.NotContains_Icon_16x);
            });
            Member(CriterionOperators.NotLike, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.NotLike_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.NotLike_Icon_16x);
            });
            // StartsWith is the last registration. Adding an operator means adding another block
            // like this one, with its own _DisplayName and _Icon_16x resource keys.
            Member(CriterionOperators.StartsWith, resource =>
            {
                resource.DisplayName = CriterionOperatorsResources.StartsWith_DisplayName;
                resource.AddIcon(CriterionOperatorsResources.StartsWith_Icon_16x);
            });
        }
    }
}
