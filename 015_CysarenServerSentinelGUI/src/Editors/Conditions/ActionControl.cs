/*
 * Presents an editor control for choosing an Action from a list built from the supplied actions,
 * kept sorted by display name through a collection view. While loaded, it listens to the action
 * repository and adds or replaces list entries as actions are added or updated, and it switches
 * the selection to the updated instance when the current action is the one changed. HasErrors is
 * true while no Action is chosen, and each change of HasErrors raises the bubbling ErrorsChanged
 * routed event. The add-new and configure buttons come from the control template and are rewired
 * each time the template is applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interactivity;
using System.Windows.Media;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.GUI.Behaviors;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.ServerSentinel.Persistence;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions {
	[TemplatePart(Name = ActionControl.PART_AddNewButton, Type = typeof(ButtonBase))]
	[TemplatePart(Name = ActionControl.PART_ConfigureButton, Type = typeof(ButtonBase))]
	public partial class ActionControl : ControlBase {
		#region Constructors (1)

		private const string PART_AddNewButton = "PART_AddNewButton";

		/// <summary>
		/// The behavior is built here, before any template exists, so OnApplyTemplate can attach
		/// this one instance to whichever add-new button the template supplies; its Types are the
		/// types the instance factory offers for the Action base type, and its command passes the
		/// created Action to OnAdd.
		/// </summary>
		public ActionControl(Action pAction, IEnumerable<Action> pAvailableActions)
		{
			this.createTypeBehavior = new CreateTypeBehavior();
			this.createTypeBehavior.Types =
					WatchConfig.InstanceFactory.GetAvailableTypesForBaseType(typeof(Action));
			this.createTypeBehavior.Command =
					new Cysaren.UI.Commands.DelegateCommand<Action>(this.OnAdd, null);

			// The property callback runs only when the value differs from the current one, so a
			// non-null pAction sets HasErrors to false, while null, the default, leaves HasErrors
			// at its default false.
			this.Action = pAction;
			// Each action is wrapped once in an ActionItem carrying its name and its type's
			// 16-size icon; the repository handler later edits this same collection.
			this.availableActions = (from ls in pAvailableActions
																 select new ActionItem(ls, ls.Name,
																		 ActionControl.GetIconImage(ls))).ToObservableCollection();

			// The view tracks the observable collection, so items that repositoryChanged adds
			// later appear in DisplayName order without re-sorting; bindings see only this sorted
			// view.
			var viewSource = new CollectionViewSource {
				Source = availableActions
			};
			viewSource.SortDescriptions.Add(new SortDescription("DisplayName", ListSortDirection.Ascending));
			this.AvailableActions = viewSource.View;
			// Repository subscription waits for Loaded and is dropped on Unloaded, instead of
			// being made in the constructor.
			this.Loaded += this.ConditionControl_Loaded;
			this.Unloaded += this.ConditionControl_Unloaded;
		}

		/// <summary>
		/// Handles repository change notifications while the control is loaded; any change kind
		/// other than Add or Update throws NotImplementedException.
		/// </summary>
		private void repositoryChanged(Object pSender, ActionRepositoryChangedEventArgs pChangeContext)
		{
			switch (pChangeContext.Action) {
			case RepositoryChangedAction.Add:
				List<Action> addedActions = pChangeContext.Items.ToList();
				this.availableActions.AddRange(addedActions.Select(ls =>
						new ActionItem(ls, ls.Name, ActionControl.GetIconImage(ls))));

				// Only a single added action whose Guid equals addedGuid becomes the selection; a
				// batch of several additions leaves the selection unchanged. Adding one action
				// with that Guid sets Action and so sets HasErrors to false.
				if (addedActions.Count == 1 && addedActions.First().Guid == this.addedGuid) {
					this.Action = addedActions.First();
				}

				break;
			case RepositoryChangedAction.Update:
				List<Action> changedActions = pChangeContext.Items.ToList();
				// Items are rebuilt from the updated actions so their name and icon reflect the
				// new state.
				List<ActionItem> changedActionItems = changedActions.Select(ls =>
						new ActionItem(ls, ls.Name, ActionControl.GetIconImage(ls))).ToList();
				// Existing entries that compare equal to a rebuilt item, by ActionItem's equality,
				// are removed, then the rebuilt items are appended and the sorted view places them
				// by DisplayName.
				this.availableActions.RemoveAll(ls => changedActionItems.Contains(ls));
				this.availableActions.AddRange(changedActionItems);

				// As with Add, only a single-item update can change the selection: the current
				// Action is replaced by the updated instance when the Guids match, and a null
				// current Action is left as it is.
				if (changedActions.Count == 1) {
					Guid changedGuid = changedActions.First().Guid;
					Guid? currentGuid = (this.Action == null) ? null :
							(Guid?)this.Action.Guid;

					if (currentGuid.HasValue && changedGuid == currentGuid.Value) {
						this.Action = changedActions.First();
					}
				}

				break;
			default:
				throw new NotImplementedException();
			}
		}

		#endregion Constructors

		#region Dependency Properties (2)

		// ------------------------------------------------------------------------
		/// <summary>
		/// Gets or sets the Action property.
		/// </summary>
		public Action Action {
			get
			{
				return (Action)this.GetValue(ActionProperty);
			}
			set
			{
				this.SetValue(ActionProperty, value);
			}
		} // Action

		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------
		// Using a DependencyProperty as the backing store for ActionProperty. 
		// This enables animation, styling, binding, etc...
		public static readonly DependencyProperty ActionProperty =
				DependencyProperty.Register("Action", typeof(Action),
				typeof(ActionControl), new PropertyMetadata(null, ActionControl.ActionChanged));

		// ========================================================================

		// ------------------------------------------------------------------------
		/// <summary>
		/// Gets the AvailableActions property.
		/// </summary>
		/// <returns></returns>
		public IEnumerable AvailableActions {
			get
			{
				return (IEnumerable)GetValue(AvailableActionsProperty);
			}
			private set
			{
				this.SetValue(availableActionsPropertyKey, value);
			}
		} // AvailableActions

		private static readonly DependencyPropertyKey availableActionsPropertyKey =
				DependencyProperty.RegisterReadOnly(
						"AvailableActions", typeof(IEnumerable), typeof(ActionControl), new PropertyMetadata(null));

		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------
		/// <summary>
		/// Identifies the AvailableActions dependency property.
		/// </summary>
		/// <returns>
		/// The identifier for the <see cref="P:Jam.ServerSentinel.GUI.Editors.Conditions.ActionControl.AvailableActions" /> dependency property.
		/// </returns>
		public static readonly DependencyProperty AvailableActionsProperty =
				availableActionsPropertyKey.DependencyProperty;

		// ========================================================================

		#endregion Dependency Properties

		#region Events (1)

		// ------------------------------------------------------------------------
		/// <summary>
		/// The event hook that fires when the errors collection has changed.
		/// </summary>
		public event RoutedEventHandler ErrorsChanged {
			add
			{
				AddHandler(ErrorsChangedEvent, value);
			}
			remove
			{
				RemoveHandler(ErrorsChangedEvent, value);
			}
		} // ErrorsChanged
			// ========================================================================

		#endregion Events

		#region Methods (5)

		// ------------------------------------------------------------------------
		/// <summary>
		/// This function is called when the underlying <see cref="Action" /> changes.
		/// </summary>
		/// <param name="pSender">
		/// The object on which was invoked. (<see cref="ActionControl" />)
		/// </param>
		/// <param name="pChangeContext">
		/// The change context.
		/// </param>
		private static void ActionChanged(
				DependencyObject pSender, DependencyPropertyChangedEventArgs pChangeContext)
		{
			ActionControl @this = (ActionControl)pSender;
			// HasErrors follows whether an action is chosen; setting it runs HasErrorsChanged,
			// which raises ErrorsChanged.
			@this.HasErrors = (pChangeContext.NewValue == null);
		} // OnActionChanged
		// ========================================================================

		private void ConditionControl_Loaded(object pSender, RoutedEventArgs pEventArgs)
		{
			// Loaded can fire more than once without an Unloaded in between, so the flag stops the
			// handler from being attached twice, which would process each change twice.
			if (!listeingListeners) {
				((IRepositoryChanged<ActionRepositoryChangedEventArgs>)WatchConfig.Instance.ActionRepository).Changed +=
						this.repositoryChanged;

				this.listeingListeners = true;
			}
		}
		// ========================================================================

		private void ConditionControl_Unloaded(object pSender, RoutedEventArgs pEventArgs)
		{
			// Detaching on unload drops the repository's reference to this control and stops
			// updates while it is off screen; clearing the flag lets a later Loaded subscribe
			// again.
			if (this.listeingListeners) {
				((IRepositoryChanged<ActionRepositoryChangedEventArgs>)WatchConfig.Instance.ActionRepository).Changed -=
						this.repositoryChanged;

				this.listeingListeners = false;
			}
		}
		// ========================================================================

		// ------------------------------------------------------------------------
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// A template can be applied more than once, so the behavior is removed from the
			// previous add-new button before being attached to the new one, which keeps the single
			// behavior instance on at most one button.
			ButtonBase oldAddNewButton = this.addNewButton;
			if (oldAddNewButton != null) {
				Interaction.GetBehaviors(this.addNewButton).Remove(this.createTypeBehavior);
			}

			ButtonBase addNewButton;
			if ((addNewButton = this.GetTemplateChild(ActionControl.PART_AddNewButton) as ButtonBase) != null) {
				Interaction.GetBehaviors(addNewButton).Add(this.createTypeBehavior);
				this.addNewButton = addNewButton;
			}

			// Likewise the click handler is unhooked from the previous configure button, so a
			// reapplied template does not leave the old button wired.
			if (this.configureButton != null) {
				this.configureButton.Click -= this.ConfigureButton_Click;
			}

			ButtonBase configureButton;
			if ((configureButton = this.GetTemplateChild(PART_ConfigureButton) as ButtonBase) != null) {
				configureButton.Click += this.ConfigureButton_Click;
				this.configureButton = configureButton;
			}
		} // OnApplyTemplate
		// ========================================================================

		protected override void OnDeleteButtonClick(object pSender, RoutedEventArgs pEventArgs)
		{
			// HasErrors is cleared before the base delete handling runs, so the control stops
			// reporting an error for its selection before deletion proceeds.
			this.HasErrors = false;
			base.OnDeleteButtonClick(pSender, pEventArgs);
		}

		// ------------------------------------------------------------------------
		/// <summary>
		/// This function is called when the <see cref="HasErrors" /> value changes.
		/// </summary>
		/// <param name="pSender">
		/// The object on which was invoked. (<see cref="ActionControl" />)
		/// </param>
		/// <param name="pChangeContext">
		/// The change context.
		/// </param>
		private static void HasErrorsChanged(
				DependencyObject pSender, DependencyPropertyChangedEventArgs pChangeContext)
		{
			ActionControl actionConrol = (ActionControl)pSender;
			// The property system calls this only when HasErrors actually changes, so
			// ErrorsChanged fires on transitions and not on every assignment; the event bubbles up
			// to ancestors.
			actionConrol.RaiseEvent(new RoutedEventArgs(ErrorsChangedEvent));
		} // HasErrorsChanged
		// ========================================================================

		internal void DeleteButton_Click()
		{
			// Recomputes the error state from the current selection: true when Action is null,
			// false otherwise.
			this.HasErrors = this.Action == null;
		}

		// ------------------------------------------------------------------------
		private static ImageSource GetIconImage(Action pAction)
		{
			// Uses the icon of the action's runtime type, so each subclass gets its own icon; the
			// result is null when the type provides none.
			System.Drawing.Image icon = pAction.GetType().GetIcon(Jam.Utils.IconSize.Size16);
			return (icon == null) ? null : icon.ToBitmapImage();
		} // GetIconImage

		// ========================================================================

		#endregion Methods

		private readonly CreateTypeBehavior createTypeBehavior;

		private readonly OpenEditorCommand condigureCommand = new OpenEditorCommand();

		// ------------------------------------------------------------------------
		/// <summary>
		/// Identifies the <see cref="ErrorsChanged" /> routed event.
		/// </summary>
		/// <returns>
		/// The identifier for the <see cref="ErrorsChanged" /> routed event.
		/// </returns>
		public static readonly RoutedEvent ErrorsChangedEvent =
				EventManager.RegisterRoutedEvent(
						"ErrorsChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ActionControl));

		// ========================================================================
		public static readonly DependencyProperty HasErrorsProperty =
				DependencyProperty.Register("HasErrors", typeof(bool),
				typeof(ActionControl), new PropertyMetadata(false, ActionControl.HasErrorsChanged));

		/// <summary>
		/// ImageSource is read-only to callers, because only this class holds the key needed to set
		/// it.
		/// </summary>
		private static readonly DependencyPropertyKey imageSourcePropertyKey =
				DependencyProperty.RegisterReadOnly(
						"ImageSource", typeof(ImageSource), typeof(ActionControl), new PropertyMetadata(null));

		public static readonly DependencyProperty ImageSourceProperty =
	 imageSourcePropertyKey.DependencyProperty;

		private const string PART_ConfigureButton = "PART_ConfigureButton";

		/// <summary>
		/// Backing collection for the AvailableActions view; a change has to be made here to reach
		/// the view.
		/// </summary>
		private readonly ObservableCollection<ActionItem> availableActions;

		/// <summary>
		/// True while the repository handler is attached; guards against a second subscription and
		/// against unsubscribing when nothing is attached.
		/// </summary>
		private bool listeingListeners;

		/// <summary>
		/// Compared against a single added action in repositoryChanged to decide whether that
		/// action becomes the selection.
		/// </summary>
		private Guid addedGuid;

		/// <summary>
		/// Button that currently carries createTypeBehavior, kept so that a new template can detach
		/// the behavior from it.
		/// </summary>
		private ButtonBase addNewButton;

		private ButtonBase configureButton;

		// ------------------------------------------------------------------------
		static ActionControl()
		{
			// Points the default style key at this type, so the theme style defined for
			// ActionControl is applied in place of the base class style.
			DefaultStyleKeyProperty.OverrideMetadata(
					typeof(ActionControl), new FrameworkPropertyMetadata(typeof(ActionControl)));
		} // static ActionControl
		// ========================================================================

		/// <summary>
		/// Gets or sets a value indicating whether the control has errors.
		/// </summary>
		public bool HasErrors {
			get
			{
				return (bool)this.GetValue(ActionControl.HasErrorsProperty);
			}
			set
			{
				this.SetValue(ActionControl.HasErrorsProperty, value);
			}
		} // HasErrors

		public ImageSource ImageSource {
			get
			{
				return (ImageSource)this.GetValue(ActionControl.ImageSourceProperty);
			}
			private set
			{
				this.SetValue(ActionControl.imageSourcePropertyKey, value);
			}
		}
	}

	/// <summary>
	/// List entry that pairs an Action with its display name and icon for the selection list.
	/// </summary>
	public class ActionItem : DisplayNameValuePair<Action> {
		#region Constructors (1)

		internal ActionItem(Action pValue, string pName, ImageSource pImageSource) :
				base(pValue, pName)
		{
			this.iconImage = pImageSource;
		}

		#endregion Constructors

		#region Properties (1)

		/// <summary>
		/// Gets the icon.
		/// </summary>
		public ImageSource Icon {
			get
			{
				return this.iconImage;
			}
		} // Icon

		#endregion Properties

		// Fields (1) 

		private readonly ImageSource iconImage;
	}
}
