/*
 * Checks the INI reader and writer on a small two-section sheet. It covers parsing into sections,
 * keys and comments, and writing them back exactly. It also covers strict and relaxed handling of
 * bad lines, and copies of a section that change apart from their source.
 */
using System.Linq;
using IniParser;
using Xunit;

public class IniParserTests
{
	const string Sheets = "; the hero\n[Hero]\nrun = 8, 12\nhit1 = 4, 20\n\n[Boss]\nrun = 6, 8\n";

	[Fact]
	public void ParseStringReadsSectionsKeysAndCommentsAndWriteStringWritesThemBack()
	{
		var parser = new StringIniParser();
		IniData data = parser.ParseString(Sheets);
		// Sections keep file order, and indexing a section lists its key names. The comment before
		// the first section is kept without its semicolon and belongs to that section. An unknown
		// section gives null.
		Assert.Equal(new[] { "Hero", "Boss" }, data.Sections.Select(s => s.SectionName));
		Assert.Equal(new[] { "run", "hit1" }, data["Hero"]);
		Assert.Equal("4, 20", data["Hero"]["hit1"]);
		Assert.Equal(new[] { " the hero" }, data.Sections.First().Comments);
		Assert.Null(data["Nobody"]);

		// Writing reproduces the input exactly, including the blank line between sections, so
		// parsing and writing form a stable round trip.
		string written = parser.WriteString(data);
		Assert.Equal(Sheets, written);
		Assert.Equal(written, parser.WriteString(parser.ParseString(written)));
		Assert.Equal("6, 8", new FileIniDataParser().LoadString(written)["Boss"]["run"]);
	}

	/// <summary>
	/// Each input breaks one rule: a key before any section, a repeated section, a repeated key, a
	/// space in a section name, a space in a key name, or a line without an equals sign. Strict
	/// parsing throws, while passing true skips the line.
	/// </summary>
	[Theory]
	[InlineData("run = 1\n[Hero]")]
	[InlineData("[Hero]\n[Hero]")]
	[InlineData("[Hero]\nrun = 1\nrun = 2")]
	[InlineData("[Big Hero]")]
	[InlineData("[Hero]\nrun fast = 1")]
	[InlineData("[Hero]\nrun")]
	public void StrictReadingThrowsOnABadLineAndRelaxedReadingSkipsIt(string ini)
	{
		Assert.Throws<ParsingException>(() => new StringIniParser().ParseString(ini));
		Assert.Throws<ParsingException>(() => new FileIniDataParser().LoadString(ini));
		new StringIniParser().ParseString(ini, true);
	}

	[Fact]
	public void RelaxedReadingKeepsTheLastValueAndAddsARepeatedSectionToTheFirst()
	{
		// In relaxed mode the bad line is skipped, the second Hero section merges into the first,
		// and the later run value wins.
		IniData data = new StringIniParser().ParseString("[Hero]\nrun = 1\nbad line\n[Hero]\nrun = 2\nhit = 3", true);
		Assert.Single(data.Sections);
		Assert.Equal("2", data["Hero"]["run"]);
		Assert.Equal("3", data["Hero"]["hit"]);
		var error = Assert.Throws<ParsingException>(() => new StringIniParser().ParseString("[Hero]\nrun = 1\nbad line"));
		Assert.Contains("Line 3", error.Message);
	}

	[Fact]
	public void ASectionsCopyChangesApartFromItsSource()
	{
		// Clone and the copying constructor both give key and comment collections that change
		// apart from the source.
		SectionData source = new StringIniParser().ParseString(Sheets).Sections.First();
		var clone = (SectionData)source.Clone();
		var copy = new SectionData(source);
		clone.Keys["run"] = "1, 1";
		clone.Comments.Add("changed");
		copy.Keys["walk"] = "2, 2";
		Assert.Equal("8, 12", source.Keys["run"]);
		Assert.False(source.Keys.ContainsKey("walk"));
		Assert.Single(source.Comments);
		Assert.Equal("Hero", clone.SectionName);
	}
}
