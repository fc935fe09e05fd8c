/*
 * Immutable pair of a default Serilog event level and a nested record of override levels.
 */
using Serilog.Events;
namespace TORSATRA.Shared.General;
public record LogLevelDto(LogEventLevel Default, OverrideLogLevelDto Override);
