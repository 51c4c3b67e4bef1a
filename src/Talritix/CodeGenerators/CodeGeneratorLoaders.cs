/*
 * Maps each pair of coding language and coding flavour to a factory for its code generator. It
 * serves both the lists a user picks from and the generator a configuration selects. Languages
 * come out distinct, in registration order, and the flavours of one language come out in
 * registration order. GetCodeGenerator builds a new generator on each call, from the first entry
 * whose pair matches the configuration's CodeGenerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talritix.Configurations;
using Talritix.ObjectRepositories;
using Playwright = Talritix.CodeGenerators.CSharp.Playwright;
using Selenium = Talritix.CodeGenerators.CSharp.Selenium;

namespace Talritix.CodeGenerators
{
    /// <summary>
    /// The code generators of the program, each named by its own CodingLanguages and CodingFlavours.
    /// </summary>
    public static class CodeGeneratorLoaders
    {
        /// <summary>
        /// Each entry takes its names from the enums in its own generator's namespace, and these
        /// string pairs are what a configuration stores and is compared against.
        /// </summary>
        private static readonly List<(string CodingLanguage, string CodingFlavour, Func<Configuration, ObjectRepository, ICodeGenerator> Create)> CodeGenerators = new()
        {
            (Selenium.CodingLanguages.CSharp.ToString(), Selenium.CodingFlavours.Selenium.ToString(), (configuration, objectRepository) => new Selenium.SeleniumCodeGenerator(configuration, objectRepository)),
            (Playwright.CodingLanguages.CSharp.ToString(), Playwright.CodingFlavours.Playwright.ToString(), (configuration, objectRepository) => new Playwright.PlaywrightCodeGenerator(configuration, objectRepository)),
        };

        public static List<string> GetCodeGeneratorsCodingLanguages()
        {
            return CodeGenerators.Select(t => t.CodingLanguage).Distinct().ToList();
        }

        public static List<string> GetCodeGeneratorsCodingFlavours(string codingLanguage)
        {
            // A language with no entries gives an empty list.
            return CodeGenerators.Where(t => t.CodingLanguage == codingLanguage).Select(t => t.CodingFlavour).ToList();
        }

        public static ICodeGenerator GetCodeGenerator(Configuration configuration, ObjectRepository objectRepository)
        {
            // Comparison uses string equality, which is ordinal and case-sensitive, and First
            // throws InvalidOperationException when no entry matches, for example when a
            // configuration names an unknown flavour.
            return CodeGenerators.First(t => t.CodingLanguage == configuration.CodeGenerator.CodingLanguage && t.CodingFlavour == configuration.CodeGenerator.CodingFlavour).Create(configuration, objectRepository);
        }
    }
}
