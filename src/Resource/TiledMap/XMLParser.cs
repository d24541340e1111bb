/*
 * Turns a Unity text asset into an object of any class type by running XmlSerializer over its
 * text; a missing asset is logged and yields null instead of throwing.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace Resource.TiledMap
{
    public class XMLParser
    {
        public static T LoadFromXml<T>(TextAsset xml) where T : class
        {
            if (xml == null)
            {
                Debug.LogError("Can not file xml file!! .... ");
                return null;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            System.IO.StringReader reader = new System.IO.StringReader(xml.text);

            object item = serializer.Deserialize(reader);
            T data = (T)item;

            return data;
        }
    }
}
