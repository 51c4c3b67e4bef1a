using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Talritix.Configurations;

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

        /// <summary>
        /// Fills the placeholders of a code generator's template (or of a file path) with the
        /// configuration's values.
        /// </summary>
        public static string FillTemplate(string text, Configuration configuration)
        {
            return text.Replace("$Company$", configuration.Company).Replace("$Project$", configuration.Project)
                .Replace("$ApplicationUrl$", configuration.ApplicationUrl).Replace("$BrowserType$", configuration.Enroller.BrowserType);
        }

        /// <summary>
        /// The full path of a file of the generated solution; relativePath uses "/" and may hold
        /// placeholders.
        /// </summary>
        public static string GetSolutionPath(Configuration configuration, string relativePath)
        {
            return Path.Combine(configuration.SolutionPath, FillTemplate(relativePath, configuration).Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Writes one file of the generated solution, making its folder first.
        /// </summary>
        public static void WriteSolutionFile(Configuration configuration, string relativePath, string text)
        {
            string path = GetSolutionPath(configuration, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// The C# string literal of value; null gives "".
        /// </summary>
        public static string Literal(string value)
        {
            return "\"" + (value ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
