using System;
using System.Windows.Forms;
using Xunit;

// Windows Forms keeps one message loop and one set of open forms a process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ut3FilesTool.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Starts the program the way Mono starts the exe and closes its window once it is idle.
        /// </summary>
        [Fact]
        public void MainOpensForm1AndReturnsWhenItCloses()
        {
            Form opened = null;
            EventHandler close = (sender, e) =>
            {
                opened = Application.OpenForms[0];
                opened.Close();
            };
            Application.Idle += close;
            try
            {
                typeof(WindowsUtils).Assembly.EntryPoint.Invoke(null, null);
            }
            finally
            {
                Application.Idle -= close;
            }
            Assert.IsType<Form1>(opened);
        }
    }
}
