/*
 * Turns a mixed collection of sensor readings into grid rows and grid column descriptions.
 * ToExpandoObject flattens each reading into a dynamic row whose keys are the union of visible
 * property names over all reading types. GetColumnInfoCollection builds one column per such name
 * and merges it with the columns saved in a GridLayout. Both methods ask SensorDataItemFactory for
 * each concrete type's PropertyListVisible, so rows and columns line up by property name.
 * GetVisibleIndex and GetUnitType classify a single property for its column.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.Converters;
using Cysaren.ServerSentinel.GUI.SensorsOverview.DataView;
using Cysaren.ServerSentinel.Sensors;


internal static class ReflectionHelper
{

    private enum NestingType
    {
        Referenced,
        NewTable,
        Dictionary,
        List
    }


    public static IEnumerable<ExpandoObject> ToExpandoObject(this IEnumerable<SensorData> pSensorData)
    {
        var resultList = new List<ExpandoObject>();
        IDictionary<string, object> expandoObject;

        var sensorDataList = pSensorData.ToList();

        var typeList = sensorDataList.Select(x => x.GetType()).Distinct().ToList();

        // Names are gathered across every distinct runtime type, so a reading of one type still
        // gets keys for properties that only other types have.
        var propertiesPerType = typeList
                .SelectMany(x => Cysaren.DataModel.Sensors.SensorDataItemFactory.GetSensorDataItemFactory(x).PropertyListVisible)
                .Select(x => x.Name)
                .Distinct()
                .ToList();

        // Maps each type to its visible properties by name. ToDictionary throws if one type lists
        // the same name twice.
        var dic = typeList
            .ToDictionary(
                ks => ks,
                vs => Cysaren.DataModel.Sensors.SensorDataItemFactory.GetSensorDataItemFactory(vs)
                    .PropertyListVisible.ToDictionary(bk => bk.Name));

        foreach (var item in sensorDataList)
        {
            expandoObject = new ExpandoObject();
            // The reading itself is stored under its own key so a row can be mapped back to its
            // source object.
            expandoObject["SensorData"] = item;
            foreach (var prop in propertiesPerType)
            {
                // When the item's type has no property of that name and the lookup gives null, the
                // ?. leaves the value null. For example, with types A{X} and B{Y}, an A row holds
                // X's value and Y = null.
                expandoObject[prop] = dic[item.GetType()].GetOrDefault(prop)?.GetValue(item);
            }

            resultList.Add((ExpandoObject)expandoObject);
        }

        return resultList;
    }

    public static IEnumerable<ColumnInfo> GetColumnInfoCollection(ICollection<SensorData> pSensorData, GridLayout pGridLayout)
    {
        // DistinctBy keeps the first PropertyInfo met for each name, so a property shared by
        // several types yields only one column.
        var propertyInfoList = pSensorData
                .Select(x => x.GetType())
                .Distinct()
                .Select(Cysaren.DataModel.Sensors.SensorDataItemFactory.GetSensorDataItemFactory)
                .SelectMany(x => x.PropertyListVisible)
                .DistinctBy(x => x.Name);

        var resultList = new Collection<ColumnInfo>();
        // Saved columns are keyed by property name, and a duplicate name in the layout throws.
        // Saved columns with no matching visible property are not added to the result.
        var columnInfoDictionary = pGridLayout.ColumnInfoCollection.ToDictionary(x => x.PropertyName);

        foreach (var propertyInfo in propertyInfoList)
        {
            // Reuses the saved ColumnInfo for this name if there is one, otherwise the lambda
            // builds a new one keyed by the name.
            var columnInfo = columnInfoDictionary.GetOrAdd(propertyInfo.Name, x => new ColumnInfo { PropertyName = x });

            var unitType = GetUnitType(propertyInfo);
            columnInfo.Header = propertyInfo.GetDisplayName();
            columnInfo.UnitType = unitType;
            // Header, UnitType and Unit are reset on every call. A saved VisibleIndex is kept
            // unless it is -1, which marks a column that has no position yet.
            columnInfo.Unit = null;
            if (columnInfo.VisibleIndex == -1)
                columnInfo.VisibleIndex = GetVisibleIndex(propertyInfo);

            resultList.Add(columnInfo);
        }

        return resultList;
    }

    /// <summary>
    /// Ranks a property for default placement: CheckTime 0, StatusFlag 1, properties declared
    /// outside SensorData 2, and the remaining SensorData properties 3. Several columns can share
    /// the same rank.
    /// </summary>
    private static int GetVisibleIndex(PropertyInfo pProperty)
    {
        if (pProperty.Name.Equals(default(SensorData).GetPropertyName(x => x.CheckTime)))
            return 0;

        if (pProperty.Name.Equals(default(SensorData).GetPropertyName(x => x.StatusFlag)))
            return 1;

        if (pProperty.DeclaringType != typeof(SensorData))
            return 2;

        return 3;
    }

    /// <summary>
    /// Checks run in order and the first match wins: the converter name first, then DateTime or
    /// DateTime?, then the StatusFlag name, then any enum, else Default.
    /// </summary>
    private static UnitType GetUnitType(PropertyInfo pProperty)
    {
        if (pProperty.IsAttributeDefined<TypeConverterAttribute>(true))
        {
            var typeConverterAttribute = pProperty.GetCustomAttribute<TypeConverterAttribute>();

            // ConverterTypeName is text, so Contains matches it against the short class name by
            // substring rather than comparing Type objects.
            if (typeConverterAttribute.ConverterTypeName.Contains(typeof(ByteUnitConverter).Name))
                return UnitType.Size;

            if (typeConverterAttribute.ConverterTypeName.Contains(typeof(TimeUnitConverter).Name))
                return UnitType.Time;

            if (typeConverterAttribute.ConverterTypeName.Contains(typeof(TypeConverterPercentage).Name))
                return UnitType.Percentage;

            if (typeConverterAttribute.ConverterTypeName.Contains(typeof(FormattedTemperatureTypeConverter).Name))
                return UnitType.Temperature;

            if (typeConverterAttribute.ConverterTypeName.Contains(typeof(NullableNumberTypeConverter).Name))
                return UnitType.NullableNumber;

            if (typeConverterAttribute.ConverterTypeName.Contains(typeof(FormattedNumberTypeConverter).Name))
                return UnitType.FormattedNumber;

            if (typeConverterAttribute.ConverterTypeName.Contains(typeof(FormattedPingTimeTypeConverter).Name))
                return UnitType.FormattedPingTime;

            if (typeConverterAttribute.ConverterTypeName.Contains(typeof(FormattedCounterTypeConverter).Name))
                return UnitType.FormattedCounter;
        }

        if (pProperty.PropertyType == typeof(DateTime) || pProperty.PropertyType == typeof(DateTime?))
            return UnitType.DateTime;

        if (pProperty.Name.Equals(default(SensorData).GetPropertyName(x => x.StatusFlag)))
            return UnitType.SensorStatus;

        if (pProperty.PropertyType.IsEnum)
            return UnitType.Enum;

        return UnitType.Default;
    }
}
