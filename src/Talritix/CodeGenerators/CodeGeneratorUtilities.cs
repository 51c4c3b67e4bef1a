using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Talritix.CodeGenerators
{
    public static class CodeGeneratorUtilities
    {
        /// <summary>
        /// Words split on anything but letters and digits, each capitalised and joined: "login
        /// page" gives "LoginPage".
        /// </summary>
        public static string PascalCase(string value)
        {
            return string.Concat(Regex.Split(value ?? "", "[^A-Za-z0-9]+").Where(t => t.Length > 0).Select(t => char.ToUpperInvariant(t[0]) + t.Substring(1)));
        }

        public static bool IsValidClassName(string value)
        {
            return Regex.IsMatch(value ?? "", "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        public static bool IsValidURI(string value)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
