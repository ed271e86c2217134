// Stand-in for Farseer Physics 2 (FarseerGames.FarseerPhysics), written for this project from what
// the game calls; not the library's own code.
// Namespaces the game names in its using lines but takes nothing from.

namespace FarseerGames.FarseerPhysics.Mathematics
{
}

namespace FarseerGames.FarseerPhysics.Controllers
{
}

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
}
