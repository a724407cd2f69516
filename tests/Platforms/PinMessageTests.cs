/*
 * Checks how the sub-node board handles pin-info messages from other plug-ins. Three messages are
 * sent in a fixed order: an add from a daisy-named sender, an add from a plain node, then a
 * removal. The removal only has a pin to drop because the second message added one.
 */
using System.Collections.Generic;
using System.Linq;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using Xunit;

namespace DortaTor.Tests.Platforms
{
    public class PinMessageTests
    {
        /// <summary>
        /// Builds the event a board receives: one message of the given name whose MessageInfo holds
        /// a single target SPI pin at relative position (0, 0.5), sent under the given uid.
        /// </summary>
        private static InterPlugInMessageEventArgs PinMessage(string name, string senderUid)
        {
            var message = new InterPlugInMessage { Name = name };
            message.MessageInfo.Add("InterPlugInData", new List<PinDefinition>
            {
                new PinDefinition { Name = "SPI", PinType = EPinType.SPI, IsTarget = true, RelativePosition = new Position(0, 0.5) }
            });
            return new InterPlugInMessageEventArgs { SenderUid = senderUid, Messages = { message } };
        }

        [Fact]
        public void SubNodeBoardTakesSpiPinsOfANodeButNotOfADaisyNodeAndDropsThemAgain()
        {
            var host = Boards.WithMainAndSubBoard();
            var board = host.Find(Boards.Sub);

            board.ReceiveInterPlugInMessage(this, PinMessage("ChildNodeAddedPinInfo", "LeftDaisy_SubNode7"));
            Assert.Empty(board.PinDefinitions);

            board.ReceiveInterPlugInMessage(this, PinMessage("ChildNodeAddedPinInfo", "SubNode7"));
            // The board keeps its own copy of the pin, named with the sender uid appended and
            // disabled.
            var pin = Assert.Single(board.PinDefinitions);
            Assert.Equal("SPI_SubNode7", pin.Name);
            Assert.False(pin.IsEnabled);

            board.ReceiveInterPlugInMessage(this, PinMessage("ChildNodeRemovedPinInfo", "SubNode7"));
            Assert.Empty(board.PinDefinitions);
        }
    }
}
