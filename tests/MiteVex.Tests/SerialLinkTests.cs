using System.Linq;
using Xunit;

namespace MiteVex.Tests
{
    public class SerialLinkTests
    {
        [Fact]
        public void ConnectedToTheStandInTheReadingsMoveAndTheProtocolIsNamed()
        {
            using (var host = new FormHost(connect: true))
            {
                string first = FormHost.Run(() => host.Form.flowValues.Controls["valueRoll"].Text);
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => host.Form.flowValues.Controls["valueRoll"].Text) != first));
                Assert.True(FormHost.WaitFor(() => FormHost.Run(() => host.Form.lblProtocol.Text).StartsWith("$PSMCA")));
            }
        }
    }
}
