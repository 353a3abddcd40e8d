// Plain stand-in for the host game's modding API (namespace Mafi.Core.Entities.Static). Not the game.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Static;

public abstract class StaticEntityProto : Proto {
    protected StaticEntityProto(ID id, Str strings) : base(id, strings) { }

    public new sealed class ID : Proto.ID {
        public ID(string value) : base(value) { }
    }
}
