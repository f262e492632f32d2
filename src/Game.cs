/*
 * Runs a two-player top-down fireball duel on XNA, with the two peers linked through Lidgren.
 * Update advances only in the game state. Once playerNumber is known it picks sprites and a spawn
 * point. After that, each frame it swaps a full snapshot of the local player with the peer,
 * applies keyboard and mouse input, then steps teleports, fireballs, rounds, hit rectangles,
 * collisions, bounds, HUD and background in that order. The local side is playerOne, fb1 and tp1,
 * while the peer's state is copied into playerTwo, fb2 and tp2. TIMER counts game frames, and
 * every cooldown and delay here is measured against it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Lidgren.Network;

namespace project_w
{
    public class Game : Microsoft.Xna.Framework.Game
    {
        public const int WIDTH = 800;
        public const int HEIGHT = 500;

        /// <summary>
        /// Shared by the server and the client objects. Lidgren only connects peers whose
        /// application identifier string matches.
        /// </summary>
        public static NetPeerConfiguration config = new NetPeerConfiguration("ProjectW");
        public static int numPlayers = 1;
        public static string localName = "";
        public static int playerNumber = 0;

        /// <summary>
        /// Both peers are created up front. Update uses netServer when playerNumber is 1 and
        /// netClient when it is 2.
        /// </summary>
        public static NetServer netServer = new NetServer(config);
        public static NetClient netClient = new NetClient(config);
        public enum GameState
        {
            lobby, game
        }

        /// <summary>
        /// Written as the first byte of each snapshot. The host sends PLAYER1 and accepts only
        /// PLAYER2, and the client does the reverse.
        /// </summary>
        public enum PacketType
        {
            JOIN,PLAYER1,PLAYER2,PLAYER3,PLAYER4
        };

        Form1 form = new Form1();
        /// <summary>
        /// Starts in lobby, and nothing in this class sets it to game. Until it is game, Update
        /// does nothing and Draw only clears the screen to black.
        /// </summary>
        public static GameState state;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font, font2;

        GUI gui = new GUI();

        Lifebar lifebar = new Lifebar();
        Lifebar minibar1 = new Lifebar();
        Lifebar minibar2 = new Lifebar();

        Texture2D redPlayer, bluePlayer, leftButton, rightButton, map;
        Texture2D bg, bg2;
        Song theme;

        Player playerOne = new Player();
        Player playerTwo = new Player();
        Crosshair crosshair = new Crosshair();
        Fireball[] fb1 = new Fireball[Fireball.maxFb];
        Fireball[] fb2 = new Fireball[Fireball.maxFb];
        
        Teleport tp1 = new Teleport();
        Teleport tp2 = new Teleport();

        /// <summary>
        /// Makes the sprite, spawn and music setup in Update run once, on the first game frame
        /// after a role is known.
        /// </summary>
        bool isPlayerSelected = false;

        float bgSpeed = 0.2f;
        float bg2Speed = 0.8f;
        /// <summary>
        /// Horizontal offsets of the two parallax layers, kept within 0 to WIDTH by
        /// UpdateBackground.
        /// </summary>
        float bgX, bg2X;

        /// <summary>
        /// Slope of the diamond-shaped arena checked by CheckBounds. 0.625 is 250/400, half the
        /// arena height over half its width.
        /// </summary>
        float floorBoundRatio = 0.625f;
        int boundSum, boundDiff;

        public Game()
        {
            graphics = new GraphicsDeviceManager(this);
            // Extra rows below the 800x500 play area hold the HUD, which is where the life bar at
            // y 530 and the ability icons at y 505 are drawn.
            graphics.PreferredBackBufferHeight = HEIGHT + gui.Height;
            graphics.IsFullScreen = false;
            graphics.PreferredBackBufferWidth = WIDTH;
            Content.RootDirectory = "Content";
        }
        /// <summary>
        /// Frame counter, advanced once per game-state Update.
        /// </summary>
        public int TIMER = 0;
        protected override void Initialize()
        {
            form.Show();

            state = GameState.lobby;
            // Default spawn for the host, at the bottom of the arena. A client moves playerOne to
            // the top when its sprites are chosen.
            playerOne.X = 400; playerOne.Y = 450;
            playerTwo.X = 400; playerTwo.Y = 100;

            lifebar.Position = new Vector2(100, 530);
            // Minibars show half of life, so a full life of 100 fills their length of 50.
            minibar1.maxLength = 50;

            minibar2.maxLength = 50;

            // Both arrays must be filled here, before LoadContent calls Load on every element.
            for (int i = 0; i < Fireball.maxFb; i++)
            {
                fb1[i] = new Fireball();
                fb2[i] = new Fireball();
            }

            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            bg = this.Content.Load<Texture2D>("bg");
            bg2 = this.Content.Load<Texture2D>("bg2");
            map = this.Content.Load<Texture2D>("map");
            theme = this.Content.Load<Song>("theme");
            
            leftButton = this.Content.Load<Texture2D>("lb");
            rightButton = this.Content.Load<Texture2D>("rb");

            lifebar.Load(this.Content.Load<Texture2D>("life"));
            minibar1.Load(this.Content.Load<Texture2D>("life2"));
            minibar2.Load(this.Content.Load<Texture2D>("life2"));

            redPlayer = this.Content.Load<Texture2D>("redPlayer");
            bluePlayer = this.Content.Load<Texture2D>("bluePlayer");

            crosshair.Load(this.Content.Load<Texture2D>("crosshair"));

            tp1.Load(this.Content.Load<Texture2D>("tp"));
            tp2.Load(this.Content.Load<Texture2D>("tp"));

            foreach (Fireball fb in fb1)
                fb.Load(this.Content.Load<Texture2D>("fireball_1"));
            foreach (Fireball fb in fb2)
                fb.Load(this.Content.Load<Texture2D>("fireball_1"));

            Fireball.sound = this.Content.Load<SoundEffect>("fb");
            Teleport.sound = this.Content.Load<SoundEffect>("tele");

            font = this.Content.Load<SpriteFont>("SpriteFont1");
            font2 = this.Content.Load<SpriteFont>("SpriteFont2");
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            if (state == GameState.game)
            {
                // A playerNumber of 0 means no role has been chosen yet. Roles 1 and -1 play red
                // from the bottom. Role -1 makes no network calls and parks player two off screen
                // at (-100, -100). Role 2 plays blue from the top at (400, 100).
                if (playerNumber != 0 && !isPlayerSelected)
                {
                    if (playerNumber == 1 || playerNumber == -1)
                    {
                        playerOne.Load(redPlayer);
                        playerTwo.Load(bluePlayer);

                        isPlayerSelected = true;

                        if (playerNumber == -1)
                        {
                            playerTwo.X = -100;
                            playerTwo.Y = -100;
                        }
                    }
                    if (playerNumber == 2)
                    {
                        playerOne.Load(bluePlayer);
                        playerTwo.Load(redPlayer);

                        playerOne.X = 400;
                        playerOne.Y = 100;

                        isPlayerSelected = true;
                    }
                    MediaPlayer.Volume = 0.1f;
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(theme);

                }

                // The local snapshot is sent before the peer's queue is drained, so playerTwo
                // holds the latest message that has arrived by this frame.
                if (playerNumber == 1)
                {
                    WriteDataToClient();
                    ReadDataFromClient();
                }
                if (playerNumber == 2)
                {
                    WriteDataToServer();
                    ReadDataFromServer();
                }

                // Order matters here. Input stores LastPosition before moving, a teleport may then
                // move the player again, and CheckBounds restores LastPosition, so leaving the
                // arena undoes both the keyboard move and the teleport of that frame. Rectangles
                // are refreshed after all movement, so collisions test this frame's positions.
                KeysAndMouse();

                UpdateTeleport();
                UpdateFireball();

                StartNewRound();

                UpdateRectangles();
                CheckCollisions();

                CheckBounds();

                UpdateGUI();
                UpdateBackground();

                TIMER++;

                base.Update(gameTime);
            }
        }

        void UpdateBackground()
        {
            // Layers scroll 0.2 and 0.8 pixels per frame and wrap back to 0 once they pass 800.
            // Draw pairs each layer with a copy one WIDTH to the left, so the seam stays covered:
            // at bgX 300 the copies sit at 300 and -500.
            bgX += bgSpeed;
            bg2X += bg2Speed;

            if (bgX > Game.WIDTH) bgX = 0;
            if (bg2X > Game.WIDTH) bg2X = 0;
        }

        void CheckBounds()
        {
            // Sum and difference of Y and 0.625X bound a diamond with corners (400, 0), (800,
            // 250), (400, 500) and (0, 250). The host spawn (400, 450) gives sum 700 and
            // difference 200, which is inside.
            boundSum = (int)(playerOne.Y + floorBoundRatio * playerOne.X);
            boundDiff = (int)(playerOne.Y - floorBoundRatio * playerOne.X);

            floorBoundRatio = 0.625f;

            if (!(boundSum >= 250 && boundDiff >= -250 && boundDiff <= 250 && boundSum <= 750))
            {
                // An out-of-bounds step is not clamped. The player goes back to where it was
                // before this frame's input.
                playerOne.Position = playerOne.LastPosition;
            }
        }

        void UpdateGUI()
        {
            // A life of 100 gives a lifebar length of 100 and a minibar of 50. The minibars sit 5
            // pixels right of and 5 above each player's position.
            lifebar.Length = playerOne.Life;
            minibar1.Length = playerOne.Life / 2;
            minibar1.Position = playerOne.Position + new Vector2(5, -5);

            if (numPlayers > 1)
            {
                minibar2.Length = playerTwo.Life / 2;
                minibar2.Position = playerTwo.Position + new Vector2(5, -5);
            }
        }
        void UpdateTeleport()
        {
            // A right click marks tp1 live at the cursor. Once more than Teleport.delay frames
            // have passed, playerOne jumps there and the marker ends. The local sound already
            // played on the click, so only the peer's tp2 is checked here: Live is compared with
            // last frame's WasLive, so the sound plays only when it turns on.
            if (TIMER - Teleport.lastUsed > Teleport.delay && tp1.Live)
            {
                playerOne.X = tp1.X;
                playerOne.Y = tp1.Y;
                tp1.Live = false;
            }
            if (tp2.Live && !tp2.WasLive)
            {
                Teleport.sound.Play();
            }
            tp2.WasLive = tp2.Live;
        }
        void UpdateFireball()
        {
            // Remote fireballs only need a sound when they turn from dead to live, since their
            // positions arrive from the network.
            foreach (Fireball fB in fb2)
            {
                if (fB.Live && !fB.WasLive)
                {
                    Fireball.sound.Play();
                }
                fB.WasLive = fB.Live;
            }
            foreach (Fireball fB in fb1)
            {

                // Direction holds the raw vector from spawn point to cursor. It is normalised each
                // frame, so a fireball moves at Fireball.speed however far away the click was.
                // Dead fireballs are parked at the origin.
                if (fB.Live)
                {
                    Vector2 direction = fB.Direction;
                    direction.Normalize();
                    fB.Position += direction * Fireball.speed;
                }
                else
                {
                    fB.Position = new Vector2(0, 0);
                }


            }
        }

        void StartNewRound()
        {
            // The round ends when either life reaches zero. Every fireball on both sides is killed
            // and the local player goes back to its role's spawn point.
            if (playerOne.Life <= 0 || playerTwo.Life <= 0)
            {
                for (int i = 0; i < Fireball.maxFb; i++)
                {
                    fb1[i].Live = false;
                    fb2[i].Live = false;
                }

                if (playerNumber == 1)
                {
                    playerOne.X = 400;
                    playerOne.Y = 450;
                }

                if (playerNumber == 2)
                {
                    playerOne.X = 400;
                    playerOne.Y = 100;
                }

                // The remote player's life is filled here too, so that its frame at 0 scores once;
                // the next network read replaces it.
                if (playerOne.Life <= 0)
                {
                    playerOne.Life = 100;
                    playerTwo.Points += 1;
                }

                // When the peer is at zero, both lives are refilled and the local player scores.
                // The peer's next snapshot then carries its own refilled life.
                if (playerTwo.Life <= 0)
                {
                    playerOne.Life = 100;
                    playerTwo.Life = 100;
                    playerOne.Points += 1;
                }
            }
        }

        void CheckCollisions()
        {
            // Damage is applied only to the local playerOne, and only by remote fireballs in fb2.
            // A local fireball touching playerTwo is just removed here, while the peer takes the
            // hit on its own copy and sends back the lower life.
            for (int i = 0; i < Fireball.maxFb; i++)
            {
                if (fb1[i].rec.Intersects(playerTwo.rec))
                {
                    fb1[i].Live = false;
                }

                if (playerOne.rec.Intersects(fb2[i].rec))
                {
                    // The dealt flag limits each launch to one damage hit, even though the
                    // rectangles may overlap for several frames. It is cleared once they part.
                    if (!Fireball.dealt[i])
                    {
                        playerOne.Life -= Fireball.damage;
                        Fireball.dealt[i] = true;
                    }
                }
                else
                {
                    Fireball.dealt[i] = false;
                }

                // Local fireballs die once they leave the 800x500 play area, which puts the HUD
                // strip outside it.
                if (fb1[i].Live && (fb1[i].X > Game.WIDTH || fb1[i].X < 0 || fb1[i].Y < 0 || fb1[i].Y > Game.HEIGHT))
                {
                    fb1[i].Live = false;
                }
            }
        }

        void KeysAndMouse()
        {
            KeyboardState state = Keyboard.GetState();
            MouseState ms = Mouse.GetState();

            // Escape ends the game from any frame of the game state.
            if (state.IsKeyDown(Keys.Escape)) this.Exit();

            playerOne.LastPosition = playerOne.Position;

            if (state.IsKeyDown(Keys.W))
            {
                playerOne.Y -= playerOne.Speed;
            }
            if (state.IsKeyDown(Keys.S))
            {
                playerOne.Y += playerOne.Speed;
            }
            if (state.IsKeyDown(Keys.A))
            {
                playerOne.X -= playerOne.Speed;
            }
            if (state.IsKeyDown(Keys.D))
            {
                playerOne.X += playerOne.Speed;
            }

            crosshair.X = ms.X;
            crosshair.Y = ms.Y;

            if (ms.LeftButton == ButtonState.Pressed)
            {
                // A shot needs both the shared cooldown and the current ring slot to be free. If
                // slot currFb is still flying, the click does nothing, even when other slots are
                // idle.
                if (!fb1[Fireball.currFb].Live && (TIMER - Fireball.lastUsed > Fireball.cd))
                {
                    Fireball.sound.Play();
                    fb1[Fireball.currFb].Live = true;

                    Fireball.dealt[Fireball.currFb] = false;

                    fb1[Fireball.currFb].X = playerOne.X;
                    // The fireball starts at the player's X, a quarter of the player's height
                    // above its Y.
                    fb1[Fireball.currFb].Y = playerOne.Y - playerOne.Height / 4;

                    fb1[Fireball.currFb].Direction = crosshair.Position - fb1[Fireball.currFb].Position;

                    Fireball.lastUsed = TIMER;

                    // Slots are used in a ring: with maxFb slots, currFb runs from 0 to maxFb - 1
                    // and then wraps to 0.
                    Fireball.currFb++;
                    if (Fireball.currFb >= Fireball.maxFb)
                    {
                        Fireball.currFb = 0;
                    }
                }
            }

            // The teleport has its own cooldown. The jump itself is delayed and carried out later
            // by UpdateTeleport.
            if (ms.RightButton == ButtonState.Pressed && (TIMER - Teleport.lastUsed > Teleport.cd))
            {
                Teleport.lastUsed = TIMER;
                Teleport.sound.Play();
                tp1.Live = true;
                tp1.X = crosshair.X;
                tp1.Y = crosshair.Y;
            }
        }

        void UpdateRectangles()
        {
            // Hit rectangles copy positions, truncated to int, plus the current sprite sizes. Peer
            // fireballs are refreshed too, because only their X and Y arrive over the network.
            for (int i = 0; i < Fireball.maxFb; i++)
            {
                fb1[i].rec.X = (int)fb1[i].Position.X;
                fb1[i].rec.Y = (int)fb1[i].Position.Y;
                fb2[i].rec.X = (int)fb2[i].Position.X;
                fb2[i].rec.Y = (int)fb2[i].Position.Y;

                fb1[i].rec.Width = fb1[i].Width;
                fb1[i].rec.Height = fb1[i].Height;
                fb2[i].rec.Width = fb2[i].Width;
                fb2[i].rec.Height = fb2[i].Height;
            }
            playerOne.rec.X = (int)playerOne.Position.X;
            playerOne.rec.Y = (int)playerOne.Position.Y;
            playerTwo.rec.X = (int)playerTwo.Position.X;
            playerTwo.rec.Y = (int)playerTwo.Position.Y;

            playerOne.rec.Width = playerOne.Width;
            playerOne.rec.Height = playerOne.Height;
            playerTwo.rec.Width = playerTwo.Width;
            playerTwo.rec.Height = playerTwo.Height;
        }

        /// <summary>
        /// Snapshot layout: type byte, player X and Y, then a Live, X and Y triple for each of the
        /// maxFb fireballs, the teleport's Live, X and Y, then life and points. The readers consume
        /// the fields in exactly this order, so both peers need the same maxFb.
        /// </summary>
        void WriteDataToClient()
        {
            NetOutgoingMessage om = netServer.CreateMessage();

            om.Write((byte)PacketType.PLAYER1);

            om.Write(playerOne.X);
            om.Write(playerOne.Y);

            foreach (Fireball fB in fb1)
            {
                om.Write(fB.Live);
                om.Write(fB.X);
                om.Write(fB.Y);
            }

            om.Write(tp1.Live);
            om.Write(tp1.X);
            om.Write(tp1.Y);

            om.Write(playerOne.Life);
            om.Write(playerOne.Points);

            // ReliableOrdered delivers every snapshot, in the order it was sent.
            netServer.SendToAll(om, NetDeliveryMethod.ReliableOrdered);
        }

        void ReadDataFromServer()
        {
            NetIncomingMessage im;
            // ReadMessage returns null once the queue is empty, so this loop drains every pending
            // message each frame. Status messages and other non-data messages are recycled without
            // being read.
            while ((im = netClient.ReadMessage()) != null)
            {
                if (im.MessageType == NetIncomingMessageType.Data)
                {
                    // Only the host's PLAYER1 tag is accepted. Life and points come back as 32-bit
                    // integers.
                    if (im.ReadByte() == (byte)PacketType.PLAYER1)
                    {
                        playerTwo.X = im.ReadFloat();
                        playerTwo.Y = im.ReadFloat();

                        foreach (Fireball fB in fb2)
                        {
                            fB.Live = im.ReadBoolean();
                            fB.X = im.ReadFloat();
                            fB.Y = im.ReadFloat();
                        }

                        tp2.Live = im.ReadBoolean();
                        tp2.X = im.ReadFloat();
                        tp2.Y = im.ReadFloat();

                        playerTwo.Life = im.ReadInt32();
                        playerTwo.Points = im.ReadInt32();
                    }

                }

                // Each message goes back to the Lidgren pool after use, whatever its type.
                netClient.Recycle(im);
            }
        }

        /// <summary>
        /// Same layout as WriteDataToClient, but tagged PLAYER2 and sent over the client's server
        /// connection.
        /// </summary>
        void WriteDataToServer()
        {
            NetOutgoingMessage om = netClient.CreateMessage();

            om.Write((byte)PacketType.PLAYER2);

            om.Write(playerOne.X);
            om.Write(playerOne.Y);

            foreach (Fireball fB in fb1)
            {
                om.Write(fB.Live);
                om.Write(fB.X);
                om.Write(fB.Y);
            }

            om.Write(tp1.Live);
            om.Write(tp1.X);
            om.Write(tp1.Y);

            om.Write(playerOne.Life);
            om.Write(playerOne.Points);

            netClient.SendMessage(om, NetDeliveryMethod.ReliableOrdered);
        }

        void ReadDataFromClient()
        {

            NetIncomingMessage im;
            while ((im = netServer.ReadMessage()) != null)
            {

                if (im.MessageType == NetIncomingMessageType.Data)
                {
                    // Accepts only the client's PLAYER2 tag and mirrors ReadDataFromServer field
                    // for field.
                    if (im.ReadByte() == (byte)PacketType.PLAYER2)
                    {
                        playerTwo.X = im.ReadFloat();
                        playerTwo.Y = im.ReadFloat();

                        foreach (Fireball fB in fb2)
                        {
                            fB.Live = im.ReadBoolean();
                            fB.X = im.ReadFloat();
                            fB.Y = im.ReadFloat();
                        }

                        tp2.Live = im.ReadBoolean();
                        tp2.X = im.ReadFloat();
                        tp2.Y = im.ReadFloat();

                        playerTwo.Life = im.ReadInt32();
                        playerTwo.Points = im.ReadInt32();
                    }
                }

                netServer.Recycle(im);
            }
        }


        protected override void Draw(GameTime gameTime)
        {
            if (state == GameState.lobby)
            {
                GraphicsDevice.Clear(Color.Black);
            }
            if (state == GameState.game)
            {
                GraphicsDevice.Clear(Color.SlateGray);

                spriteBatch.Begin();


                // Each layer is drawn at its offset and again one WIDTH to the left, so the two
                // copies together always span the screen.
                spriteBatch.Draw(bg, new Vector2((int)bgX, 0), Color.White);
                spriteBatch.Draw(bg, new Vector2((int)bgX - Game.WIDTH, 0), Color.White);
                spriteBatch.Draw(bg2, new Vector2((int)bg2X, 0), Color.White);
                spriteBatch.Draw(bg2, new Vector2((int)bg2X - Game.WIDTH, 0), Color.White);

                spriteBatch.Draw(map, new Vector2(0, 0), Color.White);
                // While a cooldown runs, its icon is greyed and overlaid with the time since last
                // use.
                if (TIMER - Fireball.lastUsed > Fireball.cd)
                {
                    spriteBatch.Draw(leftButton, new Vector2(600, 505), Color.White);
                }
                else
                {
                    spriteBatch.Draw(leftButton, new Vector2(600, 505), Color.Gray);
                    // Frames are turned into seconds by treating 60 frames as one second. Three
                    // spaces are appended so Substring(0, 4) never runs short: 30 frames gives
                    // "0.5", which is cut to "0.5 ".
                    spriteBatch.DrawString(font, (Convert.ToString((TIMER - Fireball.lastUsed) / 60f) + "   ").Substring(0, 4), new Vector2(600, 505), Color.White);
                }
                if (TIMER - Teleport.lastUsed > Teleport.cd)
                {
                    spriteBatch.Draw(rightButton, new Vector2(670, 505), Color.White);
                }
                else
                {
                    spriteBatch.Draw(rightButton, new Vector2(670, 505), Color.Gray);
                    spriteBatch.DrawString(font, (Convert.ToString((TIMER - Teleport.lastUsed) / 60f) + "   ").Substring(0, 4), new Vector2(670, 505), Color.White);
                }


                // numPlayers starts at 1 and is not changed in this class. playerTwo and its
                // minibar are drawn only when it is 2.
                if (numPlayers == 2)
                {
                    playerTwo.Draw(spriteBatch);
                }
                playerOne.Draw(spriteBatch);
                crosshair.Draw(spriteBatch);

                foreach (Fireball fB in fb1)
                {
                    if (fB.Live)
                    {
                        fB.Draw(spriteBatch);
                    }
                }
                foreach (Fireball fB in fb2)
                {
                    if (fB.Live)
                    {
                        fB.Draw(spriteBatch);
                    }
                }

                if (tp1.Live)
                {
                    tp1.Draw(spriteBatch);
                }
                if (tp2.Live)
                {
                    tp2.Draw(spriteBatch);
                }

                lifebar.Draw(spriteBatch);
                if (numPlayers == 2)
                {
                    minibar2.Draw(spriteBatch);
                }
                minibar1.Draw(spriteBatch);

                spriteBatch.DrawString(font, "Life: " + Convert.ToString(playerOne.Life), new Vector2(100, 505), Color.White);

                // Local points are shown top left and the peer's points top right.
                spriteBatch.DrawString(font2, Convert.ToString(playerOne.Points), new Vector2(50, 50), Color.Orange);
                spriteBatch.DrawString(font2, Convert.ToString(playerTwo.Points), new Vector2(710, 50), Color.Orange);
                spriteBatch.End();

                base.Draw(gameTime);
            }
        }
    }
}
