/*
 * Takes a memory snapshot for profiling. Run gathers every loaded Texture2D, UISprite and
 * AudioClip that Resources.FindObjectsOfTypeAll finds, and _Export writes them to an XML file
 * under Application.persistentDataPath named after the current scene. The file holds the overall
 * Profiler memory figures in megabytes, then one element per type with its object count, total
 * size and one Data entry per object, sorted smallest first by MemoryComparer. The object lists
 * stay in the singleton's dictionary only for the length of a Run call.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class MemoryComparer : System.Collections.IComparer
{
	#region IComparer members

	/// <summary>
	/// Orders by Profiler runtime size, smallest first: sizes 300 and 100 return 1, so the 100-byte
	/// object sorts ahead.
	/// </summary>
	int System.Collections.IComparer.Compare(object a, object b)
	{
		int _ThisMemory = UnityEngine.Profiler.GetRuntimeMemorySize(a as UnityEngine.Object);
		int _CompareMemory = UnityEngine.Profiler.GetRuntimeMemorySize(b as UnityEngine.Object);
		if (_ThisMemory > _CompareMemory)
		{
			return 1;
		}
		else if (_ThisMemory < _CompareMemory)
		{
			return -1;
		}

		return 0;
	}

	#endregion
}

/// <summary>
/// A single instance is created on the first GetInstance call and reused afterwards.
/// </summary>
public class ProfileManager
{
	/// <summary>
	/// Created on the first Run and reused by each later sort.
	/// </summary>
	private MemoryComparer m_Comparer = null;
	
#region 싱글톤
	
	private static ProfileManager m_Instance = null;
	
	public static ProfileManager GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new ProfileManager();
		}
		return m_Instance;
	}
	
#endregion	
	
	private System.Collections.Generic.Dictionary<string, UnityEngine.Object[]> m_ObjectList = 
		new System.Collections.Generic.Dictionary<string, UnityEngine.Object[]>();
	
	public void Run()
	{
		if (m_Comparer == null)
		{
			m_Comparer = new MemoryComparer();
		}
		// Keys are full type names such as "UnityEngine.Texture2D" and later become XML element
		// names; Dictionary.Add throws on a key already present, so Run depends on the Clear below
		// having emptied the dictionary.
		m_ObjectList.Add(typeof(Texture2D).ToString(), Resources.FindObjectsOfTypeAll(typeof(Texture2D)));
		m_ObjectList.Add(typeof(UISprite).ToString(), Resources.FindObjectsOfTypeAll(typeof(UISprite)));
		m_ObjectList.Add(typeof(AudioClip).ToString(), Resources.FindObjectsOfTypeAll(typeof(AudioClip)));

		_Export();
		
		m_ObjectList.Clear();
	}
	
	/// <summary>
	/// Bytes per megabyte, 1,048,576, so 5,242,880 bytes divided by it gives 5.
	/// </summary>
	private float fUnit = 1024.0f * 1024.0f;
	
	private void _Export()
	{
		XmlDocument _Document = new XmlDocument();
		
		// Write Declaration
		_Document.AppendChild(_Document.CreateXmlDeclaration("1.0", "utf-8", "yes"));
		
		// Write Resources
		XmlNode _RootNode = _Document.CreateNode(XmlNodeType.Element, "Resources", string.Empty);
		_Document.AppendChild(_RootNode);
		
		XmlElement _MemoryNode = _Document.CreateElement("Memory");
		_RootNode.AppendChild(_MemoryNode);
		
		uint _Memory = Profiler.GetTotalAllocatedMemory();
		uint _Reserved = Profiler.GetTotalReservedMemory();
		uint _UnusedReserved = Profiler.GetTotalUnusedReservedMemory();
		uint _MonoHeap = Profiler.GetMonoHeapSize();
		uint _MonoUsed = Profiler.GetMonoUsedSize();

		XmlAttribute _TotalMemoryAttribute = _Document.CreateAttribute("Total");
		// The five uint values are added in uint arithmetic before the float conversion, so the
		// sum wraps if it passes uint.MaxValue.
		_TotalMemoryAttribute.Value = ((float)(_Memory + _Reserved + _UnusedReserved + _MonoHeap + _MonoUsed) / fUnit).ToString();
		_MemoryNode.SetAttributeNode(_TotalMemoryAttribute);
		
		XmlAttribute _AllocatedMemoryAttribute = _Document.CreateAttribute("Allocate");
		_AllocatedMemoryAttribute.Value = ((float)_Memory / fUnit).ToString();
		_MemoryNode.SetAttributeNode(_AllocatedMemoryAttribute);
			
		XmlAttribute _ReservedMemoryAttribute = _Document.CreateAttribute("Reserved");
		_ReservedMemoryAttribute.Value = ((float)_Reserved / fUnit).ToString();
		_MemoryNode.SetAttributeNode(_ReservedMemoryAttribute);
			
		XmlAttribute _UnUsedReservedMemoryAttribute = _Document.CreateAttribute("UnusedReserved");
		_UnUsedReservedMemoryAttribute.Value = ((float)_UnusedReserved / fUnit).ToString();
		_MemoryNode.SetAttributeNode(_UnUsedReservedMemoryAttribute);
			
		XmlAttribute _MonoHeapMemoryAttribute = _Document.CreateAttribute("MonoHeap");
		_MonoHeapMemoryAttribute.Value = ((float)_MonoHeap / fUnit).ToString();
		_MemoryNode.SetAttributeNode(_MonoHeapMemoryAttribute);
			
		XmlAttribute _MonoUsedMemoryAttribute = _Document.CreateAttribute("MonoUsed");
		_MonoUsedMemoryAttribute.Value = ((float)_MonoUsed / fUnit).ToString();
		_MemoryNode.SetAttributeNode(_MonoUsedMemoryAttribute);
		
		int _TypeCount = m_ObjectList.Count;
		System.Collections.Generic.Dictionary<string, UnityEngine.Object[]>.Enumerator _Enumerator = 
			m_ObjectList.GetEnumerator();
		// Steps the enumerator exactly Count times, so each MoveNext lands on a real entry;
		// Dictionary order is not guaranteed, so type elements may appear in any order.
		for (int _Type = 0; _Type < _TypeCount; ++_Type)
		{
			_Enumerator.MoveNext();

			UnityEngine.Object[] _Objects = _Enumerator.Current.Value;
			// Sorts the array in place, so the Data entries below come out in ascending size.
			System.Array.Sort(_Objects, m_Comparer);
			
			XmlElement _Element = _Document.CreateElement(_Enumerator.Current.Key);
			_RootNode.AppendChild(_Element);
			
			XmlAttribute _CountAttribute = _Document.CreateAttribute("Count");
			_CountAttribute.Value = _Objects.Length.ToString();
			_Element.SetAttributeNode(_CountAttribute);
			
			int n = 0;
			for (int _Count = 0; _Count < _Objects.Length; ++_Count)
			{
				XmlElement _Data = _Document.CreateElement("Data");
				_Element.AppendChild(_Data);
				
				XmlAttribute _NameAttribute = _Document.CreateAttribute("Name");
				_NameAttribute.Value = _Objects[_Count].name;
				_Data.SetAttributeNode(_NameAttribute);
				
				XmlAttribute _IDAttribute = _Document.CreateAttribute("ID");
				_IDAttribute.Value = _Objects[_Count].GetInstanceID().ToString();
				_Data.SetAttributeNode(_IDAttribute);				
				
				XmlAttribute _MemoryAttribute = _Document.CreateAttribute("Memory");
				// The int byte count divided by the float unit gives megabytes, e.g. 524,288 bytes
				// gives "0.5".
				_MemoryAttribute.Value = ((float)(Profiler.GetRuntimeMemorySize(_Objects[_Count]) / fUnit)).ToString();
				_Data.SetAttributeNode(_MemoryAttribute);
				
				// Adds up raw bytes in an int for the per-type total written after the loop.
				n += Profiler.GetRuntimeMemorySize(_Objects[_Count]);
			}
			
			XmlAttribute _TotalMemoryAttribute2 = _Document.CreateAttribute("Memory");
			// E.g. n = 3,145,728 bytes is written as "3".
			_TotalMemoryAttribute2.Value = ((float)(n / fUnit)).ToString();
			_Element.SetAttributeNode(_TotalMemoryAttribute2);
		}
		
		// Each scene writes its own file name, so a second Run in the same scene overwrites the
		// earlier file.
		string _FilePath = string.Format("{0}/{1}_Memory.xml", Application.persistentDataPath, GameState.m_CurrentScene);
		_Document.Save(_FilePath);
	}	
}
