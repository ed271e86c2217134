/*
 * Runs an XNA game. The constructor sets up the back buffer from Game_Settings. Initialize builds
 * the Farseer physics simulator, the camera, the layers, the objects and the HUD bars, and
 * registers them as game components that the framework's Update and Draw then drive. Update steps
 * the physics and handles the quit keys. It also runs a screen state machine that goes from the
 * title menu either straight into play (Continue) or through three story screens and a controls
 * screen (New Game). Key presses count only on the frame they start, by comparing with the
 * previous frame's state stored at the end of Update, and a SaveInfo carries the Lych, flower,
 * tree and water state out on Escape and back in on Continue.
 */
#region Using Statements
using System;
using System.IO;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Quadaza
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class QuadazaGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// One generator shared by the whole program through the Random property and RandomBetween.
        /// </summary>
        static System.Random random = new Random();//Random number generator for new flowers
        GraphicsDeviceManager m_Graphics;
        SpriteBatch m_SpriteBatch;//SpriteBatch to draw textures to the screen

        public static Random Random
        {
            get { return random; }
        }

        /// <summary>
        /// Returns the info last filled by StoreSaveData. A save loaded on Continue goes straight
        /// to LoadSaveData and is not kept here, so until StoreSaveData first runs this holds
        /// default values.
        /// </summary>
        public SaveGameStorage.SaveInfo GetSaveGame()
        {
            return m_SaveInfo;
        }

        public SpriteBatch SpriteBatch//Get accessor for SpriteBatch
        {
            get { return m_SpriteBatch; }
        }
        public GraphicsDeviceManager GraphicsDeviceManager
        {
            get { return m_Graphics; }
        }

        Camera m_Camera;

        public Camera Camera//Get accessor for Camera
        {
            get { return m_Camera; }
        }

        PhysicsSimulator m_Simulator;

        public PhysicsSimulator PhysicsSimulator
        {
            get { return m_Simulator; }
        }

        #region Debug Physics Collider. Usage: bool, GameStartInitialize, Keyboard.GetState Milliseconds / 1000f, DrawMethod
        FarseerGames.GettingStarted.PhysicsSimulatorView m_DebugView;
        /// <summary>
        /// Toggled by Tab during play, copied into the simulator's EnableDiagnostics, and checked
        /// in Draw to decide whether the collider overlay is drawn.
        /// </summary>
        bool m_DebugViewEnabled;//Debug flag for enabling collider visuals
        #endregion


        #region Initialize Input
        /// <summary>
        /// Keyboard state from the previous Update; checks against it make a key act once per press
        /// rather than on every frame it is held.
        /// </summary>
        KeyboardState m_LastKeyboardState;
        #endregion

        #region Initialize Levels
        World_Settings m_Level1;
        Game_Settings m_GameSettings;
        #endregion

        #region Audio
        SoundEffect m_BackgroundAudio;
        SoundEffectInstance m_BackgroundInstance;
        #endregion

        #region Initialize Layer Grafx
        Layers.Foreground m_Foreground;
        Layers.Background1 m_Background1;
        Layers.Sky m_Sky;
        Layers.PassBehind m_PassBehind;
        #endregion

        #region Initialize FlowerField Grafx
        FlowerField.FlowerField m_Field;
        #endregion

        #region Initialize Water Sprites
        ObjectSystem.Water m_Water1;
        ObjectSystem.Water m_Water2;
        #endregion

        #region Initialize Ground Collision
        GroundCollision m_GroundCollision;
        #endregion

        #region Initialize Lych
        Lych m_Lych;
        #endregion

        #region Initialize LightRays
        LightRay m_LightRay0;
        LightRay m_LightRay1;
        LightRay m_LightRay2;
        LightRay m_LightRay3;
        ObjectSystem.EndingGraphics m_End;
        #endregion

        #region PowerBars
        StationaryBar m_BackgroundBar;
        StationaryBar m_HealthBar;
        StationaryBar m_ManaBar;
        Stencil m_Stencil;
        #endregion

        #region Initialize Trees
        ObjectSystem.Tree m_Tree1;
        ObjectSystem.Tree m_Tree2;
        ObjectSystem.Tree m_Tree3;
        ObjectSystem.Tree m_Tree4;
        #endregion

        #region GamePlay
        CircleTarget m_CircleTarget;
        Vector2 m_TargetPosition;
        CircleTargetState m_TargetState;
        /// <summary>
        /// Current screen, set to TitleScreen in Initialize and changed only by the switch in
        /// Update.
        /// </summary>
        GameScreenState m_GameState;
        FullScreenImage m_StartScreens;
        TitleScreenIcon m_Menu;//Icon to choose new game or continue
        TitleScreenIcon m_Pointer;//Pointer to chose new/continue
        SaveGameStorage.SaveInfo m_SaveInfo;//Save game info to store, structure util
        SaveGameStorage m_SaveGameManager;//Controls saving/loading
        #endregion

        public QuadazaGame()
        {
            m_Graphics = new GraphicsDeviceManager(this);
            m_GameSettings = new Game_Settings();
            // Asks for a back buffer with 24-bit depth and an 8-bit stencil, since Draw clears the
            // stencil every frame.
            m_Graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;

            m_Graphics.PreferredBackBufferWidth = m_GameSettings.ScreenWidth;
            m_Graphics.PreferredBackBufferHeight = m_GameSettings.ScreenHeight;
            m_Graphics.IsFullScreen = m_GameSettings.FullScreen;
            // Makes the preferred size and full-screen setting take effect now rather than later.
            m_Graphics.ApplyChanges();

            // With a fixed time step, XNA calls Update at a steady target rate, so the physics
            // step length in Update stays about the same from frame to frame.
            IsFixedTimeStep = true;
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            m_StartScreens = new FullScreenImage(this, "Images/Screens/TitleScreen");
            m_Menu = new TitleScreenIcon(this, new Vector2(650, 200), "Images/Screens/NewGameContinue2");
            m_Pointer = new TitleScreenIcon(this, new Vector2(585, 204), "Images/Screens/SkeletonPointer");

            m_SaveGameManager = new SaveGameStorage();

            // Gravity of 9.8 along positive Y, which points down the screen in XNA coordinates.
            m_Simulator = new PhysicsSimulator(new Vector2(0, 9.8f));
            m_DebugView = new FarseerGames.GettingStarted.PhysicsSimulatorView(m_Simulator);
            m_SpriteBatch = new SpriteBatch(GraphicsDevice);
            m_Level1 = new World_Settings(1);

            m_Camera = new Camera(m_Level1.Right, m_Level1.Left);
            m_Lych = new Lych(this);
            m_LightRay0 = new LightRay(this, LightRay.GetRayPosition(0));
            m_LightRay1 = new LightRay(this, LightRay.GetRayPosition(1));
            m_LightRay2 = new LightRay(this, LightRay.GetRayPosition(2));
            m_LightRay3 = new LightRay(this, LightRay.GetRayPosition(3));
            m_End = new ObjectSystem.EndingGraphics(this);

            m_Stencil = new Stencil(this);

            m_Tree1 = new ObjectSystem.Tree(this, "Images/Objects/TreeWithShadow", "Images/Objects/TreeWithShadowCollision", ObjectSystem.Tree.GetTreePosition(0));
            m_Tree2 = new ObjectSystem.Tree(this, "Images/Objects/TreeWithShadow", "Images/Objects/TreeWithShadowCollision", ObjectSystem.Tree.GetTreePosition(1));
            m_Tree3 = new ObjectSystem.Tree(this, "Images/Objects/TreeWithShadow", "Images/Objects/TreeWithShadowCollision", ObjectSystem.Tree.GetTreePosition(2));
            m_Tree4 = new ObjectSystem.Tree(this, "Images/Objects/TreeWithShadow", "Images/Objects/TreeWithShadowCollision", ObjectSystem.Tree.GetTreePosition(3));

            m_CircleTarget = new CircleTarget(this, 600, 450);
            m_BackgroundBar = new StationaryBar(this, 800, 171, 0, 0, true, "Images/PowerBars/MeterBackground");
            m_ManaBar = new StationaryBar(this, 1000, 171, 48, 0, false, "Images/PowerBars/ManaMeter");
            m_HealthBar = new StationaryBar(this, 1000, 171, 48, 0, false, "Images/PowerBars/HealthMeter" );

            m_Foreground = new Layers.Foreground(this);
            m_Background1 = new Layers.Background1(this);
            m_Sky = new Layers.Sky(this);
            m_PassBehind = new Layers.PassBehind(this);
            m_Field = new FlowerField.FlowerField(this);

            m_Water1 = new ObjectSystem.Water(this, new Vector2(1536, 0), new Vector2(2080, 650), "Images/Water/Water1.");
            m_Water2 = new ObjectSystem.Water(this, new Vector2(5120, 0), new Vector2(5900, 650), "Images/Water/Water2." );

            m_GroundCollision = new GroundCollision(this);

            // Components added here are initialized by the base.Initialize call at the end of this
            // method, and from then on base.Update and base.Draw run them; this class never calls
            // their Update or Draw itself.
            Components.Add(m_StartScreens);
            Components.Add(m_Menu);
            Components.Add(m_Pointer);
            Components.Add(m_Lych);
            Components.Add(m_LightRay0);
            Components.Add(m_LightRay1);
            Components.Add(m_LightRay2);
            Components.Add(m_LightRay3);
            Components.Add(m_Stencil);
            Components.Add(m_Tree1);
            Components.Add(m_Tree2);
            Components.Add(m_Tree3);
            Components.Add(m_Tree4);
            Components.Add(m_CircleTarget);
            Components.Add(m_Foreground);
            Components.Add(m_Background1);
            Components.Add(m_Sky);
            Components.Add(m_PassBehind);
            Components.Add(m_BackgroundBar);
            Components.Add(m_HealthBar);
            Components.Add(m_ManaBar);
            Components.Add(m_Field);
            Components.Add(m_Water1);
            Components.Add(m_Water2);
            Components.Add(m_End);
            Components.Add(m_GroundCollision);

            m_BackgroundAudio = Content.Load<SoundEffect>("Audio/CreepyGameSong");
            // Starts the music at once, looping, at half volume with no pitch shift or pan, and
            // keeps the returned instance.
            m_BackgroundInstance = m_BackgroundAudio.Play(.5f, 0, 0, true);

            // Every run starts on the title screen, with the menu and pointer icons shown over the
            // title image.
            m_GameState = GameScreenState.TitleScreen;
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Loads the debug view's content now, so that Draw can use it as soon as Tab turns the
            // overlay on.
            m_DebugView.LoadContent(GraphicsDevice, Content, this);

            base.LoadContent();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {

            // Read once and used for every check this frame, so all branches see the same
            // snapshot. The simulator step below turns the frame's millisecond part into seconds
            // (for example, 16 ms at 60 updates a second gives 0.016). It runs in every screen
            // state, not only during play.
            KeyboardState keyboardCurrent = Keyboard.GetState();
            //Update Simulator (Physics count)
            m_Simulator.Update(gameTime.ElapsedGameTime.Milliseconds / 1000f);
            //Exit game

            if (keyboardCurrent.IsKeyDown(Keys.Escape))
            {
                // Copies the current state into m_SaveInfo before it is written, so the save holds
                // this frame's Lych, flower, tree and water values.
                StoreSaveData();
                m_SaveGameManager.SaveGame(m_SaveInfo);
                Exit();
            }

            // The gamepad Back button quits without storing or saving anything.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            // Only one state's branch runs per frame, so the Enter press that leaves one screen
            // cannot also advance the next one. On the following frame the last state still shows
            // Enter held down.
            switch (m_GameState)
            {
                #region Game Screen
                case GameScreenState.Game:
                    #region Collider visualization
                    //Flag for debug visualization
                    if (keyboardCurrent.IsKeyDown(Keys.Tab) && !m_LastKeyboardState.IsKeyDown(Keys.Tab))
                    {
                        m_DebugViewEnabled = !m_DebugViewEnabled;
                        m_Simulator.EnableDiagnostics = m_DebugViewEnabled;
                    }
                    #endregion
                    #region Target Mechanics
                    // Set on every frame of play so the target moves and is shown; none of the
                    // other states touch it.
                    m_CircleTarget.TargetState = CircleTargetState.InMotion;
                    m_CircleTarget.SetVisible(true);
                    #endregion
                    #region PowerBars
                    // The bar widths follow the Lych's current HP and MP percentages on every
                    // frame.
                    m_HealthBar.UpdateBarWidth(m_Lych.PercentHP());
                    m_ManaBar.UpdateBarWidth(m_Lych.PercentMP());
                    m_TargetPosition = m_CircleTarget.CenterPosition;
                    m_TargetState = m_CircleTarget.TargetState;
                    #endregion
                    break;
                #endregion
                #region Title Screen
                case GameScreenState.TitleScreen:
                    //Toggle Pointer for game start or continue
                    if (keyboardCurrent.IsKeyDown(Keys.Up) && m_LastKeyboardState.IsKeyUp(Keys.Up))
                    {
                        m_Pointer.NewGame = !m_Pointer.NewGame;
                    }

                    //Toggle Pointer for game start of continue
                    if (keyboardCurrent.IsKeyDown(Keys.Down) && m_LastKeyboardState.IsKeyUp(Keys.Down))
                    {
                        m_Pointer.NewGame = !m_Pointer.NewGame;
                    }
                    //Transition to game, set visibilities
                    if (keyboardCurrent.IsKeyDown(Keys.Enter) && m_LastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Both icons are hidden whichever option is chosen.
                        m_Menu.Visibility = false;
                        m_Pointer.Visibility = false;

                        // NewGame false means Continue was chosen.
                        if (m_Pointer.NewGame == false) //Looks for existing save file -> true if exists
                        {
                            // The relative path is looked up against the working directory. If the
                            // file is missing, or LoadOrNot is false, play starts with the Lych as
                            // it already is, and the New Game path's m_Lych.Initialize call is
                            // skipped.
                            if (File.Exists("savegame.txt") == true)
                            {
                                SaveGameStorage.SaveInfo loadedInfo = m_SaveGameManager.LoadGame();
                                // StoreSaveData sets LoadOrNot to true, so this check accepts only
                                // records written by that method.
                                if (loadedInfo.LoadOrNot == true)
                                {
                                    LoadSaveData(loadedInfo);
                                }
                            }
                            m_GameState = GameScreenState.Game;
                            m_StartScreens.Visibility = false;//Continue- load old game
                        }
                        else
                        {
                            // A new game resets the Lych and then shows Story1, Story2, Story3 and
                            // ControlsScreen in turn, each one moved on by a fresh Enter press,
                            // before play begins.
                            m_Lych.Initialize();
                            m_GameState = GameScreenState.StoryScreen1;
                            m_StartScreens.ChangeTexture("Images/Screens/Story1");//New Game
                        }
                    }
                    break;
                #endregion
                #region Storyscreen 1
                case GameScreenState.StoryScreen1:
                    if (keyboardCurrent.IsKeyDown(Keys.Enter) && m_LastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        m_GameState = GameScreenState.StoryScreen2;
                        m_StartScreens.ChangeTexture("Images/Screens/Story2");
                    }
                    break;
                #endregion
                #region Storyscreen 2
                case GameScreenState.StoryScreen2:
                    if (keyboardCurrent.IsKeyDown(Keys.Enter) && m_LastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        m_GameState = GameScreenState.StoryScreen3;
                        m_StartScreens.ChangeTexture("Images/Screens/Story3");
                    }
                    break;
                #endregion Storyscreen 3
                case GameScreenState.StoryScreen3:
                    if (keyboardCurrent.IsKeyDown(Keys.Enter) && m_LastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        m_GameState = GameScreenState.Controls;
                        m_StartScreens.ChangeTexture("Images/Screens/ControlsScreen");
                    }
                    break;

                case GameScreenState.Controls:
                    if (keyboardCurrent.IsKeyDown(Keys.Enter) && m_LastKeyboardState.IsKeyUp(Keys.Enter))
                    {
                        // Play begins by hiding the shared full-screen image that showed the
                        // title, story and controls screens.
                        m_GameState = GameScreenState.Game;
                        m_StartScreens.Visibility = false;
                    }
                    break;
            }

            // Must stay after the switch, so that every edge check above compares against the
            // previous frame and not against this one.
            m_LastKeyboardState = keyboardCurrent;//Keyboard state transition update
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clears the colour first, then clears only the stencil to 0, so any stencil-based
            // drawing by the components starts from zero each frame.
            GraphicsDevice.Clear(new Color(0.11f, 0.1f, 0.12f));
            GraphicsDevice.Clear(ClearOptions.Stencil, Color.Black, 0, 0);
            // Components draw here, and the debug overlay comes after them so it appears on top.
            base.Draw(gameTime);

            if (m_DebugViewEnabled)//Physics Collider Visuals
            {
                // The overlay uses its own Begin/End pair on the shared SpriteBatch, opened after
                // the components have drawn.
                m_SpriteBatch.Begin();
                m_DebugView.Draw(m_SpriteBatch);

                m_SpriteBatch.End();
            }
        }

        /// <summary>
        /// The result lies in [min, max) because NextDouble is below 1. For example, min 2, max 5
        /// and NextDouble 0.5 give 2 + 0.5 × 3 = 3.5. If min is greater than max, the value falls
        /// between them counting downward.
        /// </summary>
        public static float RandomBetween(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Fills m_SaveInfo from the live objects but does not write to disk; Update calls SaveGame
        /// afterwards. Only m_Tree1's state is recorded, and LoadSaveData restores it to m_Tree1
        /// alone. Any field added here needs a matching line in LoadSaveData.
        /// </summary>
        public void StoreSaveData()
        {
            // Marks the record as holding real data; the Continue path checks this flag before
            // loading.
            m_SaveInfo.LoadOrNot = true;
            m_SaveInfo.Cur_Health = m_Lych.Health;
            m_SaveInfo.Cur_Mana = m_Lych.Mana;
            m_SaveInfo.Cur_Thermal = m_Lych.Thermal;

            m_SaveInfo.Lych_PositionX = m_Lych.XPosition;
            m_SaveInfo.Lych_PositionY = m_Lych.YPosition;

            m_SaveInfo.m_FlowerState = m_Field.m_State;
            m_SaveInfo.m_TreeState = m_Tree1.m_State;

            m_SaveInfo.WaterFrame1 = m_Water1.FrameNum;
            m_SaveInfo.WaterFrame2 = m_Water2.FrameNum;
        }

        /// <summary>
        /// Copies each stored field back onto the object it came from, mirroring StoreSaveData;
        /// LoadOrNot itself is not applied.
        /// </summary>
        public void LoadSaveData(SaveGameStorage.SaveInfo saveInfo)
        {
            m_Lych.Health = saveInfo.Cur_Health;
            m_Lych.Mana = saveInfo.Cur_Mana;
            m_Lych.Thermal = saveInfo.Cur_Thermal;

            m_Lych.XPosition = saveInfo.Lych_PositionX;
            m_Lych.YPosition = saveInfo.Lych_PositionY;

            m_Tree1.m_State = saveInfo.m_TreeState;
            m_Field.m_State = saveInfo.m_FlowerState;

            m_Water1.FrameNum = saveInfo.WaterFrame1;
            m_Water2.FrameNum = saveInfo.WaterFrame2;
        }

        #region Main Function
        /// <summary>
        /// The using block disposes the game once Run returns after Exit.
        /// </summary>
        static void Main(string[] args)
        {
            using (QuadazaGame game = new QuadazaGame())
            {
                game.Run();
            }
        }
        #endregion
    }
}
