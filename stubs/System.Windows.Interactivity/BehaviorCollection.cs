// Plain stand-in for System.Windows.Interactivity.BehaviorCollection (Blend SDK, not served): the behaviors
// of one object, as returned by Interaction.GetBehaviors and filled by xaml.
namespace System.Windows.Interactivity
{
	/// <summary>
	/// The behaviors attached to one object.
	/// </summary>
	public sealed class BehaviorCollection : FreezableCollection<Behavior>
	{
		#region Construction

		internal BehaviorCollection()
		{
		}

		#endregion

		#region Methods

		protected override Freezable CreateInstanceCore()
		{
			return new BehaviorCollection();
		}

		#endregion
	}
}
