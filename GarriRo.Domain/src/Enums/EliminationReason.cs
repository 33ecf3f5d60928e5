/*
 * Four elimination reasons, numbered 0 to 3 in declared order.
 */
namespace GarriRo.Domain.Enums;
public enum EliminationReason { Standard, BlindOut, AllIn, Deal }
