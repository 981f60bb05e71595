/*
 * Stores a notification's title, message and balloon-tip flag as an NHibernate-mapped entity. Save
 * does not write the item itself; it hands it to WatchConfig as a database operation.
 * NotificationItemAction is a joined subclass that links a notification to a sentinel sensor,
 * condition and action. Each link is held either as an object, when it comes through the public
 * constructor, or as a foreign-key id, when NHibernate sets the protected id properties. In the id
 * case the object is loaded by that id on first access.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Forms = System.Windows.Forms;
using System.Windows.Threading;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using NHibernate.Linq;
using Cysaren.ServerSentinel;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Sensors;
using SentinelAction = Cysaren.ServerSentinel.Actions.Action;
using SentinelCondition = Cysaren.ServerSentinel.Conditions.Condition;
using SentinelSensor = Cysaren.ServerSentinel.Sensors.Sensor;

namespace Cysaren.DataModel.Management
{
	[Class(Polymorphism = PolymorphismType.Explicit)]
	public class NotificationItem
	{
		/// <summary>
		/// Starts at -1 to match UnsavedValue, so NHibernate treats a new item as unsaved and lets
		/// the native generator assign the id on insert.
		/// </summary>
		private long _id = -1;
		[Id(0,
			Name = "Id",
			Column = "Id",
			Type = "Int64",
			UnsavedValue = "-1",
			Length = 10)]
		[Generator(1, Class = "native")]
		public virtual long Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		private long _recipientId = -1;
		[Property(Type = "Int64",
			Length = 10),
		DefaultValue(-1)]
		public virtual long RecipientId
		{
			get
			{
				return _recipientId;
			}
			set
			{
				_recipientId = value;
			}
		}
		/// <summary>
		/// Defaults to the construction time; a loaded item gets the stored CreationTimeStamp
		/// instead.
		/// </summary>
		private DateTime? _timestamp = DateTime.Now;
		[Property(Column = "CreationTimeStamp"), Browsable(false)]
		public virtual DateTime? Timestamp
		{
			get
			{
				return _timestamp;
			}
			protected set
			{
				_timestamp = value;
			}
		}

		private string _notificationTitle;
		/// <summary>
		/// The title of the notification
		/// </summary>
		[Property(Length = 255)]
		public virtual string NotificationTitle
		{
			get
			{
				return _notificationTitle;
			}
			protected set
			{
				// Values set here pass through Truncate(63), though the column allows 255. The
				// constructor writes the field directly and skips this step.
				_notificationTitle = value.Truncate(63);
			}
		}

		private string _notificationMessage;
		/// <summary>
		/// The test to display on the view label of the notification
		/// </summary>
		[Property(Length = 255)]
		public virtual string NotificationMessage
		{
			get
			{
				// Truncating on read too means a constructor-supplied message longer than 255 is
				// still cut when read or persisted.
				return _notificationMessage.Truncate(255);
			}
			protected set
			{
				_notificationMessage = value.Truncate(255);
			}
		}

		#region Display properties

		private bool _showBalloonTip = true;
		/// <summary>
		/// Indicates the balloon tip icon will be displayed along side the main icon in the system tray
		/// </summary>
		[Property]
		[DefaultValue(true)]
		public virtual bool ShowBalloonTip
		{
			get
			{
				return _showBalloonTip;
			}
			set
			{
				_showBalloonTip = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Parameterless constructor for NHibernate to build instances when loading rows.
		/// </summary>
		protected NotificationItem()
		{
		}

		public NotificationItem(string pNotificationMessage, string pNotificationTitle)
		{
			_notificationMessage = pNotificationMessage;
			_notificationTitle = pNotificationTitle;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The database work happens inside WatchConfig's operation handler, not here.
		/// </summary>
		public virtual void Save()
		{
			//Call back to WatchConfig for the operate operation
			WatchConfig.Instance.OnPerformDatabaseOperation(new DatabaseOperationOnNotificationItem(this));
		}

		public virtual void Notify()
		{

		}

		#endregion
	}

	/// <summary>
	/// Mapped as a joined subclass: its own table holds the columns below, and its Notification_Id
	/// column matches the base row's Id.
	/// </summary>
	[JoinedSubclass(0, ExtendsType = typeof(NotificationItem))]
	[Key(1, Column = "Notification_Id")]
	public class NotificationItemAction : NotificationItem
	{
		private long _sentinelActionFK;
		[Property(NotNull = true)]
		protected virtual long AssociatedActionId
		{
			get
			{
				// Reads the id from the loaded action when there is one, else from the stored key;
				// the same holds for the condition and sensor ids.
				return _sentinelAction != null ? _sentinelAction.Id : _sentinelActionFK;
			}
			set
			{
				_sentinelActionFK = value;
			}
		}

		private SentinelAction _sentinelAction;
		public virtual SentinelAction AssociatedAction
		{
			get
			{
				// Loads lazily from the stored key. If no row matches, FirstOrDefault yields null,
				// so every later access queries again. The condition and sensor getters behave the
				// same way.
				if (_sentinelAction == null)
					LoadAssociatedAction();

				return _sentinelAction;
			}
			protected set
			{
				_sentinelAction = value;
			}
		}

		private long _sentinelConditionFK;
		[Property(NotNull = true)]
		protected virtual long AssociatedConditionId
		{
			get
			{
				return _sentinelCondition != null ? _sentinelCondition.Id : _sentinelConditionFK;
			}
			set
			{
				_sentinelConditionFK = value;
			}
		}
		private SentinelCondition _sentinelCondition;
		public virtual SentinelCondition AssociatedCondition
		{
			get
			{
				if (_sentinelCondition == null)
					LoadAssociatedCondition();

				return _sentinelCondition;
			}
			protected set
			{
				_sentinelCondition = value;
			}
		}

		private long _sentinelSensorFK;
		[Property(NotNull = true)]
		protected virtual long AssociatedSensorId
		{
			get
			{
				return _sentinelSensor != null ? _sentinelSensor.Id : _sentinelSensorFK;
			}
			set
			{
				_sentinelSensorFK = value;
			}
		}
		private SentinelSensor _sentinelSensor;
		public virtual SentinelSensor AssociatedSensor
		{
			get
			{
				if (_sentinelSensor == null)
					LoadAssociatedSensor();

				return _sentinelSensor;
			}
			protected set
			{
				_sentinelSensor = value;
			}
		}

		#region Constructors

		protected NotificationItemAction() { }

		/// <summary>
		/// The objects are kept as they are given, and the id properties read their Ids at save
		/// time. If a null is passed, the id falls back to the unset key field, which is 0, and 0
		/// is written to the NotNull column.
		/// </summary>
		public NotificationItemAction(string pNotificationMessage, string pNotificationTitle, SentinelSensor pSensor, SentinelCondition pCondition, SentinelAction pAction) 
			: base(pNotificationMessage, pNotificationTitle)
		{
			_sentinelSensor = pSensor;
			_sentinelCondition = pCondition;
			_sentinelAction = pAction;
		}
		#endregion

		#region Methods

		private void LoadAssociatedAction()
		{
			// Each load opens its own session and disposes it, so the loaded object is no longer
			// attached to an open session afterward. The other two loaders do the same.
			using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
			{
				_sentinelAction = (from o in session.Query<SentinelAction>()
								   where o.Id == this._sentinelActionFK
								   select o).FirstOrDefault();
			}
		}

		private void LoadAssociatedCondition()
		{
			using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
			{
				_sentinelCondition = (from o in session.Query<SentinelCondition>()
									  where o.Id == this._sentinelConditionFK
									  select o).FirstOrDefault();
			}
		}

		private void LoadAssociatedSensor()
		{
			using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
			{
				_sentinelSensor = (from o in session.Query<SentinelSensor>()
									  where o.Id == this._sentinelSensorFK
									  select o).FirstOrDefault();
			}
		}

		#endregion
	}
}
