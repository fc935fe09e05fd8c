/*
 * Immutable record holding two Serilog event levels, in properties named Microsoft and System.
 */
using Serilog.Events;
namespace TORSATRA.Shared.General;
public record OverrideLogLevelDto(LogEventLevel Microsoft, LogEventLevel System);
