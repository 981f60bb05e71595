using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using NHibernate.Collection.Observable;
using NHibernate.Mapping.Attributes;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Time;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using Jam.TemplateEngine;

using Action = Cysaren.ServerSentinel.Actions.Action;


namespace Cysaren.ServerSentinel.Conditions
{
   // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
   using Resources = Cysaren.ServerSentinel.Properties.Resources;

   [Class(Table="Conditions", Polymorphism=PolymorphismType.Explicit)]
   [DataContract]
   public class Condition : IActivatable , IIdentifiable , INotifyPropertyChanged , IDescriptive
   {
      #region Constants

      protected const string cConditionNameIcon = @"a16";
      protected const string cConditionOperatorIcon = @"lesser16";
      protected const string cConditionValueIcon = @"four16";
      protected const string cConditionGroup = @"TemplateEngine_Group_Condition";
      public const string cConditionMatchedTemplate = @"[$ConditionMatched$]";
      public const string cMatchConditioVaribale = cConditionMatchedTemplate;

      private const string cPropertyAssociatedActions = @"AssociatedActions";
      private const string cPropertyActive = @"Active";
      private const string cPropertyName = @"Name";
      private const string cPropertyTemplateName = @"ConditionName";
      private const string cPropertyConditionMatched = @"ConditionMatched";
      private const string cPropertyDescription = @"Description";
      private const string cPropertyConsecutiveMatches = @"ConsecutiveMatches";
      private const string cPropertyMatchedConsecutively = @"MatchedConsecutively";

      #endregion

      #region Fields

      private long cId = -1;

      private readonly NotifyCollectionChangedEventHandler m_AssociatedActionsCollectionChangedEventHandler;

      private IList<Action>     m_AssociatedActions;

      #endregion

      #region Constructors

      /// <summary>
      /// Default constructor
      /// </summary>
      public Condition()
      {
         this.m_AssociatedActionsCollectionChangedEventHandler = this.OnAssociatedActionsCollectionChanged;
      }

      #endregion

      #region Events

      #region Event handlers

      protected internal virtual void OnAssociatedActionsCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pArgs)
      {
         this.m_AssociatedActionGuids.Clear();
         this.OnPropertyChanged(Condition.cPropertyAssociatedActions);
      }

      #region OnAssociatedActions

      protected internal virtual void AssociatedActionsClear()
      {
         this.AssociatedActions = null;
      }

      #endregion

      #endregion

      #endregion

      #region Public properties

      #region Interface

      [XmlIgnore ,
       Visibility(Visibility.None) ,
       TemplateEngineSource(cPropertyConditionMatched, cConditionGroup, "lesser16") ,
       TemplateEngineToolStripIcon(cConditionNameIcon)]
      public virtual string ConditionMatched
      {
         get { return cConditionMatchedTemplate; }
      }

      #region Interface: IIdentifiable

      [XmlIgnore ,
       Id(0 , Name=@"Id" , Column=@"Id" , Type=@"Int64" , UnsavedValue=@"-1") ,
       Generator(1 , Class=@"native")
      ]
      [Browsable(false)]
      public virtual long Id
      {
         get
         {
            return this.cId;
         }
         set
         {
            this.cId = value;
         }
      }

      #endregion

      #endregion

      [Browsable(false)]
      [List(0,Name = @"AssociatedActions",
         Table = @"MM_Condition_Action",
         Lazy = CollectionLazy.Extra,
         CollectionTypeType = typeof(ObservableListType<Action>))]
      [Key(1, Column = @"Id_Condition")]
      [Index(2, Column = @"Order_Index")]
      [ManyToMany(3, Column = @"Id_Action", ClassType = typeof(Action))]
      [XmlIgnore]
      public virtual IList<Action> AssociatedActions
      {
         get
         {
            // A list is created on first access and hooked up before it is stored. This way no
            // edit can happen unobserved.
            if (this.m_AssociatedActions == null)
            {
               ObservableCollection<Action> l_list = new ObservableCollection<Action>();

               // After creating the list - and before making it available we are registering it with the event
               l_list.CollectionChanged += this.m_AssociatedActionsCollectionChangedEventHandler;

               this.m_AssociatedActions = l_list;
            }

            return this.m_AssociatedActions;
         }
         set
         {
            // Assigning the same list does nothing and raises no change notification.
            if (this.m_AssociatedActions == value)
            {
               return;
            }

            // The handler is detached from the old list first. Otherwise edits to a discarded list
            // would still raise AssociatedActions changes.
            if (this.m_AssociatedActions != null)
            {
               if (this.m_AssociatedActions is INotifyCollectionChanged)
               {
                  ((INotifyCollectionChanged)this.m_AssociatedActions).CollectionChanged -= this.m_AssociatedActionsCollectionChangedEventHandler;
               }
            }

            this.m_AssociatedActions = value;
            // The cached guids are cleared so the next read of AssociatedActionGuids rebuilds them
            // from the new list.
            this.m_AssociatedActionGuids.Clear();

            if (this.m_AssociatedActions != null)
            {
               if (this.m_AssociatedActions is INotifyCollectionChanged)
               {
                  ((INotifyCollectionChanged)this.m_AssociatedActions).CollectionChanged += this.m_AssociatedActionsCollectionChangedEventHandler;
               }
               else
               {
                  Condition.cLogger.WarnFormat("Could not register AssociatedActions: {0} , the list is probably replaced with a list that doesn't demand any change-notification (collection not implementing INotifyCollectionChanged)" , this.m_AssociatedActions);
               }
            }

            this.OnPropertyChanged(Condition.cPropertyAssociatedActions);
         }
      }

      [XmlArray(@"Actions")]
      [XmlArrayItem(@"Action")]
      public virtual List<Guid> AssociatedActionGuids
      {
         get
         {
            // The guid list is filled lazily, only while it is empty. Any change to
            // AssociatedActions clears it, so the next read rebuilds it. An empty action list is
            // queried again on every read.
            if (this.m_AssociatedActionGuids.IsEmpty())
            {
               this.m_AssociatedActionGuids.AddRange(this.AssociatedActions.Select(pAction => pAction.Guid));
            }

            return this.m_AssociatedActionGuids;
         }
      }


      /// <summary>
      /// Gets or sets the input data filter.
      /// </summary>
      /// <value>The input data filter.</value>
      [PropertyAttribute(TypeType = typeof(CriterionUserType)) ,
       XmlElement(Type = typeof(XmlCriterion))]
      public virtual Criterion Criterion {get;set;}

   
      /// <summary>
      /// A descriptive name of the condition
      /// </summary>
      [CategoryAttribute(@"1 Condition"),
       DescriptionAttribute(@"A descriptive name of the condition") ,
       TemplateEngineSource(cPropertyTemplateName, cConditionGroup, cConditionOperatorIcon) ,
       TemplateEngineToolStripIcon(cConditionNameIcon)]
      [XmlIgnore]
      public virtual string Name
      {
         get
         {
            string l_name = this.NameInternal;
            // The stored name may carry '$' markers, and they are stripped from both ends for
            // display.
            return null == l_name
               ? null
               : l_name.Trim(new[] {'$'});
         }
         set
         {
            this.NameInternal = value;
         }
      }

      [DataMember ,
       PropertyAttribute(Length = 255 , Column = @"Name") ,
       XmlElement(ElementName=@"Name")
      ]
      public virtual string NameInternal
      {
         get
         {
            return this.m_InternalName;
         }
         set
         {
            // The name is truncated to 255 characters to match the column Length. Longer input is
            // cut silently rather than rejected.
            this.m_InternalName = value.Truncate(255);
            this.OnPropertyChanged(Condition.cPropertyName);
         }
      }

      /// <summary>
      /// A descriptive tag of the condition used as a generic
      /// indicator if it is summoned from code.
      /// </summary>
      [CategoryAttribute(@"1 Condition"),
       DescriptionAttribute(@"A short description of up to 100 characters") ,
       PropertyAttribute(Length = 100)]
      [DataMember]
      public virtual string Description
      {
         get
         {
            return this.m_Description;
         }
         set
         {
            // The description is truncated to 100 characters to match the column Length.
            this.m_Description = value.Truncate(100);
            this.OnPropertyChanged(Condition.cPropertyDescription);
         }
      }

      /// <summary>
      /// Condition will be evaluated only if Active = true.
      /// </summary>
      [CategoryAttribute(@"1 Condition") ,
       DescriptionAttribute(@"If true the condition is currently active (the default)") ,
       PropertyAttribute(Column = @"IsActive") ,
       DefaultValue(true)]
      public virtual bool Active
      {
         get
         {
            return this.m_Active;
         }
         set
         {
            if (this.m_Active == value)
            {
               return;
            }

            this.m_Active = value;
            this.OnPropertyChanged(Condition.cPropertyActive);
         }
      }

      [DescriptionAttribute(@"If this property is set to true, the condition always evaluates to true if met, if this property is set to false ") ,
       PropertyAttribute(Column = @"Inverted") ,
       DefaultValue(-1) ,
       Browsable(false)]
      public virtual int ConsecutiveMatches
      {
         get
         {
            return this.m_ConsecutiveMatches;
         }
         set
         {
            if (this.m_ConsecutiveMatches == value)
            {
               return;
            }

            this.m_ConsecutiveMatches = value;
            this.OnPropertyChanged(Condition.cPropertyConsecutiveMatches);
         }
      }

      private ConditionEvaluationEnum ConditionEvaluationType
      {
         get
         {
            // ConsecutiveMatches is cast directly to the enum, so the same number selects both the
            // mode and the window size.
            return (ConditionEvaluationEnum)this.ConsecutiveMatches;
         }
      }




      [DescriptionAttribute(@"If this property is set to true, the condition always evaluates to true if met, if this property is set to false ") ,
       PropertyAttribute,
       DefaultValue(0)]
      [TemplateEngineSource(@"MatchedConsecutively" , cConditionGroup , cConditionOperatorIcon) ,
       TemplateEngineToolStripIcon(cConditionNameIcon)]
      [Browsable(false)]
      [XmlIgnore]
      public virtual int MatchedConsecutively
      {
         get
         {
            return this.m_MatchedConsecutively;
         }
         set
         {
            this.m_MatchedConsecutively = value;
         }
      }

      /// <summary>
      /// Gets or sets the exclusion time.
      /// </summary>
      /// <value>The exclusion time.</value>
      [CategoryAttribute(@"1 Condition") ,
       ManyToOne(0, Name = @"ExclusionTimes" , ClassType = typeof(ExclusionTimes) , Cascade = @"save-update, replicate" , Lazy = Laziness.Proxy) ,
       Visibility(Visibility.None) ,
       Browsable(false)
      ]
      public virtual ExclusionTimes ExclusionTimes
      {
         get
         {
            return this.m_ExclusionTimes;
         }
         set
         {
            this.m_ExclusionTimes = value;
         }
      }

      public static string DefaultConditionDescription
      {
         get { return Resources.Condition_DefaultDescription; }
      }
      #endregion


      #region Public static properties

      public static string LastValueVariable
      {
         get { return cConditionVaribaleLastValue; }
      }
      #endregion

      #region Public methods

      #region Single   -   you add it like something

      public virtual bool IsWithinExcludedTime(DateTime pDateTime)
      {
         ExclusionTimes l_exclusionTimes = this.ExclusionTimes;

         if (l_exclusionTimes == null)
         {
            return false;
         }

         // With no exclusion times set, no time is ever excluded.
         return l_exclusionTimes.IsWithinExcludedTime(pDateTime);
      }


      /// <summary>
      /// The action is for this condition to determine if an action is required.
      /// </summary>
      /// <param name="pSensor">The sensor.</param>
      /// <param name="pConditionEventArgs"></param>
      /// <returns><c>true</c> if action is required; otherwise, <c>false</c>.</returns>
      /// <exception cref="ArgumentNullException">
      /// Thrown when the argument pSensor is null
      /// </exception>
      /// <seealso cref="ActionRequiredInternal"/>
      public virtual bool ActionRequired(Sensor pSensor , ConditionEventArgs pConditionEventArgs)
      {
         // What is the data to evaluate
         List<SensorData> l_sensorDatas = null;

         if (pSensor == null)
         {
            throw new ArgumentNullException("pSensor");
         }

         // The direct match is computed first and is the fallback result. It is only replaced
         // below for the state, previous-occurrence and minimum-consecutive modes.
         bool l_evaluation = this.ActionRequired(pSensor , pSensor.SensorData);
         bool? l_result = null;

         // Sensors carrying SensorEditorAttribute decide through PropertyChangedEvaluation. A
         // non-null result from it returns at once, so no consecutive counting happens for them.
         if (pSensor.GetType().IsAttributeDefined<SensorEditorAttribute>(true))
         {
            // m_LastValue is an object, but PropertyChangedEvaluation works on its string form.
            // What it writes back through the ref parameter replaces the stored value as a string.
            string l_lastValue = (this.m_LastValue == null) ? null : this.m_LastValue.ToString();
            l_result = this.PropertyChangedEvaluation(pSensor , ref l_lastValue);
            this.m_LastValue = l_lastValue;
         }
         else if (this.Criterion is BinaryCriterion)
         {
            BinaryCriterion l_binaryCond = (BinaryCriterion)this.Criterion;
            if (l_binaryCond.RightOperand is VariableOperand)
            {
               string l_propertyName = Condition.GetPropertyOperand(this.Criterion).PropertyName;

               // On the first evaluation there is no previous reading in memory. It is seeded from
               // the newest persisted datum so the comparison has something to compare with.
               if (null == this.m_LastValue)
               {
                  // Get the latest value available, if it exists
                  try
                  {
                     using (ISynchronizeSession l_sync = WatchConfig.Instance.SessionAccess.Lock) 
                     {
                        using (var l_session = WatchConfig.Instance.SessionFactory.OpenSession())
                        using (var l_tx = l_session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                           SensorData l_sensorData = pSensor.GetLastPersistedSensorData(l_session , 1).FirstOrDefault();
                           if (null == l_sensorData)
                           {
                              // No result available yet
                              return false;
                           }

                           // This reads the property named by the left operand through reflection.
                           // A property missing from the concrete data type throws here and is
                           // caught below as a store failure.
                           this.m_LastValue = l_sensorData.GetType().GetProperty(l_propertyName).
                                                           GetValue(l_sensorData);
                        }
                     }
                  }
                  catch (Exception l_e)
                  {
                     Condition.cLogger.Error("Unable to get the latest datum from the data store." , l_e);
                     return false;
                  }
               }

               // IsMatch resolves the variable operand through GetLastValue, which only knows
               // LastValueVariable. Any other variable name resolves to null.
               l_result = this.Criterion.IsMatch(pSensor.SensorData , this.GetLastValue);

               // Save the last value for next time
               this.m_LastValue = pSensor.SensorData.GetType().GetProperty(l_propertyName).
                                          GetValue(pSensor.SensorData);
            }
         }

         if (l_result.HasValue)
         {
            return l_result.Value;
         }

         
         // Without consecutive evaluation the direct evaluation decides
         if (this.ConditionEvaluationType == ConditionEvaluationEnum.PerformAlways
             || pConditionEventArgs.AlwaysEvaluate)
         {
            return this.ActionRequired(pSensor, pSensor.SensorData);
         }

         int l_matchSize = 0;

         // ConsecutiveMatches holds both the evaluation mode and the count. Values below -1 give a
         // window of -1 - value, so -4 gives 3. Otherwise the window is 1 + value, so 2 gives 3
         // and the default -1 gives 0.
         if (this.ConsecutiveMatches < -1)
         {
            // Include the current items - the number of occurrences is a negative
            // value that doesn't include the current value.
            l_matchSize = -1 - this.ConsecutiveMatches;
         }
         else
         {
            // Include the current items - include the current event being tested
            l_matchSize = 1 + this.ConsecutiveMatches;
         }

         // The evaluation modes are ordered by their numeric value. Every mode up to
         // PerformWithStateCondition counts matches in memory, and the modes above it read
         // persisted history.
         if ((int)this.ConditionEvaluationType <= (int)ConditionEvaluationEnum.PerformOnce)
         {
            l_evaluation = this.EvaluateCurrentMatchState(pSensor, l_matchSize);
         }

         if (this.ConditionEvaluationType == ConditionEvaluationEnum.PerformNegotiateCondition)
         {
            // l_sensorDatas is always null at this point. GetLastPersistedSensorData therefore
            // always reads from the store.
            l_evaluation = EvaluateAgainstPreviousOccurrences(pSensor, l_sensorDatas, l_matchSize);
         }
         else if (this.ConditionEvaluationType == ConditionEvaluationEnum.PerformMinimumConsecutively)
         {
            l_evaluation = EvaluateMinimumConsecutively(pSensor, l_sensorDatas, l_matchSize);
         }
         
         return l_evaluation;
      }

      /// <summary>
      /// When pSensorDatas is null, up to pMatchSize rows are read from the store. If the read
      /// fails, the null is returned unchanged. A list that is passed in is copied and cut from the
      /// end down to pMatchSize items. When it is already short enough, the loop count is zero or
      /// negative and nothing is removed.
      /// </summary>
      private static List<SensorData> GetLastPersistedSensorData(Sensor pSensor, List<SensorData> pSensorDatas, int pMatchSize)
      {
         if (pSensorDatas == null)
         {
            try
            {
               using (ISynchronizeSession l_sync = WatchConfig.Instance.SessionAccess.Lock) 
               {
                  using (var l_session = WatchConfig.Instance.SessionFactory.OpenSession())
                  {
                     using (var l_tx = l_session.BeginTransaction(IsolationLevel.ReadCommitted))
                     {
                        // This only retrieves from persistence the items necessary to make the evaluation
                        pSensorDatas = pSensor.GetLastPersistedSensorData(l_session , pMatchSize);

                        // evaluation performed read-only
                        l_session.Transaction.Commit();
                     }

                     l_session.Close();
                  }
               }
            }
            catch
            {
               // Ignore the exception of not being able to read the persisted data
            }

            return pSensorDatas;
         }

         pSensorDatas = new List<SensorData>(pSensorDatas);


         // Remove the surplus items at the end
         int l_numberOfRowsToDelete = pSensorDatas.Count - pMatchSize;

         for (int i = 0 ; i < l_numberOfRowsToDelete ; i++)
         {
            pSensorDatas.RemoveAt(pSensorDatas.Count - 1);
         }

         return pSensorDatas;
      }


      /// <summary>
      /// The in-memory counter rises by one on each match and drops to 0 on a miss. It reports true
      /// only on the exact call where the counter equals pMatchSize. With a window of 3 that is the
      /// third match in a row, and further matches report false until a miss resets the counter. A
      /// window of 0 can never be reached after a match.
      /// </summary>
      private bool EvaluateCurrentMatchState( Sensor pSensor, int pMatchSize)
      {
         bool l_match = this.ActionRequired(pSensor, pSensor.SensorData);

         if (l_match)
         {
            int l_oldMatchedCount = this.MatchedConsecutively;

            // We already include the current value
            this.MatchedConsecutively = l_oldMatchedCount + 1;
         }
         else
         {
            this.MatchedConsecutively = 0;
         }

         if (this.MatchedConsecutively == pMatchSize)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// This reports true only when the current reading does not match but the newest persisted
      /// reading does. That catches the transition out of the matched state. Without stored history
      /// it reports false.
      /// </summary>
      private bool EvaluateAgainstPreviousOccurrences(Sensor pSensor, List<SensorData> pSensorDatas, int pMatchSize)
      {
         bool l_match = this.ActionRequired(pSensor, pSensor.SensorData);

         pSensorDatas = GetLastPersistedSensorData(pSensor,pSensorDatas, pMatchSize);

         if (// Without persisted data there is nothing to compare with - we should default to not taking action
            pSensorDatas == null
            || pSensorDatas.Count < 1
            // the data that initiated the condition must not match
            || l_match)
         {
            return false;
         }

         // the earlier sample decides
         return this.ActionRequired(pSensor, pSensorDatas.First());
      }

      /// <summary>
      /// The current reading must match. When history exists, the result is true if at least one
      /// stored sample in the window fails to match. When no history exists, the current match
      /// decides on its own.
      /// </summary>
      private bool EvaluateMinimumConsecutively(Sensor pSensor, List<SensorData> pSensorDatas, int pMatchSize)
      {
         // the triggering event should be true
         bool l_match = this.ActionRequired(pSensor, pSensor.SensorData);

         if (!l_match)
         {
            return false;
         }

         pSensorDatas = GetLastPersistedSensorData(pSensor, pSensorDatas, pMatchSize);

         // A failed store read leaves the list null, and then the current match decides.
         if (pSensorDatas != null && pSensorDatas.Count > 0)
         {
            // Evaluate over all known samples
            l_match = false;

            foreach (SensorData p in pSensorDatas)
            {
               bool l_sampleCondEvaluation = this.ActionRequired(pSensor, p);
               l_match |= !l_sampleCondEvaluation;
            }
         }

         return l_match;
      }




      /// <summary>
      /// Query the var if any action is required.
      /// </summary>
      /// <param name="pSensor">The sensor.</param>
      /// <param name="pSensorData">The data to evaluate towards the criteria.</param>
      /// <returns><c>true</c> if action is required; otherwise, <c>false</c>.</returns>
      /// <seealso cref="M:ActionRequiredInternal"/>
      public virtual bool ActionRequired(Sensor pSensor, SensorData pSensorData)
      {
         // Editor sensors are evaluated only by ActionRequiredInternal. In this class that always
         // returns false.
         if (pSensor.GetType().IsAttributeDefined<SensorEditorAttribute>(true))
         {
            // Don't bother - this is only used from eval.
            return this.ActionRequiredInternal(pSensor, pSensorData);
         }

         if (this.Criterion is BinaryCriterion)
         {
            var l_binaryCriterion = this.Criterion as BinaryCriterion;
            // A right-hand VariableOperand needs the previous value, which only the
            // Sensor-and-event overload supplies. Here it always counts as no match.
            if (l_binaryCriterion.RightOperand is VariableOperand)
            {
               // This can only be evaluated in the context of EvalAction, since it
               // requires additional data
               return false;
            }
         }

         if (this.Criterion == null)
         {
            return false;
         }
         return this.Criterion.IsMatch(pSensorData, null);
      }

      private object GetLastValue(string pKey)
      {
         if (string.Equals(pKey, LastValueVariable, StringComparison.Ordinal))
         {
            return this.m_LastValue;
         }

         return null;
      }

      /// <summary>
      /// Determines whether the specified sensor state action required.
      /// </summary>
      /// <param name="pSensor">The sensor.</param>
      /// <param name="pSensorData">The sensor data.</param>
      public virtual bool ActionRequiredInternal(Sensor pSensor, SensorData pSensorData)
      {
         Condition.cLogger.Debug("Condition have no condition's - do nothing",null);
         return false;
      }


      /// <summary>
      /// The loop body always returns or throws on its first pass. Nesting of unary criteria is
      /// handled by recursion. Any criterion type other than binary, function or unary throws
      /// InvalidOperationException.
      /// </summary>
      private static PropertyOperand GetPropertyOperand(Criterion pCriterion)
      {
         Criterion l_value = pCriterion;
         while (true)
         {
            if (l_value is BinaryCriterion)
            {
               return ((BinaryCriterion) l_value).LeftOperand;
            }
            if (l_value is FunctionCriterion)
            {
               FunctionCriterion l_function = ((FunctionCriterion) l_value);

               return l_function.Property;
            }
            if (l_value is UnaryCriterion)
            {
               UnaryCriterion l_unaryFunction = ((UnaryCriterion)l_value);

               return GetPropertyOperand(l_unaryFunction.Operand);
            }
            throw new InvalidOperationException(
               string.Format(CultureInfo.InvariantCulture,
                             "Drilled to type '{0}' without being able to estiblish property key" ,
                             pCriterion.GetType()));
         }
      }

      #endregion

      /// <summary>
      /// Updates the matched consecutively.
      /// </summary>
      /// <param name="pActionRequired">if set to <c>true</c> [p action required].</param>
      public virtual void UpdateMatchedConsecutively(bool pActionRequired)
      {
         // If matching is not important, the value won't be required
         if ((int) this.ConditionEvaluationType <= (int) ConditionEvaluationEnum.PerformOnce)
         {
            // abort immediately
            return;
         }

         if (!pActionRequired)
         {
            // Save the new value
            this.MatchedConsecutively = 0;
         }
         else
         {
            int l_currentCount = this.MatchedConsecutively;

            // Save the new value
            this.MatchedConsecutively = l_currentCount + 1;
         }
      }


      /// <summary>
      /// Evaluates the specified p sensor.
      /// </summary>
      /// <param name="pSensor">The p sensor.</param>
      /// <param name="pLastValue">The p message.</param>
      /// <returns>System.Nullable&lt;System.Boolean&gt;.</returns>
      protected virtual bool? PropertyChangedEvaluation(Sensor pSensor, ref string pLastValue)
      {
         return null;
      }

      public virtual string GetHumanReadableDescription(string pMessage, Type pSensorDataType)
      {
         return string.Empty;
      }

      #region Interface: INotifyPropertyChanged

      public virtual event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Handlers added through this event are also recorded in delegates. That lets
      /// RemoveAllEvents detach them later. Handlers added directly to PropertyChanged are not
      /// recorded and stay attached.
      /// </summary>
      public virtual event PropertyChangedEventHandler PropertyChangedEvents
      {
         add
         {
            this.PropertyChanged += value;
            this.delegates.Add(value);
         }

         remove
         {
            this.PropertyChanged -= value;
            this.delegates.Remove(value);
         }
      }

      public virtual void RemoveAllEvents()
      {
         foreach (PropertyChangedEventHandler c in this.delegates)
         {
            this.PropertyChanged -= c;
         }
         this.delegates.Clear();
      }
      #endregion
      #endregion

      #region Protected methods

      /// <summary>
      /// Called by properties within this class, when a value has been changed
      /// it will broadcast to all who have subscribed to this event.
      /// </summary>
      /// <param name="pPropertyName">Name of the property.</param>
      protected virtual void OnPropertyChanged(string pPropertyName)
      {
         // The delegate is copied first so that a handler removed during the call cannot leave a
         // null to invoke.
         PropertyChangedEventHandler l_handlers = this.PropertyChanged;
         if (l_handlers==null)
         {
            return;
         }

         l_handlers(this, new PropertyChangedEventArgs(pPropertyName));
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Only ConsecutiveMatches is compared. The method returns true when it differs and false
      /// when it is equal, and every other field is ignored.
      /// </summary>
      public virtual bool IsModified(Condition pOldCondition)
      {
         // If fields have been added to the condition, the developer is required
         // to extend this comparison to take recognizance of the new field(s).
         if (!this.ConsecutiveMatches.Equals(pOldCondition.ConsecutiveMatches))
            return true;
         return false;
      }

      #endregion

      #region Fields

      private readonly List<Guid> m_AssociatedActionGuids = new List<Guid>();

      private bool            m_Active = true;

      private int             m_ConsecutiveMatches = -1;

      private string m_InternalName;

      private string m_Description;

      private int m_MatchedConsecutively;


      private static readonly ILog cLogger = LogManager.GetLogger(typeof(Condition));
      private ArrayList delegates = new ArrayList();

      private static readonly string cConditionVaribaleLastValue = @"LastValue";

      #endregion

      private ExclusionTimes m_ExclusionTimes;
      private object m_LastValue;
   }
}
