// Plain stand-in for the host game's modding API (namespace Mafi.Core.Entities). Not the game.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Products;

namespace Mafi.Core.Entities;

/// <summary>What an entity costs to build (products and workers) and to keep (maintenance).</summary>
public sealed class EntityCosts {
    public EntityCosts(ImmutableArray<ProductQuantity> products, int workers, int maintenanceTier, Fix32 maintenance) {
        Products = products;
        Workers = workers;
        MaintenanceTier = maintenanceTier;
        Maintenance = maintenance;
    }

    public ImmutableArray<ProductQuantity> Products { get; }

    public int Workers { get; }

    public int MaintenanceTier { get; }

    public Fix32 Maintenance { get; }
}
