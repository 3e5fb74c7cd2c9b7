/*
 * A Dictionary that XmlSerializer can read and write through IXmlSerializable. WriteXml emits one
 * item element per entry, and ReadXml adds one entry per child element. Keys and values go through
 * Convert in the invariant culture, so TKey and TValue must convert to and from strings.
 */
namespace VALRELIO.Org.ObjectUpdateInterface
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// 可由 XmlSerializer 读写的字典：每项为 &lt;item key="" value=""/&gt;
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Checked before ReadStartElement: an empty element has no end tag, so ReadEndElement
            // must not run for it.
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (empty)
            {
                return;
            }
            // MoveToContent skips whitespace and comments, and the loop stops at the wrapper's end
            // tag.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                // A duplicate key makes Add throw, and read entries are added to any entries
                // already present.
                Add((TKey)Convert.ChangeType(reader.GetAttribute("key"), typeof(TKey), CultureInfo.InvariantCulture), (TValue)Convert.ChangeType(reader.GetAttribute("value"), typeof(TValue), CultureInfo.InvariantCulture));
                // Skip moves past the whole item, including any child content.
                reader.Skip();
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Only the items are written; the wrapper element comes from the serializer or the caller.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<TKey, TValue> item in this)
            {
                writer.WriteStartElement("item");
                writer.WriteAttributeString("key", Convert.ToString(item.Key, CultureInfo.InvariantCulture));
                // A null value is written as an empty string.
                writer.WriteAttributeString("value", Convert.ToString(item.Value, CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
        }
    }
}
