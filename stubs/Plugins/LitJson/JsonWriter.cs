// Stand-in for LitJSON's JsonWriter (namespace LitJson), which the IAP code uses to write purchases and results as
// JSON text. Written from those calls: WriteObjectStart/End, WriteArrayStart/End, WritePropertyName, Write of a
// string or an int, into a StringBuilder given to it or one of its own, and ToString. It writes compact JSON (no
// spaces), strings escaped by System.Text.Json (non-ASCII kept as it is), a null string as null, and throws
// InvalidOperationException when a call would make the text malformed (a value where a property name is due, an
// end that does not match its start). What it does not do: the rest of LitJSON (JsonMapper, JsonData, JsonReader),
// pretty printing, or writing to a TextWriter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
	public class JsonWriter
	{
		enum Scope { Root, Array, Object }

		class Level
		{
			public Scope scope;
			public int count;
			public bool nameWritten;
		}

		readonly StringBuilder m_sb;
		readonly Stack<Level> m_levels = new Stack<Level>();

		public JsonWriter() : this(new StringBuilder()) { }

		public JsonWriter(StringBuilder sb)
		{
			m_sb = sb ?? throw new ArgumentNullException(nameof(sb));
			m_levels.Push(new Level { scope = Scope.Root });
		}

		public void WriteObjectStart()
		{
			BeginValue();
			m_sb.Append('{');
			m_levels.Push(new Level { scope = Scope.Object });
		}

		public void WriteObjectEnd()
		{
			End(Scope.Object);
			m_sb.Append('}');
		}

		public void WriteArrayStart()
		{
			BeginValue();
			m_sb.Append('[');
			m_levels.Push(new Level { scope = Scope.Array });
		}

		public void WriteArrayEnd()
		{
			End(Scope.Array);
			m_sb.Append(']');
		}

		public void WritePropertyName(string propertyName)
		{
			Level level = m_levels.Peek();
			if (level.scope != Scope.Object || level.nameWritten)
				throw new InvalidOperationException("JsonWriter: a property name can only come inside an object, before its value.");
			if (propertyName == null)
				throw new ArgumentNullException(nameof(propertyName));
			if (level.count > 0)
				m_sb.Append(',');
			AppendString(propertyName);
			m_sb.Append(':');
			level.nameWritten = true;
		}

		public void Write(string str)
		{
			BeginValue();
			if (str == null)
				m_sb.Append("null");
			else
				AppendString(str);
		}

		public void Write(int number)
		{
			BeginValue();
			m_sb.Append(number.ToString(CultureInfo.InvariantCulture));
		}

		public override string ToString() { return m_sb.ToString(); }

		void BeginValue()
		{
			Level level = m_levels.Peek();
			switch (level.scope)
			{
				case Scope.Root:
					if (level.count > 0)
						throw new InvalidOperationException("JsonWriter: the text already holds its one value.");
					break;
				case Scope.Array:
					if (level.count > 0)
						m_sb.Append(',');
					break;
				case Scope.Object:
					if (!level.nameWritten)
						throw new InvalidOperationException("JsonWriter: a value inside an object needs its property name first.");
					level.nameWritten = false;
					break;
			}
			level.count++;
		}

		void End(Scope scope)
		{
			Level level = m_levels.Peek();
			if (level.scope != scope || level.nameWritten)
				throw new InvalidOperationException("JsonWriter: the " + scope.ToString().ToLowerInvariant() + " end does not match what is open.");
			m_levels.Pop();
		}

		void AppendString(string s)
		{
			m_sb.Append('"');
			m_sb.Append(JsonEncodedText.Encode(s, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).ToString());
			m_sb.Append('"');
		}
	}
}
