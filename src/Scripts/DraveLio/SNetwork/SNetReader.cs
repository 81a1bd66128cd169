using System;
using System.Buffers.Binary;
using System.Text;


namespace SNetwork
{
	// Reads back, in the same order, what SNetWriter wrote.
	// Once the data runs out a Read returns false (an out value is left at its default, a ref value as it was),
	// and so does every Read after it: a packet stops reading where its data ends.
	public class SNetReader
	{
		// A received packet (what RecvSessionDelegate gets) is its protocol number (UInt16) followed by its body.
		public const int PROTOCOL_SIZE = 2;

		private byte[]	m_Buffer;
		private int		m_Offset;
		private int		m_End;
		private bool	m_OutOfData	= false;

		public SNetReader(byte[] Buffer) : this(Buffer, 0, Buffer.Length)
		{
		}

		public SNetReader(byte[] Buffer, int Offset, int Count)
		{
			m_Buffer	= Buffer;
			m_Offset	= Offset;
			m_End		= Offset + Count;
		}

		public static ushort GetProtocol(byte[] Packet)
		{
			return BinaryPrimitives.ReadUInt16LittleEndian(Packet);
		}

		// Reads a received packet's body into Body; false if the body was shorter than Body expects.
		public static bool ReadPacket(byte[] Packet, INetSerialize Body)
		{
			return new SNetReader(Packet, PROTOCOL_SIZE, Packet.Length - PROTOCOL_SIZE).Read(Body);
		}

		// Takes Size bytes and returns where they start, or -1 (and no more data from now on) if there are not that many.
		private int Take(int Size)
		{
			if (m_OutOfData || Size < 0 || Size > m_End - m_Offset)
			{
				m_OutOfData = true;
				m_Offset = m_End;
				return -1;
			}

			int at = m_Offset;
			m_Offset += Size;
			return at;
		}

		public bool Read(out bool Value)
		{
			byte b;
			bool ok = Read(out b);
			Value = b != 0;
			return ok;
		}

		public bool Read(out byte Value)
		{
			int at = Take(1);
			Value = at < 0 ? (byte)0 : m_Buffer[at];
			return at >= 0;
		}

		public bool Read(out ushort Value)
		{
			int at = Take(2);
			Value = at < 0 ? (ushort)0 : BinaryPrimitives.ReadUInt16LittleEndian(new ReadOnlySpan<byte>(m_Buffer, at, 2));
			return at >= 0;
		}

		public bool Read(out int Value)
		{
			int at = Take(4);
			Value = at < 0 ? 0 : BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(m_Buffer, at, 4));
			return at >= 0;
		}

		public bool Read(out long Value)
		{
			int at = Take(8);
			Value = at < 0 ? 0 : BinaryPrimitives.ReadInt64LittleEndian(new ReadOnlySpan<byte>(m_Buffer, at, 8));
			return at >= 0;
		}

		public bool Read(out float Value)
		{
			int at = Take(4);
			Value = at < 0 ? 0 : BinaryPrimitives.ReadSingleLittleEndian(new ReadOnlySpan<byte>(m_Buffer, at, 4));
			return at >= 0;
		}

		public bool Read(out double Value)
		{
			int at = Take(8);
			Value = at < 0 ? 0 : BinaryPrimitives.ReadDoubleLittleEndian(new ReadOnlySpan<byte>(m_Buffer, at, 8));
			return at >= 0;
		}

		public bool Read(out byte[] Value)
		{
			Value = null;

			int length;
			if (Read(out length) == false) return false;
			if (length == -1) return true;

			int at = Take(length);	// a length below -1 is bad data, which Take refuses too
			if (at < 0) return false;

			Value = new byte[length];
			Buffer.BlockCopy(m_Buffer, at, Value, 0, length);
			return true;
		}

		public bool Read(out string Value)
		{
			byte[] bytes;
			bool ok = Read(out bytes);
			Value = bytes == null ? null : Encoding.UTF8.GetString(bytes);
			return ok;
		}

		// Fills Value with its own Read; false if the data ran out before it was whole.
		public bool Read(INetSerialize Value)
		{
			Value.Read(this);
			return m_OutOfData == false;
		}
	}
}
