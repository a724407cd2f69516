/*
 * Compiles the two test boards and checks that each board's platform compile result holds every
 * one of its children's compile results and no more sub results than there are children.
 */
using System.Linq;
using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;
using Xunit;

namespace DortaTor.Tests.Platforms
{
    public class CompileTests
    {
        [Fact]
        public void BoardResultNestsTheResultsOfItsChildren()
        {
            var host = Boards.WithMainAndSubBoard();

            host.Compile();

            foreach (var board in new[] { Boards.Main, Boards.Sub })
            {
                var result = Assert.IsType<PlatformCompileResult>(host.CompileResults[board]);
                var children = host.ChildrenOf(board).Select(c => host.CompileResults[c.Uid]).ToList();
                // The count check catches extra sub results that the Contains checks alone would
                // miss.
                Assert.Equal(children.Count, result.SubCompileResults.Count);
                Assert.All(children, c => Assert.Contains(c, result.SubCompileResults));
            }
        }
    }
}
