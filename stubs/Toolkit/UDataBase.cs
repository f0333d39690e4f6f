// Stands in for the toolkit's table store: UDataBase, the base of the game's UData* row classes,
// and UDataManager, which loads the tables. A table is one JSON array of objects in
// Resources/Data/<UDataType name>.json; each object's members fill the row's properties of the
// same name (private ones too), then the row's InitValues runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public class UDataBase
{
    public int id { get; set; }
    public string name { get; set; }
    // The name of the row's table, as in UDataType.
    public string dataType { get; set; }

    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public virtual void InitValues()
    {
    }

    protected void AddValue(string key, string value)
    {
        values[key] = value;
    }

    // A column's value as the row recorded it in InitValues; null when it has none.
    public string GetValue(string key)
    {
        string value;
        return values.TryGetValue(key, out value) ? value : null;
    }

    // "6001,2" gives { 6001, 2 }; null or empty gives an empty array.
    public int[] ParseToIntArray(string text)
    {
        if (string.IsNullOrEmpty(text))
            return new int[0];
        return Array.ConvertAll(text.Split(','), s => int.Parse(s.Trim(), CultureInfo.InvariantCulture));
    }
}

public static class UDataManager
{
    private static readonly Dictionary<Type, List<UDataBase>> tables = new Dictionary<Type, List<UDataBase>>();

    public static List<T> Find<T>() where T : UDataBase
    {
        return Load(typeof(T)).ConvertAll(row => (T)row);
    }

    // Looks through every table named in UDataType; null when no row has the id.
    public static UDataBase GetValueById(int id)
    {
        foreach (string typeName in Enum.GetNames(typeof(UDataType)))
        {
            Type type = typeof(UDataBase).Assembly.GetType(typeName);
            if (type == null || !type.IsSubclassOf(typeof(UDataBase)))
                continue;
            foreach (UDataBase row in Load(type))
            {
                if (row.id == id)
                    return row;
            }
        }
        return null;
    }

    private static List<UDataBase> Load(Type type)
    {
        List<UDataBase> rows;
        if (tables.TryGetValue(type, out rows))
            return rows;
        rows = new List<UDataBase>();
        TextAsset file = Resources.Load<TextAsset>("Data/" + type.Name);
        if (file != null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            using (JsonDocument doc = JsonDocument.Parse(file.text))
            {
                foreach (JsonElement item in doc.RootElement.EnumerateArray())
                {
                    var row = (UDataBase)Activator.CreateInstance(type);
                    row.dataType = type.Name;
                    foreach (JsonProperty column in item.EnumerateObject())
                    {
                        PropertyInfo property = type.GetProperty(column.Name, flags);
                        if (property == null)
                            throw new FormatException(type.Name + " has no column " + column.Name);
                        string text = column.Value.ValueKind == JsonValueKind.String ? column.Value.GetString() : column.Value.GetRawText();
                        property.SetValue(row, Convert.ChangeType(text, property.PropertyType, CultureInfo.InvariantCulture));
                    }
                    row.InitValues();
                    rows.Add(row);
                }
            }
        }
        tables[type] = rows;
        return rows;
    }
}
