using System.Windows.Forms;
using Xunit;

namespace CKSync2.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            Ui.Reset();
        }

        [Fact]
        public void MainWindowShowsVersionAndModeAndTheDeleteAllButtonInLocalMode()
        {
            Assert.Equal("CKSync2 V. " + CKInit.CK_SYNC2_VERSION + " (LOKAL)", Ui.Run(() => Ui.Main.Text));
            Assert.True(Ui.Run(() => Ui.Get<Button>("btnDeleteAllOutlookEvents").Visible));
            Assert.Contains("CKSync2 V. " + CKInit.CK_SYNC2_VERSION + " (LOKAL)", System.IO.File.ReadAllText("CKSync2Log.txt"));
        }
    }
}
