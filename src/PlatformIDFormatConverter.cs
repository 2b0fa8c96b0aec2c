using System;

namespace ForeignMigratorCore
{
    /// <summary>
    /// Accepts platform IDs that are GUIDs written in any Guid-parsable form and normalizes them.
    /// </summary>
    public class PlatformIDFormatConverter
    {
        /// <summary>
        /// Converts platform ID to XML format (capital letters, lower letter preffix).
        /// </summary>
        /// <param name="platformID">Platform ID.</param>
        /// <returns>Platform ID in XML format.</returns>
        /// <exception cref="ArgumentException"/>
        public static string TryConvertToXMLFormat(string platformID, bool throwEx)
        {
            // Empty input always throws, whatever throwEx is set to.
            if (platformID == null || platformID == string.Empty)
                throw new System.ArgumentException("platformID");

            Guid platform;
            try
            {
                platform = new Guid(platformID);
            }
            catch (FormatException e)
            {
                // When throwEx is false, an ID that is not a GUID is returned unchanged.
                if (throwEx)
                    throw new ArgumentException("platformID", e);
                else
                    return platformID;
            }

            return GuidFormatConverter.ToXMLFormat(platform);
        }
    }
}
