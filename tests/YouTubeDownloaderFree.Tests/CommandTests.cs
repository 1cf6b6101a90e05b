using System.Windows.Input;
using App;
using Xunit;

namespace YouTubeDownloaderFree.Tests
{
    public class CommandTests
    {
        [Fact]
        public void ExecutingHandlerCanCancelTheRun()
        {
            int runs = 0, executed = 0;
            RelayCommand command = new RelayCommand(() => runs++);
            command.Executing += (sender, args) => args.Cancel = (string)args.Parameter == "stop";
            command.Executed += (sender, args) => executed++;
            ((ICommand)command).Execute("stop");
            Assert.Equal(0, runs);
            Assert.Equal(0, executed);
            ((ICommand)command).Execute("go");
            Assert.Equal(1, runs);
            Assert.Equal(1, executed);
        }

        [Fact]
        public void ParameterReachesTheActionThenExecuted()
        {
            object seen = null, executedWith = null;
            RelayCommand command = new RelayCommand(p => seen = p);
            command.Executed += (sender, args) => executedWith = seen == null ? null : args.Parameter;
            ((ICommand)command).Execute(true);
            Assert.Equal(true, seen);
            Assert.Equal(true, executedWith);
        }
    }
}
