/*
 * An immutable, serializable record of one log entry. Its level, message, details and timestamp
 * are fixed by the constructor, exposed read-only, and rendered together by ToString.
 */
using System;

namespace ForeignMigratorCore.Logger
{
    [Serializable]
    public class LogData
    {
        private readonly LogLevel m_level;
        public LogLevel Level { get { return m_level; } }

        private readonly string m_message;
        public string Message { get { return m_message; } }

        private readonly string m_details;
        public string DetailMessage { get { return m_details; } }

        private readonly DateTime m_date;
        public DateTime Date { get { return m_date; } }

        public LogData(LogLevel level, string message, string details, DateTime date)
        {
            m_level = level;
            m_message = message;
            m_details = details;
            m_date = date;
        }

        public override string ToString()
        {
            // "F" is the current culture's full date and long time pattern, and the level is
            // printed by its enum member name.
            return String.Format(
                "Date: {0}; Level: {1}; Message: {2}; Details: {3}",
                m_date.ToString("F"),
                m_level.ToString(),
                m_message,
                m_details);
        }
    }
}
