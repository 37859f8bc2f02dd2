// Stand-ins for two libraries the game imports but does not use (a touch-input library and a CSV
// library); each namespace only needs to exist.
namespace TouchScript
{
    /// <summary>Gives the namespace a member.</summary>
    public static class TouchInput { }
}

namespace Sabresaurus.SabreCSV
{
    /// <summary>Gives the namespace a member.</summary>
    public static class CsvTable { }
}
