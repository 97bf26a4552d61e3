using System.Collections.Generic;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // the command bridge. A job's request (csiActionCommand) reaches the component's handler with what the
    // handler needs, and the job uses the answer the handler gives under the key the code reads.
    public class BridgeTests
    {
        [Fact]
        public void RadiatorDemandAsksTheRoomAreaAndUsesTheAnswer()
        {
            // G, csiCalorifero.calc("Qfab") (the property grid's calc button): getInputNumber asks the room area;
            // answer "numero" = 25 m2 -> Qfab = 25 * 2.7 * 30 = 2025 W. No answer (the headless handler gives none): value kept.
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.registerObjects();
            csiCalorifero r = new csiCalorifero(c);
            List<csiActionCommand> asked = new List<csiActionCommand>();
            c.handleCommand = delegate (csiActionCommand a)
            {
                asked.Add(a);
                Dictionary<string, string> res = new Dictionary<string, string>();
                res.Add("numero", "25");
                return res;
            };
            Assert.Equal(2025, r.calc(r, "Qfab", 1500), 6);
            Assert.Single(asked);
            Assert.Equal(csiActionCommand.CSI_ACTION_SHOW_NUMBER_EDITOR, asked[0].cmd);
            Assert.Equal("Superficie vano mq", asked[0].title);
            Assert.Equal("[1,100]", asked[0].range);
            Assert.Same(r, asked[0].sender);

            c.handleCommand = Start.Record;
            Assert.Equal(1500, r.calc(r, "Qfab", 1500), 6);
            Assert.Equal(csiActionCommand.CSI_ACTION_SHOW_NUMBER_EDITOR, Start.Requests[0].cmd);
        }
    }
}
