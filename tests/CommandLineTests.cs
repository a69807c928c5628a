/*
 * Checks the command-line parser set up with '/' before option names and ':' between a name and
 * its attribute. Each test parses a line through Parse, which also asserts that parsing succeeded,
 * then reads ExecutablePath, the raw Arguments and the parsed Options. The tests cover how leading
 * bare words, attributes, parameters, quotes and an output redirect are read, how AddQuotes and
 * ClearQuotes match each other, and that GetArgumentsLine writes an option so that parsing it
 * again gives the same option.
 */
using System.Collections.Generic;
using Devart.Shell;
using Xunit;

public class CommandLineTests
{
    /// <summary>
    /// Parsing must succeed here, so a failed parse stops the test before it reads any partial
    /// result.
    /// </summary>
    private static CommandLine Parse(string text)
    {
        CommandLine commandLine = new CommandLine('/', ':');
        Assert.True(commandLine.Parse(text));
        return commandLine;
    }

    [Fact]
    public void ParseSplitsPathWordsAndOptions()
    {
        // The quoted path keeps its space. "first" and "second word" come before any option, so
        // they form an option with an empty name. /d gets only an attribute, and /f takes "one
        // two" as its parameters. That makes three options.
        CommandLine line = Parse("\"C:\\a b\\x.exe\" first \"second word\" /d:\"C:\\my dir\" /f:a.dll,b.dll one two");
        Assert.Equal("C:\\a b\\x.exe", line.ExecutablePath);
        Assert.Equal(3, line.Options.Count);
        Assert.Equal("", line.Options[0].Name);
        Assert.Equal(new[] { "first", "second word" }, line.Options[0].Parameters);
        Assert.Equal("d", line.Options[1].Name);
        // The lookup ignores case: "D" finds the option parsed as "d".
        Assert.Equal("C:\\my dir", line.GetOptionAtribute("D"));
        Assert.Equal(0, line.Options[1].ParametersCount);
        Assert.Equal(new[] { "one", "two" }, line.GetOptionParameters("f"));
        Assert.Equal("a.dll,b.dll", line.Options[2].Attribute);
        Assert.True(line.HasOption("F"));
        Assert.False(line.HasOption("x"));
        // An absent option gives null from both lookups and false from HasOption.
        Assert.Null(line.GetOptionAtribute("x"));
        Assert.Null(line.GetOptionParameters("x"));
    }

    [Fact]
    public void ParseReadsUnquotedPathAndNoLeadingWords()
    {
        // Arguments keep each word raw, so "/s" keeps its prefix. An option with no ':' has a null
        // attribute.
        CommandLine line = Parse("tool.exe /s");
        Assert.Equal("tool.exe", line.ExecutablePath);
        Assert.Equal(new[] { "/s" }, line.Arguments);
        Assert.Single(line.Options);
        Assert.Equal("s", line.Options[0].Name);
        Assert.Null(line.Options[0].Attribute);

        // With only a path, no empty-named option is made for missing leading words.
        line = Parse("tool.exe");
        Assert.Equal("tool.exe", line.ExecutablePath);
        Assert.Empty(line.Arguments);
        Assert.Empty(line.Options);
    }

    [Fact]
    public void ParseHandlesQuotesInsideWords()
    {
        // A doubled quote inside quotes reads as one quote. The empty "" word is dropped, so three
        // arguments remain. The /f attribute loses its quotes, but /n keeps its unmatched quote.
        CommandLine line = Parse("x.exe \"say \"\"hi\"\"\" \"\" /f:\"a b\" /n:\"open");
        Assert.Equal(new[] { "say \"hi\"", "/f:\"a b\"", "/n:\"open" }, line.Arguments);
        Assert.Equal("a b", line.GetOptionAtribute("f"));
        Assert.Equal("\"open", line.GetOptionAtribute("n"));
    }

    [Fact]
    public void ParseStopsAtOutputRedirect()
    {
        // Reading stops at the '>' word, so "c" after ">out.txt" is lost. ArgumentLine joins the
        // words that remain with single spaces.
        CommandLine line = Parse("x.exe a /b >out.txt c");
        Assert.Equal(new[] { "a", "/b" }, line.Arguments);
        Assert.Equal("a /b", line.ArgumentLine);
    }

    [Fact]
    public void QuotesAreAddedAndClearedByTheSameRules()
    {
        // A plain word stays unchanged, a word with a space gets quotes, and inner quotes are
        // doubled. ClearQuotes undoes all of this, gives an empty string for "", and leaves a lone
        // opening quote. An empty input to AddQuotes throws ArgumentException.
        Assert.Equal("plain", CommandLine.AddQuotes("plain"));
        Assert.Equal("\"a b\"", CommandLine.AddQuotes("a b"));
        Assert.Equal("\"say \"\"hi\"\"\"", CommandLine.AddQuotes("say \"hi\""));
        Assert.Equal("say \"hi\"", CommandLine.ClearQuotes("\"say \"\"hi\"\"\""));
        Assert.Equal("", CommandLine.ClearQuotes("\"\""));
        Assert.Equal("\"half", CommandLine.ClearQuotes("\"half"));
        Assert.Throws<System.ArgumentException>(() => CommandLine.AddQuotes(""));
    }

    [Fact]
    public void GetArgumentsLineGivesBackWhatParseRead()
    {
        // Each option is written back with its attribute quoted again and its parameters after it.
        // Braces in a name pass through unchanged.
        CommandLine line = Parse("x.exe /f:\"a b\" one \"two words\" /{x}");
        List<string> written = new List<string>();
        foreach (CommandLineOption option in line.Options)
            written.Add(option.GetArgumentsLine());
        Assert.Equal(new[] { "/f:\"a b\" one \"two words\"", "/{x}" }, written);

        CommandLine again = Parse("x.exe " + string.Join(" ", written));
        Assert.Equal("a b", again.GetOptionAtribute("f"));
        Assert.Equal(new[] { "one", "two words" }, again.GetOptionParameters("f"));
        Assert.True(again.HasOption("{x}"));
    }
}
