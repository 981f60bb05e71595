// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
using System;
using System.Drawing;

namespace Jam.TemplateEngine
{
	/// <summary>
	/// Marks a property as a template variable: its value replaces
	/// <c>[$VariableName$]</c> (and <c>[$Type.Property$]</c>) in messages, subjects and command lines.
	/// The variable menus list it under its group.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class TemplateEngineSourceAttribute : Attribute
	{
		#region Construction

		/// <summary>
		/// Marks a variable named <paramref name="pVariableName"/> in the group <paramref name="pGroup"/>
		/// (a group key such as <see cref="Groups.SensorData"/> or a plain name).
		/// </summary>
		public TemplateEngineSourceAttribute(string pVariableName, string pGroup)
			: this(null, pVariableName, pGroup, null)
		{
		}

		/// <summary>
		/// Marks a variable named <paramref name="pVariableName"/> in the group <paramref name="pGroup"/>,
		/// whose menu shows the icon named <paramref name="pGroupIcon"/>.
		/// </summary>
		public TemplateEngineSourceAttribute(string pVariableName, string pGroup, string pGroupIcon)
			: this(null, pVariableName, pGroup, pGroupIcon)
		{
		}

		/// <summary>
		/// Marks a variable named <paramref name="pVariableName"/> of the type <paramref name="pSourceType"/>
		/// in the group <paramref name="pGroup"/>.
		/// </summary>
		public TemplateEngineSourceAttribute(Type pSourceType, string pVariableName, string pGroup)
			: this(pSourceType, pVariableName, pGroup, null)
		{
		}

		/// <summary>
		/// Marks a variable named <paramref name="pVariableName"/> of the type <paramref name="pSourceType"/>
		/// without a group; <paramref name="pBrowsable"/> false keeps it out of the variable menus (it is still replaced).
		/// </summary>
		public TemplateEngineSourceAttribute(Type pSourceType, string pVariableName, bool pBrowsable)
			: this(pSourceType, pVariableName, null, null)
		{
			Browsable = pBrowsable;
		}

		private TemplateEngineSourceAttribute(Type pSourceType, string pVariableName, string pGroup, string pGroupIcon)
		{
			SourceType = pSourceType;
			VariableName = pVariableName;
			GroupKey = pGroup;
			GroupIconName = pGroupIcon;
			Browsable = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type that offers the variable, or null when it is the declaring type.
		/// </summary>
		public Type SourceType { get; }

		/// <summary>
		/// Gets the variable name written between the variable markers.
		/// </summary>
		public string VariableName { get; }

		/// <summary>
		/// Gets the group as given: a key of <see cref="TemplateEngineResources"/> or a plain name.
		/// </summary>
		public string GroupKey { get; }

		/// <summary>
		/// Gets the display text of the group, or an empty string when the variable has no group.
		/// </summary>
		public string GroupName
		{
			get { return TemplateEngineResources.GetGroupText(GroupKey); }
		}

		/// <summary>
		/// Gets the name of the group's icon, or null.
		/// </summary>
		public string GroupIconName { get; }

		/// <summary>
		/// Gets the group's icon. The framework's icon set is not part of the repository, so no
		/// icon is loaded and this is null; the menus then show the group without an icon.
		/// </summary>
		public Image GroupIcon
		{
			get { return null; }
		}

		/// <summary>
		/// Gets or sets whether the variable is listed in the variable menus (default true).
		/// </summary>
		public bool Browsable { get; set; }

		#endregion
	}
}
