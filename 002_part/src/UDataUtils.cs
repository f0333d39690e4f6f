/*
 * Maps a data row to a UDataType value by parsing the row's dataType string as an enum name, and
 * caches each parsed name in a static dictionary so later rows skip Enum.Parse. Lookups by id
 * first fetch the row through UDataManager.GetValueById.
 */
using System;
using System.Collections.Generic;

public class UDataUtils
{
    static Dictionary<string, UDataType> typeCache = new Dictionary<string, UDataType>();
    public static UDataType GetDataTypeById(int id)
    {
        return GetDataType(UDataManager.GetValueById(id));
    }

    public static UDataType GetDataType(UDataBase data)
    {
        // A null row or an empty type name falls back to 未定义.
        var result = UDataType.未定义;
        if (null == data)
        {
            return result;
        }

        var typeName = data.dataType;
        if (string.IsNullOrEmpty(typeName))
        {
            return result;
        }

        if (typeCache.ContainsKey(typeName))
        {
            result = typeCache[typeName];
        }
        else
        {
            // Enum.Parse throws ArgumentException for a name with no matching member, and nothing
            // is cached in that case.
            result = (UDataType)Enum.Parse(typeof(UDataType), typeName);
            typeCache[typeName] = result;
        }
        return result;
    }

    public static bool IsTypeOf(int id, UDataType type)
    {
        return GetDataTypeById(id) == type;
    }

    public static bool IsTypeOf(UDataBase data, UDataType type)
    {
        // A null row therefore never matches, even when asked about 未定义, which GetDataType would
        // return for it.
        if (null == data)
        {
            return false;
        }

        return GetDataType(data) == type;
    }
}
