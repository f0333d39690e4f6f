using System;
using System.Collections.Generic;

public class UDataUtils
{
    static Dictionary<string, UDataType> typeCache = new Dictionary<string, UDataType>();
    public static UDataType GetDataTypeById(int id)
    {
        var _todata = UDataManager.GetValueById(id);

        return GetDataType(_todata);
    }

    public static UDataType GetDataType(UDataBase __data)
    {
        var _return = UDataType.未定义;
        if (null == __data)
        {
            return _return;
        }

        var _str = __data.dataType;
        if (string.IsNullOrEmpty(_str))
        {
            return _return;
        }

        if (typeCache.ContainsKey(_str))
        {
            _return = typeCache[_str];
        }
        else
        {
            _return = (UDataType)Enum.Parse(typeof(UDataType), _str);
            typeCache[_str] = _return;
        }
        return _return;
    }

    public static bool IsTypeOf(int __id, UDataType __type)
    {
        var _ty = GetDataTypeById(__id);
        return _ty == __type;
    }

    public static bool IsTypeOf(UDataBase __data, UDataType __type)
    {
        if (null == __data)
        {
            return false;
        }

        var _ty = GetDataType(__data);
        return _ty == __type;
    }
}
