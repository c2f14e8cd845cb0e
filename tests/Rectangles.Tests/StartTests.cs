using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rectangles.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheMainScreenFollowsTheIntro()
        {
            Form1 f = Ui.Form;
            Assert.NotNull(Ui.Header);
            Assert.True(Ui.Run(() => f.Controls.Contains(f.DsgVrt)));
            Assert.True(Directory.Exists(Path.Combine(Application.StartupPath, "User save")));
        }
    }
}
