// Plain stand-in for the host game's modding API (namespace Mafi.Core.Research). Not the game.
using System.Collections.Generic;
using Mafi.Core.Prototypes;
using Mafi.Core.UnlockingTree;

namespace Mafi.Core.Research;

public sealed class ResearchNodeProto : Proto {
    public ResearchNodeProto(ID id, Str strings, int cost, IReadOnlyList<ResearchNodeProto> parents,
            IReadOnlyList<Proto.ID> requiredProtos, IReadOnlyList<ProtoWithIconUnlock> units,
            Vector2i gridPosition) : base(id, strings) {
        Cost = cost;
        Parents = parents;
        RequiredProtos = requiredProtos;
        Units = units;
        GridPosition = gridPosition;
    }

    public int Cost { get; }

    public IReadOnlyList<ResearchNodeProto> Parents { get; }

    public IReadOnlyList<Proto.ID> RequiredProtos { get; }

    public IReadOnlyList<ProtoWithIconUnlock> Units { get; }

    public Vector2i GridPosition { get; set; }

    public new sealed class ID : Proto.ID {
        public ID(string value) : base(value) { }
    }
}

public sealed class ResearchNodeProtoBuilder {
    private readonly ProtosDb m_protosDb;

    public ResearchNodeProtoBuilder(ProtosDb protosDb) {
        m_protosDb = protosDb;
    }

    public State Start(string name, ResearchNodeProto.ID id, int cost) => new State(m_protosDb, name, id, cost);

    public sealed class State {
        private readonly ProtosDb m_protosDb;
        private readonly string m_name;
        private readonly ResearchNodeProto.ID m_id;
        private readonly int m_cost;
        private readonly List<ResearchNodeProto> m_parents = new List<ResearchNodeProto>();
        private readonly List<Proto.ID> m_requiredProtos = new List<Proto.ID>();
        private readonly List<ProtoWithIconUnlock> m_units = new List<ProtoWithIconUnlock>();
        private string m_description = "";
        private Vector2i m_gridPosition;

        internal State(ProtosDb protosDb, string name, ResearchNodeProto.ID id, int cost) {
            m_protosDb = protosDb;
            m_name = name;
            m_id = id;
            m_cost = cost;
        }

        public State Description(string description) {
            m_description = description;
            return this;
        }

        public State AddParents(params ResearchNodeProto[] parents) {
            m_parents.AddRange(parents);
            return this;
        }

        public State AddRequiredProto(Proto.ID id) {
            m_requiredProtos.Add(id);
            return this;
        }

        public State SetGridPosition(Vector2i position) {
            m_gridPosition = position;
            return this;
        }

        public State AddUnit(ProtoWithIconUnlock unit) {
            m_units.Add(unit);
            return this;
        }

        public State AddIcon(Proto proto) => this;

        public ResearchNodeProto BuildAndAdd() {
            var node = new ResearchNodeProto(m_id, Proto.CreateStr(m_id, m_name, m_description), m_cost,
                m_parents, m_requiredProtos, m_units, m_gridPosition);
            m_protosDb.Add(node);
            return node;
        }
    }
}
