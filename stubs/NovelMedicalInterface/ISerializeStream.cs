// Stand-in for the workstation's serialise stream (NovelMedicalInterface.Serialize): the interface
// the activity is handed, and the in-memory stream the stand-in workstation hands it.
using System.Collections.Generic;

namespace NovelMedicalInterface.Serialize
{
    public interface ISerializeStream
    {
        bool IsSaving();
        void WriteString(string strValue);
        string ReadString();
    }

    public class NovelMemorySerializeStream : ISerializeStream
    {
        private readonly List<string> m_values = new List<string>();
        private bool m_bSaving = true;
        private int m_nReadIndex;

        public bool IsSaving()
        {
            return m_bSaving;
        }

        public void WriteString(string strValue)
        {
            m_values.Add(strValue);
        }

        public string ReadString()
        {
            return m_values[m_nReadIndex++];
        }

        /// <summary>
        /// Turns the stream to loading, from its first value.
        /// </summary>
        public void BeginLoading()
        {
            m_bSaving = false;
            m_nReadIndex = 0;
        }
    }
}
