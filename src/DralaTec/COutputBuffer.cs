using System;
using System.Text;

namespace DralaTec
{
	/// <summary>
	/// Writes a packet body from offset on: LEB128 varints (7 bits a byte, low group first; a
	/// negative value is its 64-bit two's complement, 10 bytes), strings as a varint byte count and
	/// their ASCII or UTF-16LE bytes, floats as 4 little-endian bytes.
	/// </summary>
	public class COutputBuffer
	{
		private byte[] m_buf;
		private int m_start;
		private int m_pos;

		public COutputBuffer(byte[] buf, int offset = 0)
		{
			m_buf = buf;
			m_start = m_pos = offset;
		}

		// Bytes written so far.
		public int Length()
		{
			return m_pos - m_start;
		}

		public void WriteVariant64(long value)
		{
			ulong v = (ulong)value;
			while (v >= 0x80)
			{
				m_buf[m_pos++] = (byte)(v | 0x80);
				v >>= 7;
			}
			m_buf[m_pos++] = (byte)v;
		}

		public void WriteVariant32(int value)
		{
			WriteVariant64(value);
		}

		public void WriteASCIIString(string str)
		{
			WriteBytes(Encoding.ASCII.GetBytes(str));
		}

		public void WriteUnicodeString(string str)
		{
			WriteBytes(Encoding.Unicode.GetBytes(str));
		}

		public void WriteFloat(float value)
		{
			BitConverter.GetBytes(value).CopyTo(m_buf, m_pos);
			m_pos += 4;
		}

		private void WriteBytes(byte[] bytes)
		{
			WriteVariant64(bytes.Length);
			bytes.CopyTo(m_buf, m_pos);
			m_pos += bytes.Length;
		}
	}
}
