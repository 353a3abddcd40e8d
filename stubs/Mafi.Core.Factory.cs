// Plain stand-in for the host game's modding API (namespace Mafi.Core.Factory). Not the game.
namespace Mafi.Core.Factory;

public struct LoosePileTextureParams { }
