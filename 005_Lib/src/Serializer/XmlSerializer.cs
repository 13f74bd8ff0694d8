using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace Lib.Serializer
{
	/// <summary>
	/// Obiekt zapisujący się do dokumentu XmlSerializer i odczytywany statyczną metodą Deserialize
	/// </summary>
	public interface IXmlSerializable
	{
		void Serialize(XmlSerializer doc, XmlNode node);
	}

	/// <summary>
	/// Dokument XML z zapisem i odczytem wartości węzłów podrzędnych po nazwie.
	/// Lista: jeden węzeł "elem" na element (wartość prosta w jego węźle "item"),
	/// słownik: węzeł "elem" z węzłami "key" i "value" na wpis, enum po nazwie.
	/// </summary>
	public class XmlSerializer : XmlDocument
	{
		/// <summary>
		/// Tworzy pusty węzeł; bez rodzica staje się głównym węzłem dokumentu
		/// </summary>
		public XmlNode CreateNode(XmlNode parent, string name)
		{
			XmlNode node = CreateElement(name);
			if (parent == null)
				AppendChild(node);
			else
				parent.AppendChild(node);
			return node;
		}

		public XmlNode CreateNode(XmlNode parent, string name, string value)
		{
			return CreateNode(parent, name, (object)value);
		}

		public XmlNode CreateNode(XmlNode parent, string name, object value)
		{
			XmlNode node = CreateNode(parent, name);
			ZapiszWartosc(node, value, false);
			return node;
		}

		private void ZapiszWartosc(XmlNode node, object value, bool elementListy)
		{
			if (value == null)
				return;
			if (value is IXmlSerializable)
				((IXmlSerializable)value).Serialize(this, node);
			else if (value is IDictionary)
			{
				foreach (DictionaryEntry wpis in (IDictionary)value)
				{
					XmlNode item = CreateNode(node, "elem");
					CreateNode(item, "key", wpis.Key);
					CreateNode(item, "value", wpis.Value);
				}
			}
			else if (value is IEnumerable && !(value is string))
			{
				foreach (object element in (IEnumerable)value)
					ZapiszWartosc(CreateNode(node, "elem"), element, true);
			}
			else if (elementListy)
				CreateNode(node, "item", value is Enum ? (object)Convert.ToInt64(value) : value);
			else if (value is DateTime)
				node.InnerText = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			else
				node.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public XmlAttribute CreateAttribute(XmlNode node, string name, string value)
		{
			XmlAttribute attribute = CreateAttribute(name);
			attribute.Value = value;
			node.Attributes.Append(attribute);
			return attribute;
		}

		/// <summary>
		/// Pierwszy węzeł podrzędny o podanej nazwie albo null
		/// </summary>
		public XmlNode GetChild(XmlNode node, string name)
		{
			return node == null ? null : node[name];
		}

		public string GetAsString(XmlNode node, string name)
		{
			return GetAsString(node, name, "");
		}

		public string GetAsString(XmlNode node, string name, string defaultValue)
		{
			XmlNode child = GetChild(node, name);
			return child == null ? defaultValue : child.InnerText;
		}

		public int GetAsInt(XmlNode node, string name)
		{
			return GetAsInt(node, name, 0);
		}

		public int GetAsInt(XmlNode node, string name, int defaultValue)
		{
			XmlNode child = GetChild(node, name);
			return child == null ? defaultValue : int.Parse(child.InnerText, CultureInfo.InvariantCulture);
		}

		public bool GetAsBool(XmlNode node, string name)
		{
			return GetAsBool(node, name, false);
		}

		public bool GetAsBool(XmlNode node, string name, bool defaultValue)
		{
			XmlNode child = GetChild(node, name);
			return child == null ? defaultValue : bool.Parse(child.InnerText);
		}

		public DateTime GetAsDateTime(XmlNode node, string name)
		{
			return GetAsDateTime(node, name, DateTime.MinValue);
		}

		public DateTime GetAsDateTime(XmlNode node, string name, DateTime defaultValue)
		{
			XmlNode child = GetChild(node, name);
			return child == null ? defaultValue : DateTime.Parse(child.InnerText, CultureInfo.InvariantCulture);
		}

		public T GetAsEnum<T>(XmlNode node, string name, T defaultValue)
		{
			XmlNode child = GetChild(node, name);
			return child == null ? defaultValue : (T)Enum.Parse(typeof(T), child.InnerText);
		}
	}
}
