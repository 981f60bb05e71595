namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// The names of properties that handlers compare with <c>PropertyChangedEventArgs.PropertyName</c>, by class.
    /// </summary>
    public static class StaticPropertyNames
    {
        /// <summary>
        /// Property names of <see cref="SensorControls.SensorTriggerConfigurationViewModel"/>.
        /// </summary>
        public static class SensorTriggerConfigurationViewModel
        {
            /// <summary>
            /// The Description property.
            /// </summary>
            public const string Description = nameof(SensorControls.SensorTriggerConfigurationViewModel.Description);
        }
    }
}
