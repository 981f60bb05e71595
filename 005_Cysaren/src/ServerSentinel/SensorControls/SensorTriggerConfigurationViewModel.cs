/*
 * Holds the trigger settings of one sensor as bindable properties and keeps the sensor's trigger
 * list in step with them. Assigning Sensor reads its cron or interval triggers into the properties
 * (LoadTrigger, FromCronList, FromInterval, DateFromCron) while write-back is blocked. After that,
 * every property change other than Description raises Description and calls ApplyTrigger.
 * ApplyTrigger replaces the sensor's triggers with one interval trigger or with one cron
 * expression per active check time. The description methods build readable text from the same
 * properties, collapsing runs of days into ranges.
 */
namespace Cysaren.ServerSentinel.SensorControls {
	using Cysaren.DataModel.Sensors;
	using Cysaren.ExtensionMethods;
	using Jam.Observables;
	using Cysaren.ServerSentinel.Sensors;
	using Jam.Utils;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Text;


	/// <summary>
	/// Only the time of day of the four check times is used. The second to fourth times count only
	/// while their IsXxxCheckTimeActive flag is set; the first always counts.
	/// </summary>
	public class SensorTriggerConfigurationViewModel : ObservableObject {
		private bool _isSecondCheckTimeActive = false;
		private bool _isThirdCheckTimeActive = false;
		private bool _isFourthCheckTimeActive = false;
		/// <summary>
		/// Set only while Sensor is being loaded, so the property changes made by LoadTrigger do
		/// not call ApplyTrigger and rewrite the triggers being read.
		/// </summary>
		private bool _blockTriggerApplying = false;
		private TriggerType _triggerType;
		private Sensor _sensor;
		/// <summary>
		/// Built once in the constructor, so a later change of CurrentCulture does not reorder it.
		/// </summary>
		private readonly IEnumerable<IDisplayNameValuePair<DayOfWeek>> _daysOfWeek;
		private DateTime _firstCheckTime = new DateTime(1970, 01, 01, 12, 0, 0);
		private DateTime _secondCheckTime = new DateTime(1970, 01, 01, 12, 0, 0);
		private DateTime _thirdCheckTime = new DateTime(1970, 01, 01, 12, 0, 0);
		private DateTime _fourthCheckTime = new DateTime(1970, 01, 01, 12, 0, 0);
		/// <summary>
		/// Together with _intervalUnit this gives the default interval of 10 minutes, the same
		/// value LoadTrigger uses when a sensor has no interval trigger.
		/// </summary>
		private decimal _intervalValue = 10;
		private IntervalTriggerTimeUnit _intervalUnit = IntervalTriggerTimeUnit.Minutes;


		/// <summary>
		/// The handler is attached only after the default WeekDays (Monday) and MonthDays (1) are
		/// set, so those assignments never reach ApplyTrigger.
		/// </summary>
		public SensorTriggerConfigurationViewModel() {
			this._daysOfWeek = GetDaysOfWeek();

			this.WeekDays = new List<DayOfWeek> {
				DayOfWeek.Monday
			};
			this.MonthDays = new List<int> {
				1
			};
			this.PropertyChanged += this.OnPropertyChanged;
		}


		/// <summary>
		/// Days of the week rotated to start at the culture's first day; WeekDays is sorted by
		/// position in this list.
		/// </summary>
		public IEnumerable<IDisplayNameValuePair<DayOfWeek>> DaysOfWeek {
			get { return this._daysOfWeek; }
		}

		/// <summary>
		/// Computed on each read; the PropertyChanged handler raises it after any other property
		/// changes.
		/// </summary>
		public string Description {
			get { return this.CreateDescription(); }
		}

		public DateTime FirstCheckTime {
			get { return this._firstCheckTime; }
			set {
				this._firstCheckTime = value;
				this.OnPropertyChanged(() => this.FirstCheckTime);
			}
		}

		public DateTime FourthCheckTime {
			get { return this._fourthCheckTime; }
			set {
				this._fourthCheckTime = value;
				this.OnPropertyChanged(() => this.FourthCheckTime);
			}
		}

		public IntervalTriggerTimeUnit IntervalUnit {
			get { return this._intervalUnit; }
			set {
				this._intervalUnit = value;
				this.OnPropertyChanged(() => this.IntervalUnit);
			}
		}

		public decimal IntervalValue {
			get { return this._intervalValue; }
			set {
				this._intervalValue = value;
				this.OnPropertyChanged(() => this.IntervalValue);
			}
		}

		/// <summary>
		/// True only when the sensor's LifetimeOperation is PullData; it can be set only by
		/// assigning Sensor.
		/// </summary>
		public bool IsEnabled {
			get { return this.GetValue(() => this.IsEnabled); }
			private set { this.SetValue(() => this.IsEnabled, value); }
		}

		public bool IsSecondCheckTimeActive {
			get { return this._isSecondCheckTimeActive; }
			set {
				this._isSecondCheckTimeActive = value;
				this.OnPropertyChanged(() => this.IsSecondCheckTimeActive);
			}
		}

		public bool IsThirdCheckTimeActive {
			get { return this._isThirdCheckTimeActive; }
			set {
				this._isThirdCheckTimeActive = value;
				this.OnPropertyChanged(() => this.IsThirdCheckTimeActive);
			}
		}

		public bool IsFourthCheckTimeActive {
			get { return this._isFourthCheckTimeActive; }
			set {
				this._isFourthCheckTimeActive = value;
				this.OnPropertyChanged(() => this.IsFourthCheckTimeActive);
			}
		}

		public IList<int> MonthDays {
			get { return this.GetValue(() => this.MonthDays); }
			// Stores an ascending copy, so {15, 1} becomes [1, 15]; null is stored as null.
			set { this.SetValue(() => this.MonthDays, value?.OrderBy(x => x).ToList()); }
		}

		public DateTime SecondCheckTime {
			get { return this._secondCheckTime; }
			set {
				this._secondCheckTime = value;
				this.OnPropertyChanged(() => this.SecondCheckTime);
			}
		}

		/// <summary>
		/// Assigning null only clears the field and leaves all other properties as they were.
		/// </summary>
		public Sensor Sensor {
			get { return this._sensor; }
			set {
				this._sensor = value;
				if (this._sensor == null) { return; }

				try {
					// Reset in finally, so an exception thrown while parsing a trigger does not
					// leave write-back blocked for good.
					this._blockTriggerApplying = true;

					this.IsEnabled = value.LifetimeOperation == LifetimeOperation.PullData;

					this.LoadTrigger();
				}
				finally {
					this._blockTriggerApplying = false;
				}
			}
		}

		public DateTime ThirdCheckTime {
			get { return this._thirdCheckTime; }
			set {
				this._thirdCheckTime = value;
				this.OnPropertyChanged(() => this.ThirdCheckTime);
			}
		}

		public TriggerType TriggerType {
			get { return this._triggerType; }
			set {
				this._triggerType = value;
				// Rules are rebuilt before the change is raised, so the validation that runs
				// already uses the new type. Daily adds no rules after the list is cleared.
				this.SetValidationRules(this._triggerType);
				this.OnPropertyChanged(() => this.TriggerType);
			}
		}

		public IList<DayOfWeek> WeekDays {
			get { return this.GetValue(() => this.WeekDays); }
			// Sorted by display position, not by enum value: with Monday as first day, [Sunday,
			// Monday] becomes [Monday, Sunday].
			set { this.SetValue(() => this.WeekDays, value?.OrderBy(this.GetDisplayIndex).ToList()); }
		}

		/// <summary>
		/// Clears and refills the sensor's Triggers collection in place. An unknown TriggerType
		/// leaves it empty.
		/// </summary>
		public void ApplyTrigger() {
			if (this._sensor == null) { return; }
			this._sensor.Triggers.Clear();

			switch (this._triggerType) {
				case TriggerType.Simple:
					var trigger = this.CreateSimpleTrigger();
					this._sensor.Triggers.Add(trigger);
					break;

				case TriggerType.Daily:
				case TriggerType.Weekly:
				case TriggerType.Monthly:
					var triggerList = this.CreateCronTrigger();
					foreach (var item in triggerList) {
						this._sensor.Triggers.Add(item);
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Turns numbers into ranges in list order. Runs of three or more consecutive values become
		/// one range; a pair becomes two single ranges. Example [1,2,3,5,7,8]: (1,3), (5,5), (7,7),
		/// (8,8). An empty list yields no ranges.
		/// </summary>
		private static IEnumerable<Range> TransformIntoRanges(List<int> list, bool isMonthCheck) {
			var ranges = new List<Range>();

			// Distinct returns a new list, so the sort below never changes the caller's list.
			var sublist = list.Distinct().ToList();
			list = sublist;
			// Weekdays are not sorted, so they keep their display order. Sunday (0) after Saturday
			// (6) therefore starts a new range.
			if (isMonthCheck) {
				list.Sort();
			}

			if (list.Count <= 1) { //only one element is always one range
				ranges.AddRange(list.Select(x => new Range(x, x)));

				return ranges;
			}

			// i always ends on the last value of the current run. j keeps its first value, and i++
			// at the end moves to the next run.
			var i = 0;
			while (i < list.Count) {
				var j = list[i];

				while (i < list.Count - 1 && list[i + 1] == list[i] + 1) { //if next number exist, move i forward
					i++;
				}

				if (j == list[i]) { //single value: single range
					ranges.Add(new Range(list[i], list[i]));
				}
				else if (j + 1 == list[i]) { //if only two values exist
					ranges.Add(new Range(j, j));
					ranges.Add(new Range(list[i], list[i]));
				}
				else {
					ranges.Add(new Range(j, list[i]));
				}
				i++;
			}

			return ranges;
		}

		/// <summary>
		/// Simple gets always-true rules for both day lists. Weekly and Monthly require a non-empty
		/// list for their own days only. Every property is then validated again under the new
		/// rules.
		/// </summary>
		private void SetValidationRules(TriggerType type) {
			this.ValidationRules.Clear();

			if (type == TriggerType.Simple) {
				this.ValidationRules.Add(() => this.WeekDays, _ => true, String.Empty, ValidationSeverity.Error);
				this.ValidationRules.Add(() => this.MonthDays, _ => true, String.Empty, ValidationSeverity.Error);
			}
			if (type == TriggerType.Weekly) {
				this.ValidationRules.Add(() => this.WeekDays, _ => _ != null && !_.IsEmpty(), SensorTriggerConfigurationViewResources.Message_NoWeekdayGiven, ValidationSeverity.Error);
				this.ValidationRules.Add(() => this.MonthDays, _ => true, String.Empty, ValidationSeverity.Error);
			}
			if (type == TriggerType.Monthly) {
				this.ValidationRules.Add(() => this.MonthDays, _ => _ != null && !_.IsEmpty(), SensorTriggerConfigurationViewResources.Message_NoMonthdayGiven, ValidationSeverity.Error);
				this.ValidationRules.Add(() => this.WeekDays, _ => true, String.Empty, ValidationSeverity.Error);
			}
			this.ValidateAllProperties();
		}

		/// <summary>
		/// Produces one cron trigger for the first check time, plus one for each active additional
		/// time, in slot order.
		/// </summary>
		private List<CronTrigger> CreateCronTrigger() {
			CronTrigger cron;
			var triggers = new List<CronTrigger>();

			//first trigger
			cron = CronFromDate(this.FirstCheckTime);
			triggers.Add(cron);

			//second trigger
			if (this.IsSecondCheckTimeActive) {
				cron = CronFromDate(this.SecondCheckTime);
				triggers.Add(cron);
			}

			//third trigger
			if (this.IsThirdCheckTimeActive) {
				cron = CronFromDate(this.ThirdCheckTime);
				triggers.Add(cron);
			}

			//fourth trigger
			if (this.IsFourthCheckTimeActive) {
				cron = CronFromDate(this.FourthCheckTime);
				triggers.Add(cron);
			}

			// Distinct relies on CronTrigger's own equality to drop repeated expressions.
			return triggers.Distinct().ToList(); //return distinct triggers
		}

		/// <summary>
		/// Creates a CronTrigger out of the given Date and Instance-based Informations
		/// </summary>
		/// <param name="date">The date the trigger is to be created for</param>
		private CronTrigger CronFromDate(DateTime date) {
			// Builds "sec min hour day-of-month month day-of-week". At 08:30:00, Daily gives "0 30
			// 8 * * ?". Weekly with Monday and Friday gives "0 30 8 ? * 2,6". Monthly with days 1
			// and 15 gives "0 30 8 1,15 * ?".
			var sb = new StringBuilder();


			//Seconds
			sb.Append(date.Second);
			sb.Append(" ");
			//Minutes
			sb.Append(date.Minute);
			sb.Append(" ");
			//Hours
			sb.Append(date.Hour);
			sb.Append(" ");
			//Month-day
			if (this.TriggerType == TriggerType.Monthly) {
				sb.Append(string.Join(",", this.MonthDays));
			}
			else if (this.TriggerType == TriggerType.Weekly) {
				sb.Append("?");
			}
			else {
				sb.Append("*");
			}
			sb.Append(" ");
			//months
			sb.Append("*");
			sb.Append(" ");
			//Weekdays
			if (this.TriggerType == TriggerType.Weekly) {
				// DayOfWeek counts Sunday as 0, so adding 1 gives Sunday=1 through Saturday=7.
				// DateFromCron subtracts 1 when reading.
				sb.Append(string.Join(",", this.WeekDays.Select(x => (int)x + 1)));
			}
			else {
				//There is NO day of week in Daily and Monthly, so set to ?
				sb.Append("?");
			}


			return new CronTrigger(sb.ToString());
		}

		/// <summary>
		/// Rotates the enum order so the list starts at the culture's first day.
		/// </summary>
		private static IEnumerable<IDisplayNameValuePair<DayOfWeek>> GetDaysOfWeek() {
			var dayValues = Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>().ToList();

			//Checks which is the first day in CultureInfo and orders description accordingly 
			var firstDay = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
			var index = dayValues.IndexOf(firstDay);
			var days = new DayOfWeek[7];

			// With Monday as first day (index 1), values 1 to 6 fill slots 0 to 5 and Sunday fills
			// slot 6.
			dayValues.CopyTo(index, days, 0, dayValues.Count - index);
			dayValues.CopyTo(0, days, dayValues.Count - index, index);

			return days
				.Select(x => new DisplayNameValuePair<DayOfWeek>(x, x.GetDisplayName()))
				.ToList();
		}

		/// <summary>
		/// Event collector sensors always get the fixed event-based text, whatever the trigger
		/// settings. Otherwise it matches CreateShortDescription.
		/// </summary>
		public string CreateDescription() {
			if (this.Sensor != null && this.Sensor.LifetimeOperation == LifetimeOperation.EventCollector) {
				return SensorTriggerConfigurationViewResources.Description_EventBased;
			}

			switch (this.TriggerType) {
				case TriggerType.Simple:
					return SensorTriggerConfigurationViewResources.Description_Simple.FormatString(this.IntervalValue, this.IntervalUnit.GetDisplayName());

				case TriggerType.Daily: {
						var time = this.CreateTimeDescription();
						return SensorTriggerConfigurationViewResources.Description_Daily.FormatString(time);
					}

				case TriggerType.Weekly: {
						var time = this.CreateTimeDescription();
						var dayOfWeek = this.CreateDayOfWeekDescription();
						return SensorTriggerConfigurationViewResources.Description_Weekly.FormatString(dayOfWeek, time);
					}
				case TriggerType.Monthly: {
						var time = this.CreateTimeDescription();
						var dayOfMonth = this.CreateDayOfMonthDescription();
						return SensorTriggerConfigurationViewResources.Description_Monthly.FormatString(dayOfMonth, time);
					}

				default:
					throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "TriggerType \"{0}\" not recognized.", this._triggerType));
			}
		}

		/// <summary>
		/// Same text as CreateDescription but without the event-collector case, so it always
		/// describes the configured trigger type.
		/// </summary>
		public string CreateShortDescription() {
			switch (this.TriggerType) {
				case TriggerType.Simple:
					return SensorTriggerConfigurationViewResources.Description_Simple.FormatString(this.IntervalValue, this.IntervalUnit.GetDisplayName());

				case TriggerType.Daily: {
						var time = this.CreateTimeDescription();
						return SensorTriggerConfigurationViewResources.Description_Daily.FormatString(time);
					}

				case TriggerType.Weekly: {
						var time = this.CreateTimeDescription();
						var dayOfWeek = this.CreateDayOfWeekDescription();
						return SensorTriggerConfigurationViewResources.Description_Weekly.FormatString(dayOfWeek, time);
					}
				case TriggerType.Monthly: {
						var time = this.CreateTimeDescription();
						var dayOfMonth = this.CreateDayOfMonthDescription();
						return SensorTriggerConfigurationViewResources.Description_Monthly.FormatString(dayOfMonth, time);
					}

				default:
					throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "TriggerType \"{0}\" not recognized.", this._triggerType));
			}
		}

		/// <summary>
		/// The HashSet removes equal times, so a second slot set to the same time as the first is
		/// not named twice.
		/// </summary>
		private string CreateTimeDescription() {
			var times = new HashSet<DateTime>();

			//First trigger is always set
			times.Add(this.FirstCheckTime);

			if (this.IsSecondCheckTimeActive) { times.Add(this.SecondCheckTime); }
			if (this.IsThirdCheckTimeActive) { times.Add(this.ThirdCheckTime); }
			if (this.IsFourthCheckTimeActive) { times.Add(this.FourthCheckTime); }

			// Times are formatted with the current culture's short time pattern and joined with
			// the localized word for "and".
			return times.ToString(x => x.ToShortTimeString(), String.Empty, " " + SensorTriggerConfigurationViewResources.and + " ");
		}

		private string CreateDayOfMonthDescription() {
			if (this.MonthDays == null) { return SensorTriggerConfigurationViewResources.Noninformation_NoMonthSelected; }

			// Days 1, 2, 3 and 10 read as "1-3." and "10." joined with the localized "and".
			var monthDaysAsRanges = TransformIntoRanges(this.MonthDays.ToList(), true);
			var monthDesc = monthDaysAsRanges.Select(a => a.Start == a.End ?
				String.Format(CultureInfo.InvariantCulture, "{0}.", a.Start) :
				String.Format(CultureInfo.InvariantCulture, "{0}-{1}.", a.Start, a.End));

			return monthDesc.ToString(x => x, String.Empty, " " + SensorTriggerConfigurationViewResources.and + " ");
		}

		private string CreateDayOfWeekDescription() {
			if (this.WeekDays == null) { return SensorTriggerConfigurationViewResources.Noninformation_NoWeekdaySelected; }

			// Cast to int uses DayOfWeek values (Sunday=0), so only days adjacent in that
			// numbering can form a range.
			var weekDaysAsRanges = TransformIntoRanges(this.WeekDays.Cast<int>().ToList(), false);
			var weekDayDesc = weekDaysAsRanges.Select(a =>
				a.Start == a.End ? String.Format(CultureInfo.InvariantCulture, "{0}", ((DayOfWeek)a.Start).GetDisplayName()) :
				String.Format(CultureInfo.InvariantCulture, "{0}-{1}", ((DayOfWeek)a.Start).GetDisplayName(), ((DayOfWeek)a.End).GetDisplayName())
			);

			return weekDayDesc.ToString(x => x, String.Empty, " " + SensorTriggerConfigurationViewResources.and + " ");
		}

		/// <summary>
		/// The decimal value is converted to double for TimeSpan, so 1.5 Hours becomes 90 minutes.
		/// </summary>
		private IntervalTrigger CreateSimpleTrigger() {
			switch (this.IntervalUnit) {
				case IntervalTriggerTimeUnit.Seconds:
					return new IntervalTrigger(TimeSpan.FromSeconds((double)this.IntervalValue));

				case IntervalTriggerTimeUnit.Minutes:
					return new IntervalTrigger(TimeSpan.FromMinutes((double)this.IntervalValue));

				case IntervalTriggerTimeUnit.Hours:
					return new IntervalTrigger(TimeSpan.FromHours((double)this.IntervalValue));

				case IntervalTriggerTimeUnit.Days:
					return new IntervalTrigger(TimeSpan.FromDays((double)this.IntervalValue));

				default:
					throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "IntervalTriggerTimeUnit \"{0}\" not recognized.", this.IntervalUnit));
			}
		}

		/// <summary>
		/// Reads only hour (field 2) and minute (field 1); seconds are dropped. An expression with
		/// fewer than six space-separated fields makes the indexing throw. Setting TriggerType here
		/// also runs SetValidationRules.
		/// </summary>
		private DateTime DateFromCron(CronTrigger trigger) {
			var cronclauses = trigger.CronExpression.Split(new[] { ' ' });
			int minutes;

			var hours = int.Parse(cronclauses[2], CultureInfo.InvariantCulture);
			minutes = int.Parse(cronclauses[1], CultureInfo.InvariantCulture);
			var date = new DateTime(1970, 1, 1, hours, minutes, 0);

			// "*" in day-of-month means Daily. Any value other than "?" means Monthly, and the
			// value is read as a comma list of days. "?" leaves the type as it was.
			if (cronclauses[3].Equals("*")) {
				// Daily trigger.
				this.TriggerType = TriggerType.Daily;
			}
			else if (!cronclauses[3].Equals("?")) {
				// Monthly trigger.
				this.TriggerType = TriggerType.Monthly;
				//List of monthdays
				this.MonthDays = cronclauses[3].Split(new[] { ',' }).Select(int.Parse).ToList();
			}

			// Checked after day-of-month, so a day-of-week list always wins and sets Weekly. "0 30
			// 8 ? * 2,6" gives Weekly with Monday and Friday.
			if (!cronclauses[5].Equals("?")) {
				// Weekly trigger.
				this.TriggerType = TriggerType.Weekly;
				// Reverses the +1 from CronFromDate: 1 becomes Sunday, 7 becomes Saturday.
				this.WeekDays = cronclauses[5].Split(new[] { ',' }).Select(x => (DayOfWeek)(int.Parse(x, CultureInfo.InvariantCulture) - 1)).ToList();
			}

			return date;
		}

		/// <summary>
		/// Changes to a Sensor Instance will be evaluated here to pass to the TriggerType
		/// </summary>
		private void LoadTrigger() {
			//List of cron triggers
			var cronList = this.Sensor.Triggers.OfType<CronTrigger>().ToList();

			//Cron triggers exists?
			if (cronList.Any(_ => _.IsValid())) {
				// The whole cron list is passed on as soon as one entry is valid, including any
				// invalid entries.
				this.FromCronList(cronList);
				return;
			}

			//Interval triggers exists
			var intervalTrigger = this.Sensor.Triggers.OfType<IntervalTrigger>().FirstOrDefault();
			//If interval trigger does not exist: Create
			intervalTrigger = intervalTrigger ?? new IntervalTrigger(TimeSpan.FromMinutes(10));

			// Cron triggers take precedence, so an interval trigger is used only when no valid
			// cron trigger exists.
			this.FromInterval(intervalTrigger);
		}

		/// <summary>
		/// Handles the processing of a list of cron triggers
		/// </summary>
		/// <param name="cronList">List of CronEntries.</param>
		private void FromCronList(IEnumerable<CronTrigger> cronList) {
			// Flags are reset first so slots from a previously loaded sensor do not stay active.
			// Each parsed entry sets TriggerType again, so the last parsed entry decides it.
			var cronArray = cronList.ToArray();

			this.IsSecondCheckTimeActive = false;
			this.IsThirdCheckTimeActive = false;
			this.IsFourthCheckTimeActive = false;

			// The first entry is parsed without checking IsValid. Later slots are filled only when
			// their entry is valid; a fifth entry or beyond is ignored.
			this.FirstCheckTime = this.DateFromCron(cronArray[0]);

			if (cronArray.Length >= 2) {
				//set to second value
				if (cronArray[1].IsValid()) {
					this.SecondCheckTime = this.DateFromCron(cronArray[1]);
					this.IsSecondCheckTimeActive = true;
				}
			}

			if (cronArray.Length >= 3) {
				//set to third value
				if (cronArray[2].IsValid()) {
					this.ThirdCheckTime = this.DateFromCron(cronArray[2]);
					this.IsThirdCheckTimeActive = true;
				}
			}

			if (cronArray.Length < 4) {
				return;
			}

			if (!cronArray[3].IsValid()) {
				return;
			}

			this.FourthCheckTime = this.DateFromCron(cronArray[3]);
			this.IsFourthCheckTimeActive = true;
		}

		/// <summary>
		/// Handles the processing of interval triggers
		/// </summary>
		/// <param name="interval">Interval to be set.</param>
		private void FromInterval(IntervalTrigger interval) {
			// Picks the largest unit that gives a whole number: 2 hours reads as 2 Hours; 90
			// minutes (1.5 hours) reads as 90 Minutes; anything else falls through to seconds.
			this.TriggerType = TriggerType.Simple;

			//Order is days -> hours -> minutes -> seconds
			if (!interval.Interval.TotalDays.HasFraction()) {
				this.IntervalValue = (decimal)interval.Interval.TotalDays;
				this.IntervalUnit = IntervalTriggerTimeUnit.Days;
				return;
			}

			if (!interval.Interval.TotalHours.HasFraction()) {
				this.IntervalValue = (decimal)interval.Interval.TotalHours;
				this.IntervalUnit = IntervalTriggerTimeUnit.Hours;
				return;
			}

			if (!interval.Interval.TotalMinutes.HasFraction()) {
				this.IntervalValue = (decimal)interval.Interval.TotalMinutes;
				this.IntervalUnit = IntervalTriggerTimeUnit.Minutes;
				return;
			}

			this.IntervalValue = (decimal)interval.Interval.TotalSeconds;
			this.IntervalUnit = IntervalTriggerTimeUnit.Seconds;
		}

		/// <summary>
		/// Returns -1 for a day not in DaysOfWeek, which sorts such a day first.
		/// </summary>
		private int GetDisplayIndex(DayOfWeek weekDay) {
			return this.DaysOfWeek.ToList().FindIndex(_ => _.Value == weekDay);
		}

		/// <summary>
		/// Handles this object's own PropertyChanged event, so every setter above reaches this
		/// handler.
		/// </summary>
		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			// Without this return, raising Description below would call this handler again without
			// end.
			if (e.PropertyName == StaticPropertyNames.SensorTriggerConfigurationViewModel.Description) { return; }

			this.OnPropertyChanged(() => this.Description);

			// Description is still raised during loading so bound text updates; only the
			// write-back to the sensor is skipped.
			if (this._blockTriggerApplying) { return; }

			this.ApplyTrigger();
		}
	}
}
