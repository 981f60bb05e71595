/*
 * Turns an exception, a plain message or a check result into a record holding a message and stack
 * trace, cut to fixed lengths. Inner exceptions become a linked chain of records of the same kind,
 * built recursively. Id starts at -1, and CleanUp resets it along the whole chain. ToString falls
 * back to a resource string when no message is set.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;

namespace Cysaren.DataModel.Sensors
{
    public class SensorCheckExceptionMessage
    {
        [Browsable(false)]
        public virtual long Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        private string mMessage;

        [Category("CheckException")]
        [ReadOnly(true)]
        public virtual string Message
        {
            get { return this.mMessage; }
            // Longer messages are stored cut to 1024 characters.
            protected set { this.mMessage = value.Truncate(1024); }
        }

        private string mStackTrace;

        [Category("CheckException")]
        [ReadOnly(true)]
        public virtual string StackTrace
        {
            get { return this.mStackTrace; }
            // Longer stack traces are stored cut to 3999 characters.
            protected set { this.mStackTrace = value.Truncate(3999); }
        }

        private SensorCheckExceptionMessage mInnerException;

        [Category("CheckException")]
        [TypeConverterAttribute(typeof(SensorCheckExceptionUIConverter))]
        [ReadOnly(true)]
        public virtual SensorCheckExceptionMessage InnerException
        {
            get { return this.mInnerException; }
            set { this.mInnerException = value; }
        }

        protected SensorCheckExceptionMessage() { }

        /// <summary>
        /// Each nested inner exception adds one record, so an exception with two nested inner
        /// exceptions gives three linked records.
        /// </summary>
        public SensorCheckExceptionMessage(Exception pException)
        {
            Message = pException.Message;
            StackTrace = pException.StackTrace;

            if (pException.InnerException != null)
            {
                mInnerException = new SensorCheckExceptionMessage(pException.InnerException);
            }
        }

        public SensorCheckExceptionMessage(string pMessage)
        {
            Message = pMessage;
            StackTrace = null;
        }

        /// <summary>
        /// The message comes from the result itself. The stack trace and chain are set only when
        /// the result holds an exception, and that exception's inner exception, not the exception
        /// itself, starts the chain.
        /// </summary>
        public  SensorCheckExceptionMessage(CheckResult pResult)
        {
            Message = pResult.Message;

            if(pResult.Exception != null)
            {
                StackTrace = pResult.Exception.StackTrace;

                if(pResult.Exception.InnerException != null)
                {
                    mInnerException = new SensorCheckExceptionMessage(pResult.Exception.InnerException);
                }
            }
            
        }

        /// <summary>
        /// -1 is the Id a new record starts with and the value CleanUp restores.
        /// </summary>
        private long mId = -1;

        public override string ToString()
        {
            string vMessage = Message;

            if (vMessage == null)
                vMessage = Cysaren.ServerSentinel.Properties.Resources.irl;

            return vMessage;
        }

        /// <summary>
        /// Recurses through InnerException, so every record in the chain gets Id -1.
        /// </summary>
        public virtual void CleanUp()
        {
            SensorCheckExceptionMessage vEx = this;

            vEx.mId = -1;

            if (mInnerException != null)
            {
                mInnerException.CleanUp();
            }
        }
    }
}
