/*
 * Builds property definitions for a database sensor's data class from the text passed in as
 * pResult. On the first read of PropertyDefinitionData, that text is wrapped in a
 * GeneratedValueList, and each value becomes a PropDef carrying its key, type and value. The
 * result is then cached. Names come from PropDef.Name and descriptions from its Tag.
 */
using System.Collections.Generic;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.ServerSentinel;

namespace Cysaren.ServerSentinel.Sensors
{
	public class ClassSpecifierDatabase : ClassSpecifierBase
	{
		private readonly string sql;
		private List<PropDef> propertyDefinitionData;
		
		public override IEnumerable<PropDef> PropertyDefinitionData {
			get {
				// Built once on first read; sql is readonly, so the cached list never needs
				// rebuilding.
				if (propertyDefinitionData == null) {
					propertyDefinitionData = GetPropertyDefinitionData(new GeneratedValueList(sql));
				}
				
				return propertyDefinitionData;
			}
		}
		
		public ClassSpecifierDatabase(string pTypeName, string pResult)
			:base (pTypeName)
		{
			sql = pResult;
			BaseType = typeof(DatabaseSensorData);
		}
		
		public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
		{
			PropDef result;
			List<PropDef> returnValue = new List<PropDef>();
			
			foreach (GeneratedValue generatedValue in pValue) {
				result = new PropDef();
				result.Name = generatedValue.Key;
				result.Type = generatedValue.Type;
				result.Value = generatedValue.Value;
				returnValue.Add(result);
			}
			
			return returnValue;
		}
		
		public override string DescriptionOf(PropDef pPropertyDefinition)
		{
			// A Tag that is null or not a string yields an empty description.
			string result = pPropertyDefinition.Tag as string;
			
			if (result == null) {
				return string.Empty;
			} else {
				return result;
			}
		}
		
		public override string DisplayNameOf(PropDef pPropertyDefinition)
		{
			return pPropertyDefinition.Name;
		}
	}
}
