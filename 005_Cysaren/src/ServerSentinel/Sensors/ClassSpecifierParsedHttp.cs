using System.Collections.Generic;
using Cysaren.DataModel.CodeGeneration;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Class specifier of the HTTP sensor: one generated property per named regular expression,
	/// with the name and type found in the parsed page (a packed GeneratedValueList).
	/// </summary>
	public class ClassSpecifierParsedHttp : ClassSpecifierBase
	{
		private readonly string result;
		private List<PropDef> propertyDefinitionData;
		
		public override IEnumerable<PropDef> PropertyDefinitionData {
			get {
				if (propertyDefinitionData == null) {
					propertyDefinitionData = GetPropertyDefinitionData(new GeneratedValueList(result));
				}
				
				return propertyDefinitionData;
			}
		}
		
		public ClassSpecifierParsedHttp(string pTypeName, string pResult)
			:base (pTypeName)
		{
			result = pResult;
			BaseType = typeof(HttpSensorData);
		}
		
		public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
		{
			List<PropDef> returnValue = new List<PropDef>();
			
			foreach (GeneratedValue generatedValue in pValue) {
				PropDef propDef = new PropDef();
				propDef.Name = generatedValue.Key;
				propDef.Type = generatedValue.Type;
				propDef.Value = generatedValue.Value;
				returnValue.Add(propDef);
			}
			
			return returnValue;
		}
		
		public override string DescriptionOf(PropDef pPropertyDefinition)
		{
			return pPropertyDefinition.Tag as string ?? string.Empty;
		}
		
		public override string DisplayNameOf(PropDef pPropertyDefinition)
		{
			return pPropertyDefinition.Name;
		}
	}
}
