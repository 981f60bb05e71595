// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Jam.ResourceUtils;

namespace Jam.TemplateEngine
{
	/// <summary>
	/// Replaces the variables of a template, <c>[$Name$]</c> or <c>[$Type.Property$]</c>, by the
	/// values of the properties marked with <see cref="TemplateEngineSourceAttribute"/> of the objects
	/// handed in (sensor, its data, condition, action, environment), by user text templates and by
	/// the process environment. It also knows the types whose variables the editors offer.
	/// </summary>
	public class TemplateEngineProcessor : IEnumerable<PropertyInfo>
	{
		#region Constants

		/// <summary>
		/// The marker that opens a variable.
		/// </summary>
		public const string DefaultVariableMarkerBegin = "[$";

		/// <summary>
		/// The marker that closes a variable.
		/// </summary>
		public const string DefaultVariableMarkerEnd = "$]";

		private const string cHtmlSuffix = "HTML";

		#endregion

		#region Fields

		private static readonly TemplateEngineProcessor sDefault = new TemplateEngineProcessor();

		private readonly List<Type> mTypes = new List<Type>();
		private readonly Dictionary<Type, TemplateEnumerationOptions> mOptions = new Dictionary<Type, TemplateEnumerationOptions>();
		private string mVariableMarkerBegin = DefaultVariableMarkerBegin;
		private string mVariableMarkerEnd = DefaultVariableMarkerEnd;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the processor the application shares.
		/// </summary>
		public static TemplateEngineProcessor Default
		{
			get { return sDefault; }
		}

		/// <summary>
		/// Gets or sets the marker that opens a variable (default <c>[$</c>).
		/// </summary>
		public string VariableMarkerBegin
		{
			get { return mVariableMarkerBegin; }
			set
			{
				if (string.IsNullOrEmpty(value))
					throw new ArgumentException("The marker must not be empty.", nameof(value));
				mVariableMarkerBegin = value;
			}
		}

		/// <summary>
		/// Gets or sets the marker that closes a variable (default <c>$]</c>).
		/// </summary>
		public string VariableMarkerEnd
		{
			get { return mVariableMarkerEnd; }
			set
			{
				if (string.IsNullOrEmpty(value))
					throw new ArgumentException("The marker must not be empty.", nameof(value));
				mVariableMarkerEnd = value;
			}
		}

		/// <summary>
		/// Gets the types whose variables are offered, in the order they were added.
		/// </summary>
		public IEnumerable<Type> EnumeratorOfKnownTypes
		{
			get
			{
				lock (mTypes)
					return mTypes.ToArray();
			}
		}

		#endregion

		#region Known types

		/// <summary>
		/// Adds <paramref name="pType"/> to the types whose variables are offered; adding a type again
		/// only replaces its options.
		/// </summary>
		public void AddType(Type pType, TemplateEnumerationOptions pOptions)
		{
			if (pType == null)
				throw new ArgumentNullException(nameof(pType));
			lock (mTypes)
			{
				if (!mTypes.Contains(pType))
					mTypes.Add(pType);
				mOptions[pType] = pOptions;
			}
		}

		/// <summary>
		/// Adds <paramref name="pType"/> with no options.
		/// </summary>
		public void AddType(Type pType)
		{
			AddType(pType, TemplateEnumerationOptions.None);
		}

		/// <summary>
		/// Returns the options <paramref name="pType"/> was added with.
		/// </summary>
		public TemplateEnumerationOptions GetOptions(Type pType)
		{
			lock (mTypes)
			{
				TemplateEnumerationOptions lOptions;
				return pType != null && mOptions.TryGetValue(pType, out lOptions) ? lOptions : TemplateEnumerationOptions.None;
			}
		}

		/// <summary>
		/// Enumerates the variables of the known types: their public properties marked with
		/// <see cref="TemplateEngineSourceAttribute"/>, type by type.
		/// </summary>
		public IEnumerator<PropertyInfo> GetEnumerator()
		{
			foreach (Type lType in EnumeratorOfKnownTypes)
			{
				foreach (PropertyInfo lProperty in GetVariableProperties(lType))
					yield return lProperty;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Returns the public properties of <paramref name="pType"/> marked with <see cref="TemplateEngineSourceAttribute"/>.
		/// </summary>
		public static IEnumerable<PropertyInfo> GetVariableProperties(Type pType)
		{
			return pType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.Where(i => i.GetIndexParameters().Length == 0 && i.CanRead && i.IsDefined(typeof(TemplateEngineSourceAttribute), true));
		}

		/// <summary>
		/// Returns the variable text of <paramref name="pProperty"/>: <c>[$VariableName$]</c>, or
		/// <c>[$DeclaringType.Property$]</c> when the attribute names no variable.
		/// </summary>
		public string GetVariableText(PropertyInfo pProperty)
		{
			TemplateEngineSourceAttribute lAttribute = pProperty.GetCustomAttribute<TemplateEngineSourceAttribute>(true);
			string lName = string.IsNullOrEmpty(lAttribute?.VariableName) ? pProperty.DeclaringType?.Name + "." + pProperty.Name : lAttribute.VariableName;
			return VariableMarkerBegin + lName + VariableMarkerEnd;
		}

		#endregion

		#region Processing

		/// <summary>
		/// Replaces the variables of <paramref name="pTemplate"/> by the values taken from <paramref name="pSources"/>
		/// (the first source that offers a variable wins).
		/// </summary>
		public string Process(string pTemplate, params object[] pSources)
		{
			return Process(pTemplate, pSources, false, false);
		}

		/// <summary>
		/// Replaces the variables of <paramref name="pTemplate"/> by the values taken from <paramref name="pSources"/>
		/// (the first source that offers a variable wins). A variable is looked up as user text template,
		/// then as variable name or Type.Property of a source property, then as the bare property name,
		/// then as process environment variable; an unknown variable stays as it is.
		/// </summary>
		/// <param name="pTemplate">The template; null gives an empty string.</param>
		/// <param name="pSources">The objects whose marked properties give the values; nulls are skipped.</param>
		/// <param name="pHtml">Produce HTML: texts are encoded and line breaks become &lt;br /&gt;; a variable
		/// that has an HTML twin (the same name followed by HTML) is replaced by the twin's markup.</param>
		/// <param name="pUrlEncode">Escape the inserted values for use in a URL.</param>
		public string Process(string pTemplate, IEnumerable<object> pSources, bool pHtml, bool pUrlEncode)
		{
			if (string.IsNullOrEmpty(pTemplate))
				return string.Empty;
			VariableTable lTable = new VariableTable(pSources);
			return Expand(pTemplate, lTable, pHtml, pUrlEncode, true);
		}

		private string Expand(string pTemplate, VariableTable pTable, bool pHtml, bool pUrlEncode, bool pUseUserTemplates)
		{
			StringBuilder lResult = new StringBuilder(pTemplate.Length);
			int lPosition = 0;
			while (lPosition < pTemplate.Length)
			{
				int lBegin = pTemplate.IndexOf(VariableMarkerBegin, lPosition, StringComparison.Ordinal);
				int lEnd = lBegin < 0 ? -1 : pTemplate.IndexOf(VariableMarkerEnd, lBegin + VariableMarkerBegin.Length, StringComparison.Ordinal);
				if (lBegin < 0 || lEnd < 0)
				{
					AppendLiteral(lResult, pTemplate.Substring(lPosition), pHtml);
					break;
				}
				AppendLiteral(lResult, pTemplate.Substring(lPosition, lBegin - lPosition), pHtml);
				string lName = pTemplate.Substring(lBegin + VariableMarkerBegin.Length, lEnd - lBegin - VariableMarkerBegin.Length).Trim();
				string lValue = Resolve(lName, pTable, pHtml, pUrlEncode, pUseUserTemplates);
				if (lValue == null)
					AppendLiteral(lResult, pTemplate.Substring(lBegin, lEnd + VariableMarkerEnd.Length - lBegin), pHtml);
				else
					lResult.Append(lValue);
				lPosition = lEnd + VariableMarkerEnd.Length;
			}
			return lResult.ToString();
		}

		/// <summary>
		/// Returns the text that replaces the variable <paramref name="pName"/>, ready to insert, or null when it is unknown.
		/// </summary>
		private string Resolve(string pName, VariableTable pTable, bool pHtml, bool pUrlEncode, bool pUseUserTemplates)
		{
			if (pName.Length == 0)
				return null;

			if (pUseUserTemplates)
			{
				UserTextTemplate lUserTemplate = UserTextTemplateList.Instance.Find(pName);
				if (lUserTemplate != null)
					return Expand(lUserTemplate.Text ?? string.Empty, pTable, pHtml, pUrlEncode, false);
			}

			VariableBinding lBinding;
			if (pHtml && !pName.EndsWith(cHtmlSuffix, StringComparison.OrdinalIgnoreCase) && pTable.TryFind(pName + cHtmlSuffix, out lBinding))
				return lBinding.GetText();

			if (pTable.TryFind(pName, out lBinding))
			{
				string lText = lBinding.GetText();
				if (pHtml && pName.EndsWith(cHtmlSuffix, StringComparison.OrdinalIgnoreCase))
					return lText;
				return Encode(lText, pHtml, pUrlEncode);
			}

			if (pName.IndexOfAny(new[] { ' ', '=', '\0' }) < 0)
			{
				string lEnvironment = Environment.GetEnvironmentVariable(pName);
				if (lEnvironment != null)
					return Encode(lEnvironment, pHtml, pUrlEncode);
			}
			return null;
		}

		private static void AppendLiteral(StringBuilder pResult, string pText, bool pHtml)
		{
			if (!pHtml)
			{
				pResult.Append(pText);
				return;
			}
			pResult.Append(Encode(pText, true, false));
		}

		private static string Encode(string pText, bool pHtml, bool pUrlEncode)
		{
			if (string.IsNullOrEmpty(pText))
				return string.Empty;
			if (pUrlEncode)
				return Uri.EscapeDataString(pText);
			if (pHtml)
				return WebUtility.HtmlEncode(pText).Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<br />" + Environment.NewLine);
			return pText;
		}

		#endregion

		#region Formatting

		/// <summary>
		/// Formats <paramref name="pValue"/>, the value of <paramref name="pProperty"/>, for a template:
		/// with the property's [TemplateEngineFormatter] format, else its [TypeConverter], enum values by
		/// their display names, lists joined by ", ", anything else in the current culture. Null gives an empty string.
		/// </summary>
		public static string FormatValue(PropertyInfo pProperty, object pValue)
		{
			if (pValue == null)
				return string.Empty;

			TemplateEngineFormatterAttribute lFormatter = pProperty?.GetCustomAttribute<TemplateEngineFormatterAttribute>(true);
			if (!string.IsNullOrEmpty(lFormatter?.Format))
				return string.Format(CultureInfo.CurrentCulture, lFormatter.Format, pValue);

			if (pProperty != null && pProperty.IsDefined(typeof(TypeConverterAttribute), true))
			{
				PropertyDescriptor lDescriptor = TypeDescriptor.GetProperties(pProperty.ReflectedType ?? pProperty.DeclaringType)[pProperty.Name];
				TypeConverter lConverter;
				try
				{
					lConverter = lDescriptor?.Converter;
				}
				catch (TypeLoadException)
				{
					// A converter that is also a WPF value converter cannot be loaded where WPF is missing (Mono): the general rules apply.
					lConverter = null;
				}
				if (lConverter != null && lConverter.CanConvertTo(typeof(string)))
				{
					try
					{
						return lConverter.ConvertToString(null, CultureInfo.CurrentCulture, pValue) ?? string.Empty;
					}
					catch (Exception ex) when (ex is NotSupportedException || ex is InvalidCastException || ex is FormatException || ex is ArgumentException)
					{
						// The converter does not take this value (for example a condition's text); the general rules below apply.
					}
				}
			}

			return FormatValue(pValue);
		}

		private static string FormatValue(object pValue)
		{
			if (pValue == null)
				return string.Empty;
			string lString = pValue as string;
			if (lString != null)
				return lString;
			Enum lEnum = pValue as Enum;
			if (lEnum != null)
				return ResourceProviderExtensions.GetDisplayName(lEnum);
			IFormattable lFormattable = pValue as IFormattable;
			if (lFormattable != null)
				return lFormattable.ToString(null, CultureInfo.CurrentCulture);
			IEnumerable lEnumerable = pValue as IEnumerable;
			if (lEnumerable != null)
				return string.Join(", ", lEnumerable.Cast<object>().Select(FormatValue));
			return pValue.ToString() ?? string.Empty;
		}

		#endregion

		#region Nested types

		/// <summary>
		/// A variable found on a source object.
		/// </summary>
		private sealed class VariableBinding
		{
			internal VariableBinding(object pSource, PropertyInfo pProperty)
			{
				Source = pSource;
				Property = pProperty;
			}

			internal object Source { get; }

			internal PropertyInfo Property { get; }

			/// <summary>
			/// Reads and formats the value; a getter that fails gives an empty text.
			/// </summary>
			internal string GetText()
			{
				object lValue;
				try
				{
					lValue = Property.GetValue(Property.GetGetMethod(true).IsStatic ? null : Source, null);
				}
				catch (TargetInvocationException ex)
				{
					Trace.TraceWarning("Template variable {0}.{1} could not be read: {2}", Property.DeclaringType?.Name, Property.Name, ex.InnerException?.Message);
					return string.Empty;
				}
				return FormatValue(Property, lValue);
			}
		}

		/// <summary>
		/// The variables of the source objects of one processing, by name.
		/// </summary>
		private sealed class VariableTable
		{
			private readonly Dictionary<string, VariableBinding> mNamed = new Dictionary<string, VariableBinding>(StringComparer.OrdinalIgnoreCase);
			private readonly Dictionary<string, VariableBinding> mBare = new Dictionary<string, VariableBinding>(StringComparer.OrdinalIgnoreCase);

			internal VariableTable(IEnumerable<object> pSources)
			{
				if (pSources == null)
					return;
				foreach (object lSource in pSources)
				{
					if (lSource == null)
						continue;
					Type lType = lSource.GetType();
					foreach (PropertyInfo lProperty in GetVariableProperties(lType))
					{
						VariableBinding lBinding = new VariableBinding(lSource, lProperty);
						TemplateEngineSourceAttribute lAttribute = lProperty.GetCustomAttribute<TemplateEngineSourceAttribute>(true);
						if (!string.IsNullOrEmpty(lAttribute.VariableName))
							AddOnce(mNamed, lAttribute.VariableName, lBinding);
						for (Type lOwner = lType; lOwner != null && lOwner != typeof(object); lOwner = lOwner.BaseType)
						{
							AddOnce(mNamed, lOwner.Name + "." + lProperty.Name, lBinding);
							if (lOwner == lProperty.DeclaringType)
								break;
						}
						AddOnce(mBare, lProperty.Name, lBinding);
					}
				}
			}

			private static void AddOnce(Dictionary<string, VariableBinding> pTable, string pName, VariableBinding pBinding)
			{
				if (!pTable.ContainsKey(pName))
					pTable.Add(pName, pBinding);
			}

			/// <summary>
			/// Finds <paramref name="pName"/> as variable name or Type.Property, then as bare property name;
			/// a dotted name also by its last two parts and by its last part.
			/// </summary>
			internal bool TryFind(string pName, out VariableBinding pBinding)
			{
				if (mNamed.TryGetValue(pName, out pBinding) || mBare.TryGetValue(pName, out pBinding))
					return true;
				string[] lParts = pName.Split('.');
				if (lParts.Length > 2 && mNamed.TryGetValue(lParts[lParts.Length - 2] + "." + lParts[lParts.Length - 1], out pBinding))
					return true;
				string lLast = lParts[lParts.Length - 1];
				return lParts.Length > 1 && (mNamed.TryGetValue(lLast, out pBinding) || mBare.TryGetValue(lLast, out pBinding));
			}
		}

		#endregion
	}
}
