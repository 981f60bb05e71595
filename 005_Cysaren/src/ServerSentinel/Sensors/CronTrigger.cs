using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

using Cysaren.ExtensionMethods;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Trigger events on cron expression
	/// </summary>
	public class CronTrigger : TriggerBase, IEquatable<CronTrigger>
	{
		/// <summary>
		/// Cron job implemented here
		/// Expression format supports seconds
		/// http://www.quartz-scheduler.org/documentation/quartz-2.1.x/quick-start
		/// for good starting at
		/// http://www.quartz-scheduler.org/documentation/quartz-2.1.x/tutorials/crontrigger
		/// </summary>
		private CronTrigger() { }

		/// <summary>
		/// Accepts cron expression like
		/// https://en.wikipedia.org/wiki/Cron with seconds field in front
		/// http://www.quartz-scheduler.org/documentation/quartz-2.1.x/quick-start
		/// for good starting at
		/// http://www.quartz-scheduler.org/documentation/quartz-2.1.x/tutorials/crontrigger
		/// The main use case for this class is serialization of sensors.
		/// It is not exposed as trigger options to the UI.
		/// Please use the proper <see cref="CronExpressionTriggerOptions"/> for this,
		/// because it does much more checking and generates a proper syntax.
		/// </summary>
		/// <param name="pExpression"> The cron expression string to use</param>
		public CronTrigger(string pExpression) { CronExpression = pExpression; }

		/// <summary>
		/// Set only by the constructor or ReadXml, so equality and hash code follow the expression
		/// text.
		/// </summary>
		public string CronExpression { get; private set; }

		/// <summary>
		/// Validates the cron expression
		/// for the syntax see <see cref="CronTrigger(string)"/>
		/// </summary>
		/// <remarks>
		/// no support for month, sunday=0 and NTH(nr) modifiers
		/// </remarks>
		public override bool IsValid()
		{
			// A null or empty expression is rejected before Split is reached.
			if (CronExpression.IsNullOrEmpty())
				return false;

			//Cron Expression Format
			//https://en.wikipedia.org/wiki/Cron
			//Field    	  	       Allowed Values     	   Allowed Special Characters
			//Seconds  	  	       0-59
			//Minutes  	  	       0-59
			//Hours    	  	       0-23
			//Days Of Month        1-31                    , * ?
			//Months                     no support        *
			//Days Of Week         1-7                     , ?
			//NTH(#)                     no support

			var terms = CronExpression.Split(' ');
			// Exactly six space-separated fields are required; a double space yields an empty term
			// and fails the count.
			if (terms.Length != 6)
				return false;

			int second;
			// Seconds, minutes and hours accept only a single number, with no lists, ranges or
			// wildcards.
			if (!int.TryParse(terms[0], out second) || second.NotInRange(0, 59))
				return false;
			int minute;
			if (!int.TryParse(terms[1], out minute) || minute.NotInRange(0, 59))
				return false;
			int hour;
			if (!int.TryParse(terms[2], out hour) || hour.NotInRange(0, 23))
				return false;

			//Cron Day Of Month Field
			if (terms[3] != "*" && terms[3] != "?")
			{
				//Cron Lists
				var day = terms[3].Split(',');
				// Each comma-separated day must parse as 1 to 31, so "1,15" passes and "1,,15"
				// fails on the empty entry.
				if (day.Any(i =>
				{
					int d;
					return !int.TryParse(i, out d) || d.NotInRange(1, 31);
				}))
					return false;

				// A specific day of month requires day of week to be "?", because both fields
				// cannot be set together.
				if (terms[5] != "?")
					return false;
			}

			//Cron Month Field
			if (terms[4] != "*")
				return false;
			
			//Cron Day Of Week
			if (terms[5] != "?")
			{
				// Day of week accepts only a list of numbers 1 to 7, with no ranges or names.
				var day = terms[5].Split(',');
				if (day.Any(i =>
				{
					int d;
					return !int.TryParse(i, out d) || d.NotInRange(1, 7);
				}))
					return false;

				// The mirror rule applies: a specific weekday requires day of month to be "?".
				// With "*" and "?" the expression "0 30 8 * * ?" passes.
				if (terms[3] != "?")
					return false;
			}

			return true;
		}
		
		/// <summary>
		/// Compares the expressions with ordinal, case-sensitive string equality.
		/// </summary>
		public bool Equals(CronTrigger pCronTrigger)
		{
			if (pCronTrigger == null) return false;
			if (ReferenceEquals(this, pCronTrigger)) return true;
			return string.Equals(CronExpression, pCronTrigger.CronExpression);
		}

		public override bool Equals(object pObject)
		{
			if (pObject == null) return false;
			if (ReferenceEquals(this, pObject)) return true;
			// The exact type must match, so a derived trigger never equals a base trigger holding
			// the same text.
			return pObject.GetType() == GetType() && Equals((CronTrigger)pObject);
		}

		public override int GetHashCode()
		{
			// Throws if CronExpression is null, for example after the private constructor without
			// ReadXml.
			return CronExpression.GetHashCode();
		}

		public override string ToString() { return CronExpression; }

		public override void ReadXml(XmlReader pReader)
		{
			// The element must have a start and an end tag; the text between them becomes the
			// expression.
			pReader.ReadStartElement();
			CronExpression = pReader.ReadString();
			pReader.ReadEndElement();
		}

		public override void WriteXml(XmlWriter pWriter)
		{
			// Writes only the text content; the caller supplies the surrounding element that
			// ReadXml expects.
			pWriter.WriteValue(CronExpression);
		}
	}
}
