using System.Collections.Generic;

namespace kanji
{
    /// <summary>
    /// The row of pressed characters. Codes go in at the back; when the row is full the oldest
    /// falls out at the front, and a combination takes codes back off the back. Read(0) is the
    /// front, the leftmost cell drawn.
    /// </summary>
    public class Queue_2direction
    {
        private List<int> m_list = new List<int>();
        private int max_num;

        public Queue_2direction(int max_num)
        {
            this.max_num = max_num;
        }

        public void Enqueue(int code)
        {
            // Full: the oldest code, at the front, makes room.
            while (m_list.Count > 0 && m_list.Count >= max_num)
            {
                m_list.RemoveAt(0);
            }
            m_list.Add(code);
        }

        /// <summary>
        /// Removes the last code, at the back; an empty row stays empty.
        /// </summary>
        public void Dequeue2()
        {
            if (m_list.Count > 0)
            {
                m_list.RemoveAt(m_list.Count - 1);
            }
        }

        public int Length()
        {
            return m_list.Count;
        }

        public int Read(int i)
        {
            return m_list[i];
        }

        // -1 means "no character", as in dictionary_unicode, so get_kanji finds nothing for it.
        public int ReadLast()
        {
            if (m_list.Count < 1)
            {
                return -1;
            }
            return m_list[m_list.Count - 1];
        }

        public int ReadSecondLast()
        {
            if (m_list.Count < 2)
            {
                return -1;
            }
            return m_list[m_list.Count - 2];
        }

        public void Clear()
        {
            m_list.Clear();
        }
    }
}
