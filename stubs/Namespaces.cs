// Stand-in for three packages that the game's scripts name only in `using` lines (DG.Tweening,
// OneSignalPush.MiniJSON, Heyzap). An empty namespace exists for a `using` only inside the same
// compilation, so this file is compiled into the game's project.
namespace DG.Tweening { }
namespace OneSignalPush.MiniJSON { }
namespace Heyzap { }
