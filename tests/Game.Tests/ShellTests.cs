/*
 * Checks how CmdLexer splits a line: spaces separate tokens, and so does the full-width U+3000
 * space. A double-quoted phrase stays one token without its quotes, and null ends the input.
 */
using Mmo.Shell;
using Xunit;

namespace Game.Tests
{
    public class ShellTests
    {
        [Fact]
        public void LexerKeepsQuotedWordWholeAndRejectsOpenQuote()
        {
            CmdLexer lexer = new CmdLexer("give \"red packet\"\u30005");

            Assert.Equal("give", lexer.NextIdent());
            Assert.Equal("red packet", lexer.NextIdent());
            Assert.Equal("5", lexer.NextIdent());
            Assert.Null(lexer.NextIdent());
            // An unclosed quote throws ShellException on the token it opens, not on the word
            // before it.
            CmdLexer open = new CmdLexer("say \"hi");
            open.NextIdent();
            Assert.Throws<ShellException>(() => open.NextIdent());
        }
    }
}
