/*
 * Routes ANTLR recognizer syntax errors into the program's logging. AddLogger attaches a listener
 * that reports each error at error level as line, column and message. The listener itself throws
 * nothing, so it does not stop parsing.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;

using Jam.Diagnostics.Logging;


namespace Cysaren.ServerSentinel.Conditions.Parser
{
    public static class AntlrExtensions
    {
        private class AntlrErrorListener<T>
          :
          IAntlrErrorListener<T>
        {
            private readonly ILog mLogger;


            internal AntlrErrorListener(
              ILog pLogger
            )
            {
                mLogger = pLogger;
            }


            public void SyntaxError(
              IRecognizer pRecognizer,
              T pOffendingSymbol,
              int pLine,
              int pCharPositionInLine,
              string pMessage,
              RecognitionException pException
            )
            {
                mLogger.ErrorFormat(
                  "Line {0}:{1}: {2}",
                  pLine,
                  pCharPositionInLine,
                  pMessage
                );
            }
        }

        #region Public methods

        public static void AddLogger<TSymbol, TInterpreter>(
          this Recognizer<TSymbol, TInterpreter> pRecognizer,
          ILog pLogger
        )
          where TInterpreter : ATNSimulator
        {
            // Adds to whatever listeners the recognizer already has rather than replacing them.
            pRecognizer.AddErrorListener(
              new AntlrErrorListener<TSymbol>(pLogger)
            );
        }
        #endregion
    }
}
