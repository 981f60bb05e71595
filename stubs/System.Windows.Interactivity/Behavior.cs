// Plain stand-in for System.Windows.Interactivity.Behavior and Behavior<T> (Blend SDK, not served): the base
// classes of the product's behaviors, with the members they override and read.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
	/// <summary>
	/// Base of a behavior: an object attached to a <see cref="DependencyObject"/> that adds to what it does.
	/// </summary>
	public abstract class Behavior : Animatable, IAttachedObject
	{
		#region Fields

		private readonly Type associatedType;
		private DependencyObject associatedObject;

		#endregion

		#region Construction

		internal Behavior(Type associatedType)
		{
			this.associatedType = associatedType;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The type of object this behavior can be attached to.
		/// </summary>
		protected Type AssociatedType => this.associatedType;

		/// <summary>
		/// The object this behavior is attached to, or null.
		/// </summary>
		protected DependencyObject AssociatedObject => this.associatedObject;

		DependencyObject IAttachedObject.AssociatedObject => this.associatedObject;

		#endregion

		#region Methods

		/// <summary>
		/// Called after the behavior is attached to <see cref="AssociatedObject"/>.
		/// </summary>
		protected virtual void OnAttached()
		{
		}

		/// <summary>
		/// Called when the behavior is being detached, while <see cref="AssociatedObject"/> is still set.
		/// </summary>
		protected virtual void OnDetaching()
		{
		}

		/// <summary>
		/// Attaches the behavior to <paramref name="dependencyObject"/>.
		/// </summary>
		public void Attach(DependencyObject dependencyObject)
		{
			this.associatedObject = dependencyObject;
			this.OnAttached();
		}

		/// <summary>
		/// Detaches the behavior from its associated object.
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
	/// A behavior attached to an object of type <typeparamref name="T"/>.
	/// </summary>
	public abstract class Behavior<T> : Behavior where T : DependencyObject
	{
		#region Construction

		protected Behavior()
			: base(typeof(T))
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The object this behavior is attached to, or null.
		/// </summary>
		protected new T AssociatedObject => (T)base.AssociatedObject;

		#endregion
	}
}
