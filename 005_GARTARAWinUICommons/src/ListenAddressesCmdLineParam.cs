using System;
using GARTARA.Configuration;

namespace GARTARA.WinUICommons
{
    /// <summary>
    /// This parameter is used to configure URLs to listen for connections.
    /// </summary>
    public class ListenAddressesCmdLineParam : CmdLineParam
    {
        /// <summary>
        /// Creates this parameter.
        /// </summary>
        /// <param name="description">Parameter description.</param>
        public ListenAddressesCmdLineParam(string description) : base(description, 
            "listenendpoints", new[] { "listenendpoints", "listento", "listenat", "urls", "endpoints", "url", "endpoint" }) { }

        /// <summary>
        /// Convert parameter value from string to array.
        /// </summary>
        /// <param name="parsedValue">Parsed parameter.</param>
        /// <returns>Array with all endpoints.</returns>
        public override object ConvertValue(string parsedValue)
        {
            // Null or empty text is rejected, but a value of only spaces passes this check.
            if (string.IsNullOrEmpty(parsedValue))
            {
                throw new ArgumentException("\"" + DefaultName + "\" command line parameter cannot be blank");
            }

            // Either separator may be used and both may be mixed, so "a;b,c" yields three entries.
            // Empty entries are kept and spaces are not trimmed, so "a,,b" or "a, b" passes them
            // on unchanged.
            return parsedValue.Split(new char[] { ',', ';' });
        }
    }
}
