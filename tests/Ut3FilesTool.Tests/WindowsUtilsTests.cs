/*
 * Checks WindowsUtils helpers against fixed inputs: colour packing, folder lookup from environment
 * variables, error-code texts, key state and device contexts. Several tests change process-wide
 * environment variables, which works only because the assembly turns off parallel test runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Ut3FilesTool.Tests
{
    public class WindowsUtilsTests
    {
        /// <summary>
        /// The example in the comments, both ways: R=255, G=128, B=0 is COLORREF 0x0080FF.
        /// </summary>
        [Fact]
        public void ColoursConvertToAndFromColorref()
        {
            // Red lands in the low byte and blue in the third: 255 gives 0xFF, 128 shifted by 8
            // gives 0x8000, and 0 adds nothing, so the result is 0x0080FF.
            Assert.Equal(0x0080FF, WindowsUtils.ColorToInt(Color.FromArgb(255, 128, 0)));
            Assert.Equal(Color.FromArgb(255, 255, 128, 0), WindowsUtils.IntToColor(0x0080FF));
            // A set top byte does not change the result, and alpha still comes back as 255.
            Assert.Equal(Color.FromArgb(255, 255, 128, 0), WindowsUtils.IntToColor(unchecked((int)0xFF0080FF)));
        }

        [Fact]
        public void FoldersComeFromTheEnvironment()
        {
            Environment.SetEnvironmentVariable("USERPROFILE", "/home/tester");
            Environment.SetEnvironmentVariable("TEMP", "/tmp/raw");
            Assert.Equal("/home/tester", WindowsUtils.GetHomeDir());
            Assert.Equal("/tmp/raw", WindowsUtils.GetEnvTempDir());
            // The temp folder must end with a separator, whatever TEMP holds.
            Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), WindowsUtils.GetTempDir());
        }

        [Fact]
        public void ErrorCodesGiveTheirTexts()
        {
            Assert.Equal("Cannot find the specified file", WindowsUtils.W32ErrorMessage(2));
            // Codes 2 and 3 map to the same message.
            Assert.Equal(WindowsUtils.W32ErrorMessage(2), WindowsUtils.W32ErrorMessage(3));
            Assert.Equal("Connection refused", WindowsUtils.W32ErrorMessage(10061));
            Assert.Equal("Some sort of w32 error occurred: 42", WindowsUtils.W32ErrorMessage(42));
        }

        /// <summary>
        /// Runs through the user32 stand-in, which reads held keys from USER32_KEYS_HELD.
        /// </summary>
        [Fact]
        public void IsKeyPressedOnlyForHeldKeys()
        {
            Environment.SetEnvironmentVariable("USER32_KEYS_HELD", "17,16");
            // ShiftKey is 16 in the Keys enum, which is in the held list, so it reads as pressed.
            Assert.True(WindowsUtils.IsKeyPressed(Keys.ShiftKey));
            Assert.False(WindowsUtils.IsKeyPressed(Keys.A));
        }

        [Fact]
        public void ControlDCCreatesTheHandleAndGivesADC()
        {
            using (Control control = new Control())
            {
                Assert.False(control.IsHandleCreated);
                // Asking for a DC creates the window handle as a side effect.
                Assert.NotEqual(IntPtr.Zero, WindowsUtils.ControlDC(control));
                Assert.True(control.IsHandleCreated);
            }
        }
    }
}
