// Plain stand-in for the host game's modding API (namespace Mafi.Core.Products). Not the game.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Products;

public sealed class ProductProto : Proto {
    public ProductProto(ID id, Str strings) : base(id, strings) { }

    public ProductQuantity WithQuantity(Quantity quantity) => new ProductQuantity(this, quantity);

    public new sealed class ID : Proto.ID {
        public ID(string value) : base(value) { }
    }
}

public record struct ProductQuantity(ProductProto Product, Quantity Quantity) {
    public override string ToString() => $"{Product.Id} x{Quantity}";
}
