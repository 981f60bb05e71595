using System;

namespace Cysaren.ServerSentinel.Wcf
{
    /// <summary>
    /// A call to the service failed for a known reason that the user can mend: <see cref="Reason"/> says
    /// what happened, <see cref="Solution"/> what to do.
    /// </summary>
    [Serializable]
    public class WcfClientExtendedException : Exception
    {
        public WcfClientExtendedException(string pReason, string pSolution, Exception pInnerException)
            : base(pReason, pInnerException)
        {
            Reason = pReason;
            Solution = pSolution;
        }

        /// <summary>
        /// What happened.
        /// </summary>
        public string Reason { get; }

        /// <summary>
        /// What the user can do about it.
        /// </summary>
        public string Solution { get; }
    }
}
