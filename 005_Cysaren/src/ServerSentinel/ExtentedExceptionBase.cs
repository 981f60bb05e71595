/*
 * Base for exceptions that carry a reason and a suggested solution alongside the message. Both
 * constructors reject a null or empty reason or solution with an ArgumentException. The two values
 * travel through serialization under keys that GetObjectData writes and the serialization
 * constructor reads back.
 */
using System;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel
{
	[Serializable]
	public abstract class ExtentedExceptionBase : Exception
	{
		private readonly string _reason;

		private readonly string _solution;



		public string Reason => _reason;
		public string Solution => _solution;



		protected ExtentedExceptionBase(string pMessage, string pReason, string pSolution) : base(pMessage)
		{
			// Because IsNullOrEmpty is used, an empty string is rejected just like null.
			if (String.IsNullOrEmpty(pReason))
				throw new ArgumentException("Should not be empty or null", "pReason");
			if (String.IsNullOrEmpty(pSolution))
				throw new ArgumentException("Should not be empty or null", "pSolution");

			_reason = pReason;
			_solution = pSolution;
		}

		protected ExtentedExceptionBase(string pMessage, string pReason, string pSolution, Exception pInnerException) : base(pMessage, pInnerException)
		{
			if (String.IsNullOrEmpty(pReason))
				throw new ArgumentException("Should not be empty or null", "pReason");
			if (String.IsNullOrEmpty(pSolution))
				throw new ArgumentException("Should not be empty or null", "pSolution");

			_reason = pReason;
			_solution = pSolution;
		}

		protected ExtentedExceptionBase(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext)
		{
			// The keys come from nameof of the fields and must match those written in
			// GetObjectData. Renaming a field changes the key, and data serialized under the old
			// name then fails to read.
			_reason = (string)pInfo.GetValue(nameof(_reason), typeof(string)); ;
			_solution = (string)pInfo.GetValue(nameof(_solution), typeof(string)); ;
		}

		public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
		{
			base.GetObjectData(pInfo, pContext);

			pInfo.AddValue(nameof(_reason), Reason, typeof(string));
			pInfo.AddValue(nameof(_solution), Solution, typeof(string));
		}
	}
}
