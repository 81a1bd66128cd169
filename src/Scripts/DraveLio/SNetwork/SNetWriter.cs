using System;
using System.Buffers.Binary;
using System.Text;


namespace SNetwork
{
	// Writes a packet's fields one after another into a byte buffer, little-endian.
	// string and byte[] go as an Int32 length (-1 for null) and their bytes (UTF-8 for string).
	// SNetReader reads them back in the same order.
	public class SNetWriter
	{
		private byte[]	m_Buffer	= new byte[64];
		private int		m_Length	= 0;

		public byte[] ToArray()
		{
			byte[] result = new byte[m_Length];
			Buffer.BlockCopy(m_Buffer, 0, result, 0, m_Length);
			return result;
		}

		private Span<byte> Append(int Size)
		{
			if (m_Length + Size > m_Buffer.Length)
			{
				Array.Resize(ref m_Buffer, Math.Max(m_Buffer.Length * 2, m_Length + Size));
			}

			Span<byte> span = new Span<byte>(m_Buffer, m_Length, Size);
			m_Length += Size;
			return span;
		}

		public void Write(bool Value)
		{
			Append(1)[0] = (byte)(Value ? 1 : 0);
		}

		public void Write(byte Value)
		{
			Append(1)[0] = Value;
		}

		public void Write(ushort Value)
		{
			BinaryPrimitives.WriteUInt16LittleEndian(Append(2), Value);
		}

		public void Write(int Value)
		{
			BinaryPrimitives.WriteInt32LittleEndian(Append(4), Value);
		}

		public void Write(long Value)
		{
			BinaryPrimitives.WriteInt64LittleEndian(Append(8), Value);
		}

		public void Write(float Value)
		{
			BinaryPrimitives.WriteSingleLittleEndian(Append(4), Value);
		}

		public void Write(double Value)
		{
			BinaryPrimitives.WriteDoubleLittleEndian(Append(8), Value);
		}

		public void Write(string Value)
		{
			Write(Value == null ? null : Encoding.UTF8.GetBytes(Value));
		}

		public void Write(byte[] Value)
		{
			if (Value == null)
			{
				Write(-1);
				return;
			}

			Write(Value.Length);
			Value.CopyTo(Append(Value.Length));
		}

		public void Write(INetSerialize Value)
		{
			Value.Write(this);
		}
	}
}
