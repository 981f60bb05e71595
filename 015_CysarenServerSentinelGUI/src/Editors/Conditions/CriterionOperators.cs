/*
 * Each comparison gets its own bit, so values combine with bitwise OR and are tested by masking;
 * the composite members at the end name the operator set allowed for each value kind. For example,
 * Enum is Equality | Inequality | HasChanged | HasNotChanged = 1 + 2 + 64 + 128 = 195, while Bool
 * allows no ordering or equality tests.
 */
namespace Cysaren.ServerSentinel.GUI.Editors.Conditions {
    using System;

    [Flags]
    public enum CriterionOperators {
        Equality = 1 << 0,
        Inequality = 1 << 1,
        GreaterThan = 1 << 2,
        GreaterThanOrEqual = 1 << 3,
        LessThan = 1 << 4,
        LessThanOrEqual = 1 << 5,
        HasChanged = 1 << 6,
        HasNotChanged = 1 << 7,
        IsYounger = 1 << 8,
        IsOlder = 1 << 9,
        Contains = 1 << 10,
        NotContains = 1 << 11,
        StartsWith = 1 << 12,
        EndsWith = 1 << 13,
        Like = 1 << 14,
        NotLike = 1 << 15,
        DoesApply = 1 << 16,
        DoestNotApply = 1 << 17,

        Bool = HasChanged | HasNotChanged | DoesApply | DoestNotApply,
        DateTime = HasChanged | HasNotChanged | IsYounger | IsOlder,
        Enum = Equality | Inequality | HasChanged | HasNotChanged,
        Numeric = Equality | Inequality | GreaterThan | GreaterThanOrEqual | LessThan | LessThanOrEqual | HasChanged | HasNotChanged,
        String = Equality | Inequality | GreaterThan | GreaterThanOrEqual | LessThan | LessThanOrEqual | HasChanged | HasNotChanged | Contains | NotContains | StartsWith | EndsWith | Like | NotLike

    }
}
