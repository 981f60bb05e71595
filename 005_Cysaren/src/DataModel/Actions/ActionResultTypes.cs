namespace Cysaren.DataModel.Actions
{
    /// <summary>
    /// Outcome of an action run, stored with each action log entry.
    /// </summary>
    public enum ActionResultTypes
    {
        /// <summary>The action ran successfully.</summary>
        OK,
        /// <summary>The action ran and left a hint for the user.</summary>
        Hint,
        /// <summary>The action ran with a problem that did not stop it.</summary>
        Warning,
        /// <summary>The action failed.</summary>
        Error,
        /// <summary>The action was not run, because it is inactive or in an excluded time.</summary>
        Cancelled,
        /// <summary>The action stopped itself before doing anything; no log entry is written.</summary>
        Aborted
    }
}
