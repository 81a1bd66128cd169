using System;


namespace SNetwork
{
	// The Read(ref x) forms of SNetReader (packets use both Read(out x) and Read(ref x)). C# cannot overload on
	// ref against out, so these are extension methods: they read as Read(out x) does, and leave x as it was
	// when the data has run out.
	public static class SNetReaderExtension
	{
		public static bool Read(this SNetReader Reader, ref bool Value)
		{
			bool v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}

		public static bool Read(this SNetReader Reader, ref byte Value)
		{
			byte v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}

		public static bool Read(this SNetReader Reader, ref ushort Value)
		{
			ushort v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}

		public static bool Read(this SNetReader Reader, ref int Value)
		{
			int v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}

		public static bool Read(this SNetReader Reader, ref long Value)
		{
			long v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}

		public static bool Read(this SNetReader Reader, ref float Value)
		{
			float v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}

		public static bool Read(this SNetReader Reader, ref double Value)
		{
			double v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}

		public static bool Read(this SNetReader Reader, ref byte[] Value)
		{
			byte[] v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}

		public static bool Read(this SNetReader Reader, ref string Value)
		{
			string v;
			if (Reader.Read(out v) == false) return false;
			Value = v;
			return true;
		}
	}
}
