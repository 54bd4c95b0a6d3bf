using System;
using System.Text;

namespace DralaTec
{
	/// <summary>
	/// Reads what COutputBuffer writes, from offset on. Varints are read as CSConnector2.ReadVarint64
	/// reads them; the 32- and 16-bit reads keep the low bits of that value.
	/// </summary>
	public class CInputBuffer
	{
		private byte[] m_buf;
		private int m_start;
		private int m_pos;

		public CInputBuffer(byte[] buf, int offset)
		{
			m_buf = buf;
			m_start = m_pos = offset;
		}

		// Bytes read so far.
		public int Length()
		{
			return m_pos - m_start;
		}

		public long ReadVarint64()
		{
			ulong result = 0;
			for (int shift = 0; shift < 64; shift += 7)
			{
				byte b = m_buf[m_pos++];
				result |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0)
				{
					break;
				}
			}
			return (long)result;
		}

		public int ReadVarint32()
		{
			return (int)ReadVarint64();
		}

		public short ReadVarint16()
		{
			return (short)ReadVarint64();
		}

		public string ReadAsciiString()
		{
			return ReadString(Encoding.ASCII, (int)ReadVarint64());
		}

		public string ReadUnicodeString()
		{
			return ReadString(Encoding.Unicode, (int)ReadVarint64());
		}

		// A string of a fixed number of ASCII bytes, with no count before it.
		public string ReadFixedLenString(int length)
		{
			return ReadString(Encoding.ASCII, length);
		}

		public float Readfloat()
		{
			float value = BitConverter.ToSingle(m_buf, m_pos);
			m_pos += 4;
			return value;
		}

		private string ReadString(Encoding encoding, int count)
		{
			string str = encoding.GetString(m_buf, m_pos, count);
			m_pos += count;
			return str;
		}
	}
}
