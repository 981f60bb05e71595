/*
 * Runs one sensor check on a dedicated background thread against a copy of the sensor, then hands
 * the resulting data back on the UI thread. The constructor builds the thread and the clone, and
 * Start launches the worker with that clone. The worker resets and executes the clone, then
 * marshals the data through the supplied control to CheckPerformedHandler, which writes it onto
 * the original sensor and raises CheckPerformed.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.GUI
{
	// Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
	using Resources = Cysaren.ServerSentinel.Properties.Resources;

	public class ThreadedSensorCheck
	{
		public event EventHandler<ThreadedEventArgs> CheckPerformed;

		public bool IsCancelled
		{
			get
			{
				return this.m_IsCancelled;
			}
			set
			{
				this.m_IsCancelled = value;
				// Forwarded because the worker thread executes the clone, not the original sensor.
				this.m_ClonedSensor.IsCancelled = value;
			}
		}

		public ThreadedSensorCheck(Control pControl, Sensor pSensor, ThreadCheckResultBehaviour pThreadCheckResultBehaviour)
		{
			if (pControl == null)
			{
				throw new ArgumentNullException("pControl");
			}
			if (pSensor == null)
			{
				throw new ArgumentNullException("pSensor");
			}
			this.m_Control = pControl;
			this.m_ThreadCheckResultBehaviour = pThreadCheckResultBehaviour;
			if (this.m_Thread != null && !this.m_Thread.Join(300))
			{
				ThreadedSensorCheck.cLog.InfoFormat("Ignoring TSC request because unjoinable thread is already running ({0})", this.m_Thread.Name);
			}
			this.m_Thread = new Thread(new ParameterizedThreadStart(this.CheckSensor))
			{
				Name = "ThreadedSensorCheck." + pSensor.Name
			};
			this.m_Sensor = pSensor;
			// Requests a multithreaded apartment before the thread starts; TrySetApartmentState
			// returns false rather than throwing if the state cannot be set.
			this.m_Thread.TrySetApartmentState(ApartmentState.MTA);
			Type type = pSensor.GetType();
			ConstructorInfo constructor = type.GetConstructor(new Type[0]);
			if (constructor == null)
			{
				MessageBox.Show(Resources.NoParameterlessConstructor, Resources.ConstructorNotFoundCaption);
			}
			// The worker never touches pSensor: it executes this fresh instance, filled from the
			// original by CopyTo and given the same Id.
			this.m_ClonedSensor = (constructor.Invoke(new object[0]) as Sensor);
			pSensor.CopyTo(this.m_ClonedSensor);
			this.m_ClonedSensor.Id = pSensor.Id;
		}

		public void Start()
		{
			this.m_Thread.Start(this.m_ClonedSensor);
		}

		private void CheckSensor(object state)
		{
			try
			{
				Sensor sensor = state as Sensor;
				if (sensor == null)
				{
					throw new ArgumentException("Expecting a ClonedThreadedSensor instance", "state");
				}
				sensor.ResetSensorData();
				sensor.Execute(true, true, true);
				SensorData sensorData = sensor.SensorData;
				ConditionEvaluationException ex = null;
				// Results are delivered only while the control is visible; otherwise the data is
				// dropped, the original sensor keeps its data and CheckPerformed does not fire.
				// BeginInvoke queues the callback on the control's UI thread without blocking the
				// worker.
				if (this.m_Control != null && this.m_Control.Visible)
				{
					this.m_Control.BeginInvoke(new ThreadedSensorCheck.CheckPerformedCallback(this.CheckPerformedHandler), new object[]
					{
						sensorData,
						ex
					});
				}
			}
			catch (Exception ex2)
			{
				ThreadedSensorCheck.cLog.Error("Threaded sensor check failed", ex2);
				// Failures, including a state that is not a Sensor, are logged and shown in a
				// message box from the worker thread, and CheckPerformed is not raised.
				MessageBox.Show(Resources.CheckPerformedFail.FormatString(ex2.Message), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void CheckPerformedHandler(SensorData result, ConditionEvaluationException pException)
		{
			// Runs on the UI thread, so the original sensor's data is replaced there; the
			// reference is then cleared, and subscribers get the data with the behaviour chosen at
			// construction.
			this.m_Sensor.SensorData = result;
			this.m_Sensor = null;
			if (this.CheckPerformed != null)
			{
				this.CheckPerformed(this, new ThreadedEventArgs(result, pException, this.ThreadCheckResultBehaviour));
			}
		}

		private void ConditionEvaluationHandler(object o, ConditionEventArgs args)
		{
			args.AlwaysEvaluate = true;
		}

		private void OnBeforeCheck(object sender, Cysaren.DataModel.Sensors.CheckEventArgs arg)
		{
			arg.PersistResult = false;
		}

		public ThreadCheckResultBehaviour ThreadCheckResultBehaviour
		{
			get
			{
				return this.m_ThreadCheckResultBehaviour;
			}
		}

		private Control m_Control;

		private Thread m_Thread;

		private Sensor m_Sensor;

		private Sensor m_ClonedSensor;

		private ThreadCheckResultBehaviour m_ThreadCheckResultBehaviour;

		private bool m_IsCancelled = false;

		private static readonly ILog cLog = LogManager.GetLogger(typeof(ThreadedSensorCheck));

		private delegate void CheckPerformedCallback(SensorData pResult, ConditionEvaluationException pException);
	}
}
