// Stand-in for Farseer Physics 2 (FarseerGames.FarseerPhysics), written for this project from what
// the game calls; not the library's own code.
using System;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>
    /// Collision category bits: CatN is bit N-1.
    /// </summary>
    [Flags]
    public enum CollisionCategory
    {
        None = 0,
        Cat1 = 1 << 0,
        Cat2 = 1 << 1,
        Cat4 = 1 << 3,
        Cat5 = 1 << 4,
        Cat14 = 1 << 13,
        All = int.MaxValue
    }
}
