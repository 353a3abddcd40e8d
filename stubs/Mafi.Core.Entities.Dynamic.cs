// Plain stand-in for the host game's modding API (namespace Mafi.Core.Entities.Dynamic). Not the game.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Dynamic;

public abstract class DynamicEntityProto : Proto {
    protected DynamicEntityProto(ID id, Str strings, EntityCosts costs) : base(id, strings) {
        Costs = costs;
    }

    public EntityCosts Costs { get; }

    public new sealed class ID : Proto.ID {
        public ID(string value) : base(value) { }
    }
}
