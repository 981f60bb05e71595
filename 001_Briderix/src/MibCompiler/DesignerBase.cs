using System.ComponentModel.Design;

namespace MibCompiler
{
	/// <summary>
	/// The base of the component designers: a <see cref="ComponentDesigner"/> that keeps its own
	/// collection of designer verbs, so a subclass can add verbs in Initialize.
	/// </summary>
	internal class DesignerBase : ComponentDesigner
	{
		private readonly DesignerVerbCollection verbs = new DesignerVerbCollection();

		/// <summary>
		/// The verbs this designer offers on the component's context menu.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get { return verbs; }
		}
	}
}
