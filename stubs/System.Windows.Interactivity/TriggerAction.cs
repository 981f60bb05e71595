// Plain stand-in for System.Windows.Interactivity.TriggerAction and TriggerAction<T> (Blend SDK, not served):
// the base of the product's trigger actions, with the members they override and read.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
	/// <summary>
	/// Base of an action that a trigger invokes.
	/// </summary>
	public abstract class TriggerAction : Animatable, IAttachedObject
	{
		#region Fields

		private DependencyObject associatedObject;

		#endregion

		#region Properties

		/// <summary>
		/// The object this action is attached to, or null.
		/// </summary>
		protected DependencyObject AssociatedObject => this.associatedObject;

		DependencyObject IAttachedObject.AssociatedObject => this.associatedObject;

		#endregion

		#region Methods

		/// <summary>
		/// Does the action's work; <paramref name="parameter"/> comes from the trigger.
		/// </summary>
		protected abstract void Invoke(object parameter);

		/// <summary>
		/// Called after the action is attached to <see cref="AssociatedObject"/>.
		/// </summary>
		protected virtual void OnAttached()
		{
		}

		/// <summary>
		/// Called when the action is being detached.
		/// </summary>
		protected virtual void OnDetaching()
		{
		}

		/// <summary>
		/// Attaches the action to <paramref name="dependencyObject"/>.
		/// </summary>
		public void Attach(DependencyObject dependencyObject)
		{
			this.associatedObject = dependencyObject;
			this.OnAttached();
		}

		/// <summary>
		/// Detaches the action from its associated object.
		/// </summary>
		public void Detach()
		{
			this.OnDetaching();
			this.associatedObject = null;
		}

		protected override Freezable CreateInstanceCore()
		{
			return (Freezable)Activator.CreateInstance(this.GetType());
		}

		#endregion
	}

	/// <summary>
	/// A trigger action attached to an object of type <typeparamref name="T"/>.
	/// </summary>
	public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
	{
		#region Properties

		/// <summary>
		/// The object this action is attached to, or null.
		/// </summary>
		protected new T AssociatedObject => (T)base.AssociatedObject;

		#endregion
	}
}
