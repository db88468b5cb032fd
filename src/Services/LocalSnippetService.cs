/*
 * An empty interface and an empty class that implements it.
 */
namespace NorroNor.Services;

public interface ICodeSnippetService
{
}

public class LocalSnippetService : ICodeSnippetService
{
}
