/*
 * Drives the game through its own lobby and back buffer. TestGame runs one Update and Draw per
 * Frame call, and the test plays the other player over the network: as a NetClient that joins when
 * the game hosts, or as Game.netServer when the game joins. State holds one player's frame in
 * packet order, so Step reads what the game sent and Send forges the other player's frame. Until
 * pumps Windows Forms messages, so the lobby's timers and socket results arrive while a test
 * waits.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Lidgren.Network;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using project_w;
using Xunit;
using static project_w.Game;
using GameTime = Microsoft.Xna.Framework.GameTime;
using Keys = Microsoft.Xna.Framework.Input.Keys;

// Game.cs keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The game as Program starts it, stepped a frame at a time, and the lobby it shows.</summary>
    class TestGame : Game
    {
        public Form1 lobby;
        public Action onFrame;

        /// <summary>
        /// Initialize runs here instead of from Run, so no window or timer exists: a frame runs
        /// only when a test calls Frame, unless it calls Run.
        /// </summary>
        public TestGame()
        {
            Initialize();
        }

        protected override void Initialize()
        {
            base.Initialize();
            // The newest Form1, so that a lobby from an earlier test's game is not picked.
            lobby = Application.OpenForms.OfType<Form1>().Last();
        }

        protected override void Update(GameTime gameTime)
        {
            // This runs first, so a test can act at the start of each frame, as EscapeQuits does
            // under Run.
            onFrame?.Invoke();
            base.Update(gameTime);
        }

        /// <summary>
        /// Finds the button by its Name, such as hostButton, and runs its Click handler at once.
        /// </summary>
        public void Click(string button) => ((Button)lobby.Controls[button]).PerformClick();

        public Bitmap Frame()
        {
            Update(new GameTime());
            Draw(new GameTime());
            // This is the bitmap itself, not a copy, so the next Frame draws over a screen that a
            // test still holds.
            return GraphicsDevice.backBuffer;
        }
    }

    /// <summary>A player's frame in Game.cs's layout.</summary>
    class State
    {
        public float X, Y, tpX, tpY;
        public bool tpLive;
        public bool[] live = new bool[Fireball.maxFb];
        public float[] fbX = new float[Fireball.maxFb], fbY = new float[Fireball.maxFb];
        public int life = 100, points;

        /// <summary>
        /// Read and Write keep the same order: position, then each fireball slot's live, x and y,
        /// then the teleport marker, life and points; a change to one must go to the other.
        /// </summary>
        public static State Read(NetIncomingMessage im)
        {
            State state = new State { X = im.ReadFloat(), Y = im.ReadFloat() };
            for (int i = 0; i < Fireball.maxFb; i++)
            {
                state.live[i] = im.ReadBoolean();
                state.fbX[i] = im.ReadFloat();
                state.fbY[i] = im.ReadFloat();
            }
            state.tpLive = im.ReadBoolean();
            state.tpX = im.ReadFloat();
            state.tpY = im.ReadFloat();
            state.life = im.ReadInt32();
            state.points = im.ReadInt32();
            return state;
        }

        public void Write(NetOutgoingMessage om)
        {
            om.Write(X);
            om.Write(Y);
            for (int i = 0; i < Fireball.maxFb; i++)
            {
                om.Write(live[i]);
                om.Write(fbX[i]);
                om.Write(fbY[i]);
            }
            om.Write(tpLive);
            om.Write(tpX);
            om.Write(tpY);
            om.Write(life);
            om.Write(points);
        }
    }

    /// <summary>The other player is a test peer that reads the game's frames and sends its own.</summary>
    public class GameTests
    {
        /// <summary>
        /// These are built with FromArgb, like the colours GetPixel returns, so == works on them;
        /// named colours such as Color.Black compare unequal even at the same ARGB, hence ToArgb
        /// below.
        /// </summary>
        static readonly Color Red = Color.FromArgb(0xe0, 0x20, 0x20), Blue = Color.FromArgb(0x20, 0x40, 0xe0);
        static readonly Color Green = Color.FromArgb(0x20, 0xc0, 0x20), FireButton = Color.FromArgb(0xd0, 0x60, 0x20);

        readonly TestGame game;
        NetPeer peer;
        /// <summary>
        /// The tag of the game's own frames: PLAYER1 when it hosts, PLAYER2 when it joins.
        /// </summary>
        PacketType peerReads;

        public GameTests()
        {
            Fireball.lastUsed = Teleport.lastUsed = -1000;
            Fireball.currFb = 0;
            Fireball.dealt = new bool[Fireball.maxFb];
            Hold();
            Mouse.Set(0, 0, MouseButtons.Left, false);
            Mouse.Set(0, 0, MouseButtons.Right, false);
            game = new TestGame();
        }

        static void Hold(params Keys[] keys)
        {
            foreach (Keys key in new[] { Keys.W, Keys.A, Keys.S, Keys.D, Keys.Escape })
                Keyboard.Set(key, keys.Contains(key));
        }

        /// <summary>
        /// DoEvents lets the lobby's 50 ms timers tick on this thread; after 5 seconds the
        /// assertion fails the test.
        /// </summary>
        static void Until(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>Hosts from the lobby; a test client joins as the other player.</summary>
        void Host()
        {
            game.Click("hostButton");
            NetClient client = new NetClient(config);
            client.Start();
            client.Connect("localhost", Form1.Port);
            Until(() => client.ConnectionStatus == NetConnectionStatus.Connected);
            NetOutgoingMessage om = client.CreateMessage();
            om.Write((byte)PacketType.JOIN);
            om.Write("tester");
            client.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
            // Waits for hostTimer_Tick to read the JOIN and start the game.
            Until(() => state == GameState.game);
            peer = client;
            peerReads = PacketType.PLAYER1;
        }

        /// <summary>Joins from the lobby the game's own server, which the test plays as the host.</summary>
        string Join()
        {
            // The server must listen before Join is clicked, because joinTimer gives up as soon as
            // the client is disconnected.
            config.Port = Form1.Port;
            netServer.Start();
            game.lobby.Controls["nameBox"].Text = "tester";
            game.Click("joinButton");
            peer = netServer;
            peerReads = PacketType.PLAYER2;
            // Next consumes the JOIN tag, so the string left is the name from nameBox; the Until
            // inside it also lets joinTimer tick.
            string name = Next(PacketType.JOIN).ReadString();
            Until(() => state == GameState.game);
            return name;
        }

        NetIncomingMessage Next(PacketType tag)
        {
            NetIncomingMessage im = null;
            // ReadByte runs only on Data messages; anything else, including frames with another
            // tag, is passed over and dropped.
            Until(() => (im = peer.ReadMessage()) != null && im.MessageType == NetIncomingMessageType.Data && im.ReadByte() == (byte)tag);
            return im;
        }

        /// <summary>Runs a frame and returns what it sent: the state at the end of the frame before.</summary>
        State Step()
        {
            game.Frame();
            return State.Read(Next(peerReads));
        }

        void Send(State state, PacketType tag)
        {
            NetOutgoingMessage om = peer.CreateMessage();
            om.Write((byte)tag);
            state.Write(om);
            // The test's client sends to the game's server; as the server, the test sends to its
            // connections, which include the game's client.
            if (peer is NetClient client)
                client.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
            else
                netServer.SendToAll(om, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>The other player's fireball on the local player, until it has hit: live, or dead where it hit.</summary>
        void Burn(bool live = true)
        {
            State other = new State();
            other.live[0] = live;
            // (400, 450) is where the host starts, so the fireball lies on the local player.
            other.fbX[0] = 400;
            other.fbY[0] = 450;
            Send(other, PacketType.PLAYER2);
            Until(() => Step().life < 100);
        }

        /// <summary>Steps until the fireball in slot dies; returns the last state it was alive in.</summary>
        State Flight(int slot)
        {
            State last = null, sent;
            for (int i = 0; i < 200 && (sent = Step()).live[slot]; i++) last = sent;
            return last;
        }

        [Fact]
        public void StartShowsABlackWindowAndTheLobby()
        {
            Bitmap screen = game.Frame();
            // 800 by 550: 500 for the arena and GUI's 50-pixel strip under it.
            Assert.Equal(new Size(800, 550), screen.Size);
            Assert.Equal(Color.Black.ToArgb(), screen.GetPixel(400, 275).ToArgb());
            Assert.True(game.lobby.Visible);
        }

        [Fact]
        public void PracticePlaysAloneAsRed()
        {
            game.Click("practiceButton");
            // (416, 474) is 16 right and 24 down from the start at (400, 450); (216, 274) and
            // (416, 124) use the same offset.
            Assert.Equal(Red, game.Frame().GetPixel(416, 474));
            Assert.Equal(-1, playerNumber);
            Assert.False(game.lobby.Visible);
        }

        [Fact]
        public void HostStartsAsRedAtTheBottomWhenAPlayerJoins()
        {
            Host();
            State sent = Step();
            Assert.Equal(new[] { 400f, 450f }, new[] { sent.X, sent.Y });
            Assert.Equal(Red, game.Frame().GetPixel(416, 474));
        }

        [Fact]
        public void JoinSendsTheNameAndStartsAsBlueAtTheTop()
        {
            Assert.Equal("tester", Join());
            State sent = Step();
            Assert.Equal(new[] { 400f, 100f }, new[] { sent.X, sent.Y });
            Assert.Equal(Blue, game.Frame().GetPixel(416, 124));
        }

        [Fact]
        public void JoinWhereNobodyHostsStaysInTheLobby()
        {
            // The game's server, which other tests start, listens on IPv4 alone: nobody hosts at ::1.
            game.lobby.Controls["addressBox"].Text = "::1";
            game.Click("joinButton");
            Until(() => game.lobby.Controls["statusLabel"].Text.StartsWith("Nobody hosts"));
            Assert.Equal(GameState.lobby, state);
            Assert.True(game.lobby.Visible);
        }

        [Fact]
        public void KeysMoveAndAStepOffTheFloorIsUndone()
        {
            Host();
            Step();
            Hold(Keys.W, Keys.D);
            Step();
            Hold(Keys.A);
            State sent = Step();
            // W and D each move 3: (400 + 3, 450 − 3); the frame with A is not in this result yet,
            // since a Step returns the frame before.
            Assert.Equal(new[] { 403f, 447f }, new[] { sent.X, sent.Y });
            // Down from (400, 447), 498 is the last step before the bottom corner at (400, 500).
            Hold(Keys.S);
            for (int i = 0; i < 20; i++) sent = Step();
            // Each step down adds 3: 447 + 3 × 17 = 498, and the next, 501, is past 500 and
            // undone, so Y is still 498 after 20 frames.
            Assert.Equal(new[] { 400f, 498f }, new[] { sent.X, sent.Y });
        }

        [Fact]
        public void FireballFliesTowardTheCrosshairAfterTheCooldownInTurn()
        {
            Host();
            Mouse.Set(700, 38, MouseButtons.Left, true);
            Step();
            State sent = Step();
            // From (400, 438) toward (700, 38): 8 a frame along (0.6, -0.8).
            Assert.True(sent.live[0]);
            // (700 − 400, 38 − 438) = (300, −400), which is 500 long; 8 × (0.6, −0.8) = (4.8,
            // −6.4), added to (400, 438).
            Assert.Equal(404.8f, sent.fbX[0], 3);
            Assert.Equal(431.6f, sent.fbY[0], 3);
            for (int i = 0; i < 30; i++) sent = Step();
            // Slot 1 waits out the 30-tick cooldown: it is dead after 30 more frames and live on
            // the next.
            Assert.False(sent.live[1]);
            Assert.True(Step().live[1]);
        }

        [Fact]
        public void FireballDiesOnTheOtherPlayerAndOffTheArena()
        {
            Host();
            // Straight up at the other player, who stands at (400, 100) until it sends a frame.
            Mouse.Set(400, 0, MouseButtons.Left, true);
            Step();
            Mouse.Set(400, 0, MouseButtons.Left, false);
            Assert.Equal(150, Flight(0).fbY[0]);
            // From 438 to 150 at 8 a frame takes 36 frames, more than the 30-tick cooldown, so
            // slot 1 fires now, flat left to the edge at x 0.
            Mouse.Set(0, 438, MouseButtons.Left, true);
            Step();
            Assert.Equal(0, Flight(1).fbX[1]);
        }

        [Fact]
        public void TeleportMarksTheCrosshairThenJumpsAfterTheDelay()
        {
            Host();
            Mouse.Set(300, 250, MouseButtons.Right, true);
            Step();
            State sent = Step();
            Assert.Equal(new[] { 300f, 250f }, new[] { sent.tpX, sent.tpY });
            Assert.True(sent.tpLive);
            for (int i = 0; i < 30; i++) sent = Step();
            Assert.Equal(450, sent.Y);
            // The jump is 31 frames after the click; the held button marks nothing in the cooldown.
            sent = Step();
            Assert.Equal(new[] { 300f, 250f }, new[] { sent.X, sent.Y });
            Assert.False(sent.tpLive);
        }

        [Fact]
        public void HostDrawsWhatTheClientsFrameSays()
        {
            Host();
            int zeroPoints = ScorePixels(game.Frame());
            // Life 40 draws a 20-pixel mini bar; points 7 must change the score's pixels.
            State other = new State { X = 200, Y = 250, tpLive = true, tpX = 600, tpY = 250, life = 40, points = 7 };
            other.live[2] = true;
            other.fbX[2] = 500;
            other.fbY[2] = 100;
            Send(other, PacketType.PLAYER2);
            Bitmap screen = null;
            // Frames repeat until the client's frame has arrived and the other player is drawn
            // blue at (200, 250).
            Until(() => (screen = game.Frame()).GetPixel(216, 274) == Blue);
            Assert.Equal(Color.FromArgb(0xc0, 0x40, 0xff), screen.GetPixel(610, 260));
            Assert.Equal(Color.FromArgb(0xff, 0x80, 0x00), screen.GetPixel(505, 105));
            // The mini bar over the other player is half its life wide.
            Assert.Equal(Green, screen.GetPixel(224, 246));
            Assert.NotEqual(Green, screen.GetPixel(226, 246));
            Assert.NotEqual(zeroPoints, ScorePixels(screen));
        }

        static int ScorePixels(Bitmap screen) =>
            Enumerable.Range(0, 6000).Count(i => screen.GetPixel(700 + i % 100, 40 + i / 100).ToArgb() == Color.Orange.ToArgb());

        [Fact]
        public void ClientDrawsTheHostWhereItsFrameSaysAndSkipsOtherTags()
        {
            Join();
            Send(new State { X = 200, Y = 250 }, PacketType.PLAYER1);
            Until(() => game.Frame().GetPixel(216, 274) == Red);
            // PLAYER2 is the client's own tag, so this frame must leave the host where it was.
            Send(new State { X = 600, Y = 250 }, PacketType.PLAYER2);
            Thread.Sleep(200);
            Assert.Equal(Red, game.Frame().GetPixel(216, 274));
        }

        [Fact]
        public void TheOthersFireballTakesDamageOnceALaunch()
        {
            Host();
            Burn();
            State sent = null;
            for (int i = 0; i < 5; i++) sent = Step();
            // Damage is 10 and comes once: life stays at 90 however many frames the fireball
            // overlaps.
            Assert.Equal(90, sent.life);
            // Once that launch is gone, the next from its slot hits again, as its sender shows a hit.
            Send(new State(), PacketType.PLAYER2);
            Thread.Sleep(200);
            // The life bar at (100, 530) is as wide as the life.
            Bitmap screen = game.Frame();
            // Life 90 from x 100: green through x 189, but not at 191.
            Assert.Equal(Green, screen.GetPixel(189, 533));
            Assert.NotEqual(Green, screen.GetPixel(191, 533));
            Burn(false);
            // A dead fireball at the hit point still hits once: 90 − 10 = 80.
            Until(() => Step().life == 80);
        }

        [Fact]
        public void TheOthersLifeAtZeroScoresAndStartsANewRound()
        {
            Host();
            Burn();
            // One frame of W moves the host off its start, so the new round's reset shows in the
            // position.
            Hold(Keys.W);
            Mouse.Set(400, 0, MouseButtons.Left, true);
            Step();
            Hold();
            Mouse.Set(400, 0, MouseButtons.Left, false);
            Assert.True(Step().live[0]);
            Send(new State { life = 0 }, PacketType.PLAYER2);
            State sent = null;
            Until(() => (sent = Step()).points == 1);
            Assert.Equal(1, Step().points);
            // sent is the first frame with the point, and it is already back at the start with
            // full life and no fireball.
            Assert.Equal(new[] { 400f, 450f }, new[] { sent.X, sent.Y });
            Assert.Equal(100, sent.life);
            Assert.False(sent.live[0]);
        }

        [Fact]
        public void HudGreysTheButtonsWhileTheyCoolDown()
        {
            game.Click("practiceButton");
            Bitmap screen = game.Frame();
            Assert.Equal(FireButton, screen.GetPixel(650, 525));
            Assert.Equal(Color.FromArgb(0x5a, 0x5a, 0x6e), screen.GetPixel(400, 250));
            Mouse.Set(600, 100, MouseButtons.Left, true);
            Mouse.Set(600, 100, MouseButtons.Right, true);
            // Both buttons are pressed in one frame; the fire button's red and the blue of the
            // button at x 720 must then drop.
            screen = game.Frame();
            Assert.True(screen.GetPixel(650, 525).R < FireButton.R);
            Assert.True(screen.GetPixel(720, 525).B < 0xc0);
        }

        [Fact]
        public void TheThemeStartsWithTheGame()
        {
            // These are values the game must change, so the assertions below pass only if practice
            // sets them.
            MediaPlayer.Volume = 1;
            MediaPlayer.IsRepeating = false;
            game.Click("practiceButton");
            game.Frame();
            Assert.Equal(0.1f, MediaPlayer.Volume);
            Assert.True(MediaPlayer.IsRepeating);
        }

        [Fact]
        public void EscapeQuits()
        {
            int frames = 0;
            game.onFrame = () =>
            {
                if (frames++ == 0)
                {
                    game.Click("practiceButton");
                    Hold(Keys.Escape);
                }
                // A stop after 10 frames, so a game that ignores Escape fails instead of hanging.
                if (frames > 10) Application.Exit();
            };
            game.Run();
            // Escape on the first frame ends Run, so the timer never ticks again.
            Assert.Equal(1, frames);
        }
    }
}
