// Stand-in for the maker's framework, Jam.Shell.Enum.StartupStage: the stages of a program's start,
// reported in StartupEventArgs. The product names no stage, so none is declared here.
namespace Jam.Shell.Enum
{
	/// <summary>
	/// A stage of the start of a program (its value is the progress position of the stage).
	/// </summary>
	public enum StartupStage
	{
	}
}
