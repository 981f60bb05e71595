/*
 * Pushes the bound Sensor into the SensorTriggerConfigurationViewModel held in the attached view's
 * DataContext whenever the Sensor dependency property changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.SensorControls;

namespace Cysaren.ServerSentinel.Behaviors
{
    /// <summary>
    /// Sets the sensor in the view model.
    /// </summary>
    public class SetSensorInViewModelBehavior : Behavior<SensorTriggerConfigurationView>
    {
        #region Sensor
        public Sensor Sensor
        {
            get { return (Sensor) GetValue(SensorProperty); }
            set { SetValue(SensorProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Sensor.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SensorProperty =
            DependencyProperty.Register("Sensor", typeof(Sensor), typeof(SetSensorInViewModelBehavior), new PropertyMetadata(null, SensorPropertyChanged));

        private static void SensorPropertyChanged(DependencyObject pSender, DependencyPropertyChangedEventArgs pDependencyPropertyChangedEventArgs)
        {
            var lThis = (SetSensorInViewModelBehavior) pSender;
            // The change is dropped if the behavior is not attached yet (AssociatedObject is null)
            // or the DataContext is some other type. Nothing in this class re-applies it, so the
            // view model only gets a value set after attachment, once the data context is in
            // place.
            if (lThis.AssociatedObject?.DataContext is SensorTriggerConfigurationViewModel lViewModel)
                lViewModel.Sensor = lThis.Sensor;
        }
        #endregion
    }
}
