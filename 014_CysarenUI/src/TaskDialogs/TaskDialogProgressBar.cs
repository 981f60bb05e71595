/*
 * Observable progress state for a task dialog. Changes to Description, IsIndeterminate, Maximum
 * and Value raise property-change notifications, and Percentage is derived from Value and Maximum.
 * The bar starts indeterminate and becomes determinate when a positive Maximum is set.
 */
using System.Linq.Expressions;

using Jam.Observables;

namespace Cysaren.UI.TaskDialogs
{
    // ReSharper disable once UnusedMember.Global
    public class TaskDialogProgressBar : ObservableObject, ITaskDialogContent
    {
        // Private Fields

        private double maximum;
        private string description;
        private bool isIndeterminate = true;
        private double value;

        // Properties

        public string Description
        {
            get { return description; }
            set
            {
                if (Equals(description, value))
                    return;

                description = value;
                OnPropertyChanged(() => Description);
            }
        }

        public bool IsIndeterminate
        {
            get { return isIndeterminate; }
            set
            {
                if (Equals(isIndeterminate, value))
                    return;

                isIndeterminate = value;
                OnPropertyChanged(() => IsIndeterminate);
            }
        }

        public double Maximum
        {
            get { return maximum; }
            set
            {
                // Skipping equal values avoids a notification and also avoids resetting
                // IsIndeterminate.
                if (Equals(maximum, value))
                    return;

                maximum = value;
                OnPropertyChanged(() => Maximum);
                // Any Maximum of zero or less, including NaN, makes the bar indeterminate. For
                // example, Maximum 100 sets it to false, and Maximum 0 sets it back to true.
                IsIndeterminate = !(maximum > 0);
            }
        }

        public double Percentage
        {
            // Gives a fraction, not a value multiplied by 100. For example, Value 25 with Maximum
            // 100 gives 0.25, and a Value of zero or below gives 0.
            get { return value > 0 ? value / maximum : 0; }
        }

        public double Value
        {
            get { return value; }
            set
            {
                if (Equals(this.value, value))
                    return;

                this.value = value;
                OnPropertyChanged(() => Value);
                // Percentage has no setter, so its change is announced here together with Value.
                OnPropertyChanged(() => Percentage);
            }
        }
    }
}
