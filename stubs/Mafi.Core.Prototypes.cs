// Plain stand-in for the host game's modding API (namespace Mafi.Core.Prototypes): the proto
// database and the registrator that the host hands to a mod. Not the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Mods;
using Mafi.Core.Research;

namespace Mafi.Core.Prototypes;

public abstract class Proto {
    protected Proto(ID id, Str strings) {
        Id = id;
        Strings = strings;
    }

    public ID Id { get; }

    public Str Strings { get; }

    public static Str CreateStr(ID id, string name, string description = "") => new Str(name, description);

    /// <summary>Identity of a proto; equal when the strings are.</summary>
    public class ID : IEquatable<ID> {
        public ID(string value) {
            Value = value;
        }

        public string Value { get; }

        public bool Equals(ID other) => other is object && other.Value == Value;

        public override bool Equals(object obj) => Equals(obj as ID);

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value;
    }

    public sealed class Str {
        public Str(string name, string description) {
            Name = name;
            Description = description;
        }

        public string Name { get; }

        public string Description { get; }
    }
}

public sealed class ProtosDb {
    private readonly Dictionary<Proto.ID, Proto> m_protos = new Dictionary<Proto.ID, Proto>();
    private readonly List<Proto> m_inOrder = new List<Proto>();

    /// <summary>Every proto added, in the order added.</summary>
    public IReadOnlyList<Proto> All => m_inOrder;

    public void Add(Proto proto) {
        m_protos.Add(proto.Id, proto);
        m_inOrder.Add(proto);
    }

    public T GetOrThrow<T>(Proto.ID id) where T : Proto {
        if (m_protos.TryGetValue(id, out Proto proto) && proto is T result) {
            return result;
        }
        throw new InvalidOperationException($"Proto '{id}' of type {typeof(T).Name} is not registered.");
    }
}

public sealed class ProtoRegistrator {
    public ProtoRegistrator() {
        ResearchNodeProtoBuilder = new ResearchNodeProtoBuilder(PrototypesDb);
    }

    public ProtosDb PrototypesDb { get; } = new ProtosDb();

    public EntityLayoutParser LayoutParser { get; } = new EntityLayoutParser();

    public ResearchNodeProtoBuilder ResearchNodeProtoBuilder { get; }

    public ImmutableArray<Proto.ID> GetCategoryToArray(Proto.ID category, bool hidden, int order) =>
        ImmutableArray.Create(category);

    /// <summary>
    /// Creates each concrete class of the calling mod's assembly that implements T and registers
    /// its data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterDataWithInterface<T>() where T : IModData {
        IEnumerable<Type> types = Assembly.GetCallingAssembly().GetTypes()
            .Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
            .OrderBy(t => t.FullName);
        foreach (Type type in types) {
            ((T)Activator.CreateInstance(type)).RegisterData(this);
        }
    }
}
