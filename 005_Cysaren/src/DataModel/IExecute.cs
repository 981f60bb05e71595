using Cysaren.ServerSentinel.Net;

namespace Cysaren.DataModel
{
    /// <summary>
    /// A sensor or action that runs a program: what to run, where and as whom. ExecHelper runs it
    /// locally, as another user, or on the remote host named by UncHost.
    /// </summary>
    public interface IExecute
    {
        /// <summary>
        /// Id of the sensor or action; identifies the impersonation helper started for it.
        /// </summary>
        long Id { get; }

        string Filename { get; }

        string Arguments { get; }

        string WorkingDirectory { get; }

        /// <summary>
        /// Credential to run the program with; null runs it as the current user.
        /// </summary>
        Credential Credential { get; }

        bool LoadUserProfile { get; }

        bool WaitForExit { get; }

        /// <summary>
        /// Host to run the program on; the local host runs it here.
        /// </summary>
        string UncHost { get; }

        /// <summary>
        /// The action that runs the program, or null for a sensor.
        /// </summary>
        ServerSentinel.Actions.Action Action { get; }
    }
}
