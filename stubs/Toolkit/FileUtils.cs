// Stands in for the toolkit's file helper (UnityGameAssist.FileUtils): reads an XML list shipped as
// a TextAsset under Resources.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace UnityGameAssist
{
    public static class FileUtils
    {
        // Resources/<name>.xml holds an <ArrayOf{T}> as XmlSerializer writes a List<T>; the list is
        // cleared and refilled from it.
        public static void ReadXml<T>(string name, ref List<T> list)
        {
            TextAsset file = Resources.Load<TextAsset>(name);
            var rows = (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(new StringReader(file.text));
            list.Clear();
            list.AddRange(rows);
        }
    }
}
