using Talritix.Configurations;
using Talritix.ObjectRepositories;

namespace Talritix.CodeGenerators.CSharp.Playwright
{
    internal class PlaywrightCodeGenerator : ICodeGenerator
    {
        private readonly Configuration _configuration;

        private readonly ObjectRepository _objectRepository;

        internal PlaywrightCodeGenerator(Configuration configuration, ObjectRepository objectRepository)
        {
            _configuration = configuration;
            _objectRepository = objectRepository;
        }

        public void GenerateSolution() { throw new System.NotImplementedException(); }

        public string GeneratePagePreview(string pageName) { throw new System.NotImplementedException(); }

        public string GenerateTestPreview(string pageName) { throw new System.NotImplementedException(); }

        public string GenerateModelPreview(string pageName) { throw new System.NotImplementedException(); }

        public string GenerateFactoryPreview(string pageName) { throw new System.NotImplementedException(); }
    }
}
