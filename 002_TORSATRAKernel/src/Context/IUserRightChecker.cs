/*
 * Contract answering whether a user holds a named right for a given UserRightFlags flag.
 */
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;

namespace TORSATRA.Kernel.Context;

public interface IUserRightChecker
{
    bool HasRight(IUserContext user, string rightName, UserRightFlags flag);
}
