using System;
using System.Collections.Generic;
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel.Events
{
	/// <summary>
	/// Hands out one event of each type for the whole process, so publishers and subscribers meet
	/// without knowing each other (e.g. the sensor repository publishes its changes to
	/// <see cref="SensorRepositoryChangedEvent"/>).
	/// </summary>
	public class EventAggregator : IEventAggregator
	{
		private static readonly EventAggregator s_Instance = new EventAggregator();
		private readonly Dictionary<Type, EventBase> m_Events = new Dictionary<Type, EventBase>();

		public static EventAggregator Instance
		{
			get { return s_Instance; }
		}

		/// <summary>
		/// Published with every change of the sensor repository.
		/// </summary>
		public Event<SensorRepositoryChangedEventArgs> SensorRepositoryChangedEvent
		{
			get { return GetEvent<Event<SensorRepositoryChangedEventArgs>>(); }
		}

		public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
		{
			lock (m_Events)
			{
				EventBase lEvent;
				if (!m_Events.TryGetValue(typeof(TEvent), out lEvent))
				{
					lEvent = new TEvent();
					m_Events.Add(typeof(TEvent), lEvent);
				}
				return (TEvent)lEvent;
			}
		}
	}
}
