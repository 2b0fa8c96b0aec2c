using System;

namespace ForeignMigratorCore
{
    /// <summary>
    /// Guid - string.
    /// </summary>
    public class GuidFormatConverter
    {
        /// <summary>
        /// Converts guid to XML format (capital letters except lower letter preffix).
        /// </summary>
        /// <param name="guid">Guid.</param>
        /// <returns>GUID in XML format.</returns>
        /// <exception cref="ArgumentException"/>
        public static string ToXMLFormat(string guid)
        {
            // Null, empty or malformed input throws ArgumentException; a parse failure keeps the
            // FormatException as the inner exception.
            if (guid == null || guid == string.Empty)
                throw new System.ArgumentException("guid");

            Guid result;
            try
            {
                result = new Guid(guid);
            }
            catch (FormatException e)
            {
                throw new ArgumentException("guid", e);
            }

            return ToXMLFormat(result);
        }

        /// <summary>
        /// Braced uppercase with only the third group lowercased, e.g.
        /// {0A1B2C3D-4E5F-6a7b-8C9D-0E1F2A3B4C5D}.
        /// </summary>
        public static string ToXMLFormat(Guid guid)
        {
            // first of all make a string with capital letters
            string result = guid.ToString("B").ToUpper();
            // then toggle case in buffer only for prefix letter
            string[] separatedGuid = result.Split('-');
            separatedGuid[2] = separatedGuid[2].ToLower();
            return String.Join("-", separatedGuid);
        }

        public static string ToDbFormat(string guid)
        {
            if ((guid == null) || (guid == string.Empty))
                throw new ArgumentException("guid");

            Guid result;

            try
            {
                result = new Guid(guid);
            }
            catch (FormatException e)
            {
                throw new ArgumentException("guid", e);
            }

            return ToDbFormat(result);
        }

        /// <summary>
        /// Hyphenated form with no braces, in the default lowercase.
        /// </summary>
        public static string ToDbFormat(Guid guid)
        {
            // Letter case isn't important for a database, so conversion won't effect performance
            return guid.ToString("D");
        }
    }
}
