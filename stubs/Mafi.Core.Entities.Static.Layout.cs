// Plain stand-in for the host game's modding API (namespace Mafi.Core.Entities.Static.Layout). Not the game.
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Mafi.Core.Entities.Static.Layout;

public sealed class EntityLayout {
    public EntityLayout(int width, int height) {
        Width = width;
        Height = height;
    }

    /// <summary>Size in tiles.</summary>
    public int Width { get; }

    public int Height { get; }
}

public interface IEntityLayoutParser {
    EntityLayout ParseLayoutOrThrow(params string[] rows);
}

public sealed class EntityLayoutParser : IEntityLayoutParser {
    /// <summary>
    /// Each "[n]" is a tile of height n. Rows without tiles, such as the port row above them, add
    /// no tiles; every other row must be as wide as the first.
    /// </summary>
    public EntityLayout ParseLayoutOrThrow(params string[] rows) {
        int[] widths = rows.Select(row => Regex.Matches(row, @"\[\d+\]").Count).Where(w => w > 0).ToArray();
        if (widths.Length == 0) {
            throw new ArgumentException("Layout has no tile rows.");
        }
        if (widths.Any(w => w != widths[0])) {
            throw new ArgumentException("Layout rows differ in width: " + string.Join(", ", widths));
        }
        return new EntityLayout(widths[0], widths.Length);
    }
}
