/*
 * Static XML helpers: loadXml parses a TextAsset's bytes into an XmlDocument and logs the outcome,
 * writeXml saves a document as UTF-8 over an existing file, and DeserializeTextAsset loads a
 * Resources text asset and passes its text to DeserializeString, which maps the XML onto type T.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public static class RyXmlTools
{
	public static XmlDocument loadXml(TextAsset xmlFile)
	{
		MemoryStream stream = new MemoryStream(xmlFile.bytes);
		XmlReader reader = XmlReader.Create(stream);
		XmlDocument kXml = new XmlDocument();
		// A parse error is logged as a warning rather than thrown, so the caller still gets a
		// document back and must cope with it being empty.
		try
		{
			kXml.Load(reader);
		}
		catch (Exception e)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, string.Format("Error loading {0}:\n{1}", xmlFile.name, e), null);
		}
		finally
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Log, string.Format("{0} loaded", xmlFile.name), null);
		}

		return kXml;
	}

	public static void writeXml(string filepath, XmlDocument xmlDoc)
	{
		// Only an existing file is overwritten; a missing path is skipped without any message.
		if (File.Exists(filepath))
		{
			using(TextWriter tw = new StreamWriter(filepath, false, Encoding.UTF8))
			{
                xmlDoc.Save(tw);
			}
		}
	}

    public static T DeserializeTextAsset<T>(string fileName)
    {
        TextAsset asset = Resources.Load(fileName) as TextAsset;

        if (asset == null)
        {
            Debug.LogError(string.Format("[Error] {0}에 대한 TextAsset이 로드될 수 없음", fileName));
        }

        // The asset's text content is handed to DeserializeString.
        return DeserializeString<T>(asset.ToString());
    }

    public static T DeserializeString<T>(string xml)
    {
        XmlSerializer ser = new XmlSerializer(typeof(T));

        StringReader stringReader = new StringReader(xml);
        XmlTextReader reader = new XmlTextReader(stringReader);
        // With no resolver, external DTDs and entities referenced by the XML are not fetched while
        // parsing.
        reader.XmlResolver = null;
        T result = (T)ser.Deserialize(reader);
        reader.Close();
        stringReader.Close();
        return result;
    }
}
