/*
 * Carries a sensor and flags that tell handlers of a condition event whether to evaluate the
 * sensor's conditions, persist the result, run actions at once and collect evaluation errors. The
 * constructor turns on ProcessConditions and PersistResult. AlwaysEvaluate and
 * PerformActionDirectly start false, because DefaultValue attributes are metadata only and assign
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Conditions
{
    public class ConditionEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, so every handler reading these args sees the same sensor.
        /// </summary>
        private readonly Sensor mSensor;
        private bool mProcessConditions;
        private bool mAlwaysEvaluate;
        private bool mPersistResult;
        private bool mPerformActionDirectly;
        /// <summary>
        /// Starts null; nothing here creates the list, so a handler must assign one before adding
        /// exceptions.
        /// </summary>
        private List<ConditionEvaluationException> mEvaluationExceptions;

        #region Properties

        public Sensor Sensor
        {
            get
            {
                return mSensor;
            }
        }

        [DefaultValue(true)]
        public bool ProcessConditions
        {
            get
            {
                return mProcessConditions;
            }
            set
            {
                mProcessConditions = value;
            }
        }

        [DefaultValue(false)]
        public bool AlwaysEvaluate
        {
            get
            {
                return mAlwaysEvaluate;
            }
            set
            {
                mAlwaysEvaluate = value;
            }
        }

        /// <summary>
        /// Persist result of condition evaluation. This value defaults to true.
        /// </summary>
        [DefaultValue(true)]
        public bool PersistResult
        {
            get
            {
                return mPersistResult;
            }
            set
            {
                mPersistResult = value;
            }
        }

        /// <summary>
        /// Perform action after evaluation.
        /// </summary>
        [DefaultValue(true)]
        public bool PerformActionDirectly
        {
            get
            {
                return mPerformActionDirectly;
            }
            set
            {
                mPerformActionDirectly = value;
            }
        }

        /// <summary>
        /// Gets or sets a list of exceptions that occurred while evaluating conditions.
        /// </summary>
        public List<ConditionEvaluationException> EvaluationExceptions
        {
            get
            {
                return mEvaluationExceptions;
            }
            set
            {
                mEvaluationExceptions = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// pSensor is stored as given, without a null check.
        /// </summary>
        public ConditionEventArgs(Sensor pSensor)
        {
            mSensor = pSensor;
            PersistResult = true;
            ProcessConditions = true;
        }

        #endregion
    }
}
