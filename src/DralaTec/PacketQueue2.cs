/*
 * Circular byte FIFO whose add and read methods run under one lock. Initialize allocates the
 * buffer and must be called before the others. Add writes at m_rear, Peek copies from m_front,
 * Remove advances m_front, and m_size counts the bytes held.
 */
using System;
using UnityEngine;

namespace DralaTec
{
    public class PacketQueue2
    {
        private int m_size  = 0;
        private int m_rear  = 0;
        private int m_front = 0;

        private byte[] m_buf;

        private object _lock = new object();
    
        public int GetLength()
        {
            return m_size;
        }
        
        public void Initialize(int size)
        {
            m_buf   = new byte[size];
            m_size  = 0;
            m_rear  = 0;
            m_front = 0;
        }
        
        public bool Add(int len, byte[] src)
        {
            // A rejected add copies nothing and leaves every index and the size unchanged.
            lock (_lock)
            {
                // 버퍼 사이즈 넘을 시 false 리턴.
                if (m_size + len > m_buf.Length)
                    return false;

                // 인덱스 사이즈 넘을 시 남은 바이트 만큼도 복사
              if (m_rear + len > m_buf.Length)
                {
                  	if( CSUtils.IsDebug() )
                  	{
                  		Debug.LogError("CircularQueue Over");
                  	}

                    // Example with capacity 10, m_rear 8 and len 4: two bytes go to indexes 8 and
                    // 9, two go to 0 and 1, and m_rear wraps to 2.
                    int writeLen = m_buf.Length - m_rear;
                    Buffer.BlockCopy(src, 0, m_buf, m_rear,   writeLen);
                    Buffer.BlockCopy(src, writeLen, m_buf, 0, len - writeLen);
                }
                else
                    Buffer.BlockCopy(src, 0, m_buf, m_rear, len);

                m_rear += len;

                if (m_rear >= m_buf.Length)
                    m_rear -= m_buf.Length;

                m_size += len;
            }
            
            return true;
        }
        
        // 큐에서 len 만큼 가져오기
        public void Get(int len, byte[] dst)
        {
            lock (_lock)
            {
                // Monitor locks are re-entrant, so Peek and Remove take the same lock again and no
                // other thread can run between them.
                Peek(len, dst);
                Remove(len);
            }
        }
        
        /// <summary>
        /// Copies without consuming; callers must ask for no more than GetLength() bytes, because
        /// len is not compared with m_size.
        /// </summary>
        public void Peek(int len, byte[] dst)
        {
            lock (_lock)
            {
                if (m_front + len > m_buf.Length)
                {
                    int shortPart = m_buf.Length - m_front;
                    Buffer.BlockCopy(m_buf, m_front, dst, 0, shortPart);
                    Buffer.BlockCopy(m_buf, 0,       dst, shortPart, len - shortPart);
                }
                else
                    Buffer.BlockCopy(m_buf, m_front, dst, 0, len);
            }
        }
    
        public int Remove(int len)
        {
            lock (_lock)
            {
                m_front += len;

                if (m_front >= m_buf.Length)
                    m_front -= m_buf.Length;

                m_size -= len;

                return m_size;
            }
        }
    }
}
