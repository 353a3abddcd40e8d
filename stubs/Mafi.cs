// Plain stand-in for the host game's modding API (namespace Mafi): the value types and unit
// extensions that src/ calls, written from its calls. Not the game.
using System;

namespace Mafi;

/// <summary>Fixed-point number with 16 fractional bits.</summary>
public record struct Fix32(int RawValue) {
    public static readonly Fix32 Zero = default;

    public static Fix32 FromDouble(double value) => new Fix32((int)Math.Round(value * 65536));

    public double ToDouble() => RawValue / 65536.0;
}

public record struct Percent(int Value) {
    public static readonly Percent Hundred = new Percent(100);

    public override string ToString() => $"{Value}%";
}

public record struct Quantity(int Value) {
    public static readonly Quantity One = new Quantity(1);

    public override string ToString() => Value.ToString();
}

/// <summary>A span of game time in ticks, 10 ticks a second.</summary>
public record struct Duration(int Ticks) {
    public const int TICKS_PER_SECOND = 10;
    public static readonly Duration Zero = default;

    public override string ToString() => $"{Ticks / (double)TICKS_PER_SECOND / 60} min";
}

public record struct Upoints(Fix32 Value);

public record struct MechPower(int Kw) {
    public static readonly MechPower Zero = default;
}

public record struct Electricity(int Kw);

public record struct RelTile1i(int Value);

public record struct RelTile1f(Fix32 Value) {
    public static readonly RelTile1f MaxValue = new RelTile1f(new Fix32(int.MaxValue));
}

public record struct RelTile2f(Fix32 X, Fix32 Y);

public record struct Vector2i(int X, int Y);

public record struct Vector2f(Fix32 X, Fix32 Y);

public record struct ColorRgba(byte R, byte G, byte B);

public struct ThicknessTilesF { }

public struct ThicknessTilesI { }

public readonly struct Option<T> {
    public readonly bool HasValue;
    public readonly T Value;

    public Option(T value) {
        HasValue = value != null;
        Value = value;
    }
}

public static class ValueExtensions {
    public static Fix32 ToFix32(this int value) => new Fix32(value << 16);

    public static RelTile1i Tiles(this int value) => new RelTile1i(value);

    public static Fix32 Meters(this double value) => Fix32.FromDouble(value);

    public static Fix32 Kmh(this int value) => value.ToFix32();

    public static MechPower KwMech(this int value) => new MechPower(value);

    public static Electricity Kw(this int value) => new Electricity(value);

    public static Duration Ticks(this int value) => new Duration(value);

    public static Duration Seconds(this int value) => new Duration(value * Duration.TICKS_PER_SECOND);

    public static Duration Minutes(this int value) => (60 * value).Seconds();

    public static Quantity Quantity(this int value) => new Quantity(value);

    public static Percent Percent(this int value) => new Percent(value);

    public static Upoints Upoints(this int value) => new Upoints(value.ToFix32());

    public static Upoints Upoints(this double value) => new Upoints(Fix32.FromDouble(value));

    public static Option<T> SomeOption<T>(this T value) => new Option<T>(value);
}
