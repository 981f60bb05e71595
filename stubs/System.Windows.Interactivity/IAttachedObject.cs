// Plain stand-in for System.Windows.Interactivity.IAttachedObject (Blend SDK, not served): an object that is
// attached to another one, as behaviors and trigger actions are.
namespace System.Windows.Interactivity
{
	/// <summary>
	/// An object that can be attached to a <see cref="DependencyObject"/>.
	/// </summary>
	public interface IAttachedObject
	{
		/// <summary>
		/// The object this one is attached to, or null.
		/// </summary>
		DependencyObject AssociatedObject { get; }

		/// <summary>
		/// Attaches to <paramref name="dependencyObject"/>.
		/// </summary>
		void Attach(DependencyObject dependencyObject);

		/// <summary>
		/// Detaches from the associated object.
		/// </summary>
		void Detach();
	}
}
