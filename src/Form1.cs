/*
 * Each lobby button starts one way of playing, and each way ends in StartGame, which sets Game's
 * player number, player count and state and then hides the form. Host starts Game.netServer, and
 * hostTimer polls its queue every 50 ms for a JOIN. Join starts Game.netClient and connects it,
 * and joinTimer polls the connection status, sending JOIN and the name once the client is
 * connected. Practice starts at once with no network.
 */
using System;
using System.Windows.Forms;
using Lidgren.Network;

namespace project_w
{
    /// <summary>
    /// The lobby: it starts the network and assigns Game.playerNumber, 1 the host, 2 the client and
    /// -1 alone, then hides while the game plays.
    /// </summary>
    public partial class Form1 : Form
    {
        public const int Port = 14242;

        public Form1()
        {
            InitializeComponent();
        }

        void StartGame(int number, int players)
        {
            Game.playerNumber = number;
            Game.numPlayers = players;
            Game.state = Game.GameState.game;
            Hide();
        }

        private void hostButton_Click(object sender, EventArgs e)
        {
            Game.localName = nameBox.Text;
            // The port must be set before Start, which opens the listening socket.
            Game.config.Port = Port;
            Game.netServer.Start();
            statusLabel.Text = "Waiting for a player on port " + Port + "...";
            hostTimer.Start();
        }

        /// <summary>
        /// Waits for a JOIN followed by the player's name; what comes after it is the game's.
        /// </summary>
        private void hostTimer_Tick(object sender, EventArgs e)
        {
            NetIncomingMessage im;
            while ((im = Game.netServer.ReadMessage()) != null)
            {
                // The && keeps ReadByte off status messages; those, and data with other tags, go
                // to Recycle and are not looked at again.
                if (im.MessageType == NetIncomingMessageType.Data && im.ReadByte() == (byte)Game.PacketType.JOIN)
                {
                    statusLabel.Text = im.ReadString() + " joined";
                    hostTimer.Stop();
                    StartGame(1, 2);
                    return;
                }
                Game.netServer.Recycle(im);
            }
        }

        private void joinButton_Click(object sender, EventArgs e)
        {
            Game.localName = nameBox.Text;
            Game.netClient.Start();
            Game.netClient.Connect(addressBox.Text, Port);
            statusLabel.Text = "Connecting to " + addressBox.Text + "...";
            joinTimer.Start();
        }

        private void joinTimer_Tick(object sender, EventArgs e)
        {
            if (Game.netClient.ConnectionStatus == NetConnectionStatus.Connected)
            {
                joinTimer.Stop();
                NetOutgoingMessage om = Game.netClient.CreateMessage();
                om.Write((byte)Game.PacketType.JOIN);
                om.Write(Game.localName);
                // JOIN first and then the name, the order in which hostTimer_Tick reads them.
                Game.netClient.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
                StartGame(2, 2);
            }
            // While the client is still connecting neither branch runs, and the next tick looks
            // again.
            if (Game.netClient.ConnectionStatus == NetConnectionStatus.Disconnected)
            {
                joinTimer.Stop();
                statusLabel.Text = "Nobody hosts at " + addressBox.Text;
            }
        }

        private void practiceButton_Click(object sender, EventArgs e)
        {
            StartGame(-1, 1);
        }
    }
}
