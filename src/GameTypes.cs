/*
 * Shared enums and interfaces for the game. They cover component draw order, screen and object
 * states, and the contracts for objects that react to heat or wind.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;


namespace Quadaza
{
    /// <summary>
    /// Members are cast to int and used as DrawableGameComponent.DrawOrder, so a later member is
    /// drawn above an earlier one; ScreenOut goes first and End last.
    /// </summary>
    public enum ComponentDrawOrder
    {
        ScreenOut,
        Sky,
        Background1,
        Background,
        TargetInvisible,
        Stencil,
        Tree2,
        Tree,
        FlowerField,
        Lych,
        LightRay,
        Cloud,
        Rock,
        GenericParticles,
        Water,
        Target,
        BackgroundBar,
        HealthBar,
        PassBehind,
        NonPlayScreen,
        NonPlayIcons,
        End
    }

    public enum CircleTargetState
    {
        Invisible,
        InMotion,
    }

    public enum GameScreenState
    {
        TitleScreen,
        Controls,
        StoryScreen1,
        StoryScreen2,
        StoryScreen3,
        Game,
    }

    public enum CurrentObjectState
    {
        ObjectInMotion,
        ObjectAtRest
    }

    /// <summary>
    /// Both interfaces expose GetGeom, so the implementing objects can be found through their
    /// physics geometry.
    /// </summary>
    interface IPossessesHeat
    {
        void AddHeat();
        void RemoveHeat();
        bool IsBurned();
        bool IsFrozen();
        Geom GetGeom();
    }

    interface IWindBlown
    {
        void ApplyWind(Vector2 windDirection);
        Geom GetGeom();
    }
}
