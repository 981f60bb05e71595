// Plain stand-in for System.Windows.Interactivity.Interaction (Blend SDK, not served): the attached
// Behaviors collection the product's xaml and code use.
namespace System.Windows.Interactivity
{
	/// <summary>
	/// Holds the behaviors attached to an object.
	/// </summary>
	public static class Interaction
	{
		#region Fields

		private static readonly DependencyProperty ShadowBehaviorsProperty =
			DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(null));

		#endregion

		#region Methods

		/// <summary>
		/// Returns the behaviors of <paramref name="obj"/>, creating the collection on first use.
		/// </summary>
		public static BehaviorCollection GetBehaviors(DependencyObject obj)
		{
			var behaviors = (BehaviorCollection)obj.GetValue(ShadowBehaviorsProperty);
			if (behaviors == null)
			{
				behaviors = new BehaviorCollection();
				obj.SetValue(ShadowBehaviorsProperty, behaviors);
			}

			return behaviors;
		}

		#endregion
	}
}
