// Stand-in for the maker's framework, Jam.Forms.TemplateEngine.TemplateVariableContext: the variables
// a VariableTextEditor offers: those of a set of types, written with the markers of a template engine.
using System;
using System.Collections.Generic;
using Jam.TemplateEngine;

namespace Jam.Forms.TemplateEngine
{
	/// <summary>
	/// The template variables offered for insertion: the marked properties of <see cref="Types"/>,
	/// written as <see cref="TemplateEngine"/> writes them.
	/// </summary>
	public class TemplateVariableContext
	{
		#region Fields

		private TemplateEngineProcessor m_templateEngine;

		#endregion

		#region Properties

		/// <summary>
		/// The template engine whose variable markers are used; the shared one by default.
		/// </summary>
		public TemplateEngineProcessor TemplateEngine
		{
			get { return m_templateEngine ?? TemplateEngineProcessor.Default; }
			set { m_templateEngine = value; }
		}

		/// <summary>
		/// The types whose variables are offered, in menu order.
		/// </summary>
		public IList<Type> Types { get; } = new List<Type>();

		#endregion
	}
}
