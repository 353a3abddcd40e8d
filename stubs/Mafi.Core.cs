// Plain stand-in for the host game's modding API (namespace Mafi.Core). Not the game.
using System;

namespace Mafi.Core;

public static class Log {
    public static void Error(string message) => Console.Error.WriteLine("ERROR: " + message);
}
