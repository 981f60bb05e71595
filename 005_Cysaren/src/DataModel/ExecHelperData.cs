using System;
using Cysaren.DataModel.Sensors;

namespace Cysaren.DataModel
{
    /// <summary>
    /// What a program run by ExecHelper left behind: its output and error text, its exit code, and
    /// a status and message when the run itself went wrong (for example a timeout).
    /// </summary>
    public class ExecHelperData
    {
        #region Constructors

        public ExecHelperData()
        {
            Result = SensorStatus.OK;
        }

        public ExecHelperData(string pErrorStream, string pOutputStream, int pExitCode)
            : this()
        {
            ErrorStream = pErrorStream;
            OutputStream = pOutputStream;
            ExitCode = pExitCode;
        }

        public ExecHelperData(string pErrorStream, string pOutputStream, int pExitCode, SensorStatus pResult, string pErrorMessage, Exception pException)
            : this(pErrorStream, pOutputStream, pExitCode)
        {
            Result = pResult;
            ErrorMessage = pErrorMessage;
            Exception = pException;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Text the program wrote to its standard output.
        /// </summary>
        public string OutputStream { get; set; }

        /// <summary>
        /// Text the program wrote to its standard error.
        /// </summary>
        public string ErrorStream { get; set; }

        public int ExitCode { get; set; }

        /// <summary>
        /// Exception raised while starting or watching the program, if any.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Status of the run itself; OK unless the run went wrong.
        /// </summary>
        public SensorStatus Result { get; set; }

        /// <summary>
        /// Message explaining <see cref="Result"/>.
        /// </summary>
        public string ErrorMessage { get; set; }

        #endregion
    }
}
