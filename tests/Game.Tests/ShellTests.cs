using Mmo.Shell;
using Xunit;

namespace Game.Tests
{
    public class ShellTests
    {
        [Fact]
        public void ParseKeepsQuotedArgumentWholeAndDropsOptions()
        {
            Cmd cmd = new CmdParser().Parse("give \"red packet\" -v 5");

            Assert.Equal("give", cmd.Name);
            Assert.Equal("red packet", cmd.Arguments.Get(0));
            Assert.Equal("5", cmd.Arguments.Get(1));
            Assert.False(cmd.Arguments.Has(2));
        }
    }
}
