/*
 * A value type-like class that names a dump format by an ID string and a Version, with
 * case-insensitive ID comparison. Equals, the == and != operators and GetHashCode all lowercase
 * the ID before using it, so "XML" with 1.0 and "xml" with 1.0 are equal and hash the same.
 * Versions are compared by value through the Version equality operator. Both the implicit string
 * conversion and ToString render the same text, for example "xml (1.2)".
 */
using System;

namespace ForeignMigratorCore
{
    /// <summary>
    /// Defines format of dump and it's version.
    /// </summary>
    public class DumpFormat
    {
        string m_FormatID;
        Version m_FormatVersion;

        public DumpFormat()
        {
            m_FormatID = "";
            m_FormatVersion = new Version();
        }

        /// <summary>
        /// Null arguments become an empty ID and a 0.0 Version, so the comparison methods can call
        /// ToLower and compare versions without meeting null.
        /// </summary>
        public DumpFormat(string formatID, Version formatVersion)
        {
            if (formatID == null)
                formatID = string.Empty;
            if (formatVersion == null)
                formatVersion = new Version();

            m_FormatID = formatID;
            m_FormatVersion = formatVersion;
        }

        /// <summary>
        /// ID of the dump format.
        /// </summary>
        public string ID
        {
            get { return m_FormatID; }
            set { m_FormatID = value; }
        }

        /// <summary>
        /// Version of the dump format.
        /// </summary>
        public Version Version
        {
            get { return m_FormatVersion; }
            set { m_FormatVersion = value; }
        }

        public override bool Equals(object o)
        {
            if (o == null || !(o is DumpFormat))
                return false;

            DumpFormat currentDumpFormat = (o as DumpFormat);
            return ((m_FormatID.ToLower() == currentDumpFormat.m_FormatID.ToLower()) &&
                (m_FormatVersion == currentDumpFormat.m_FormatVersion));
        }

        /// <summary>
        /// The lowercased ID is hashed so that formats that are Equal despite different ID casing
        /// produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return  m_FormatID.ToLower().GetHashCode() ^
					m_FormatVersion.GetHashCode();
        }

		public static bool operator ==(DumpFormat format1, DumpFormat format2)
		{
			if ((((object)format1) == null) && (((object)format2) == null))
				return true;

			if ((((object)format1) == null) || (((object)format2) == null))
				return false;

			return (format1.m_FormatID.ToLower() == format2.m_FormatID.ToLower()) &&
					(format1.m_FormatVersion == format2.m_FormatVersion);
		}

		public static bool operator !=(DumpFormat format1, DumpFormat format2)
		{
			return !(format1 == format2);
		}

        /// <summary>
        /// Builds the same "ID (version)" text as ToString, so a DumpFormat can be passed wherever
        /// a string is expected.
        /// </summary>
        public static implicit operator string(DumpFormat format) 
        {
            return format.m_FormatID + " (" + format.Version.ToString() + ")";
        }

        public override string ToString()
        {
            return String.Format("{0} ({1})", m_FormatID, Version);
        }
    }
}
