// Run-time stand-in for System.Windows.DataTemplate (WPF's PresentationFramework, which Mono lacks). ILibrary, which
// every plug-in's library class implements, returns a DataTemplate from GetDataTemplate; without the type Mono cannot
// lay out those classes, and LibraryManager loads no plug-in. Only the type is needed: no template is built here
// (the WPF GUI does not run under Mono), and the libraries return null.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
	/// <summary>
	/// The visual structure of a data object (WPF); here only the type.
	/// </summary>
	public class DataTemplate
	{
	}
}
